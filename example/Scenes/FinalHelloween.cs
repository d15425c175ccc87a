using UnityEngine;

/// <summary>
/// The final scene: figures in a row, each dressed by C_ClosePattern in one kit of the FinalKits data
/// file, and c_anim on "Figures" with each figure as a player (animation codes 1 to 7).
/// Peppa, kept from the run, is placed here by her GoToFinal.
/// </summary>
public static class FinalHelloween
{
	public const string Name = "FinalHelloween";

	static readonly string[] States = { "idle", "car_idle_out", "car_idle", "car_startin", "run", "leaving_the_room", "leaving_the_room 1" };
	const int Kits = 3;

	public static void Build()
	{
		Kit.Camera();
		var players = Kit.Add<c_anim>(Kit.Obj("Figures"));
		for (int i = 0; i < 7; i++)
		{
			GameObject figure = Kit.Obj("Figure" + (i + 1), players.transform, -7.2f + 2.4f * i, 1.5f);
			Transform rig = Kit.Obj("Rig", figure.transform).transform;
			Kit.Anim(rig.gameObject, States[i]);
			var pattern = Kit.Add<C_ClosePattern>(figure, p => p.json_name = "FinalKits");
			pattern.mv_head = Part(rig, "Head");
			pattern.mv_body = Part(rig, "Body");
			pattern.mv_thing = Part(rig, "Thing");
			pattern.ml_leg.Add(Part(rig, "LegLeft"));
			pattern.ml_leg.Add(Part(rig, "LegRight"));
			for (int k = 1; k <= Kits; k++)
			{
				pattern.ml_HeadItems.Add(Kit.Art("final_kit" + k + "_head"));
				pattern.ml_BodyItems.Add(Kit.Art("final_kit" + k + "_body"));
				pattern.ml_ThingItems.Add(Kit.Art("final_kit" + k + "_thing"));
				pattern.ml_LegItems.Add(Kit.Art("final_kit" + k + "_leg"));
			}
			players.ml_players.Add(figure);
			players.ml_anim.Add(i + 1);
		}
	}

	static GameObject Part(Transform rig, string name)
	{
		GameObject go = Kit.Obj(name, rig);
		Kit.Sprite(go, null);
		return go;
	}
}
