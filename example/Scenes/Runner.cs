using PeppaCustom;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Halloween street run: the family (Peppa in her car, George, Mama, Papa), passers spaced along
/// the street, the candy drop with its template, the slots bar with the family heads, the test
/// finish button and a touch blocker over the bottom-left corner where that button sits.
/// </summary>
public static class Runner
{
	public const string Name = "Helloween_Runner";

	static readonly string[] Parts = { "head", "body", "hand", "item", "shoe" };
	static readonly C_Enums.Suits[] Suits = {
		C_Enums.Suits.Gost__H, C_Enums.Suits.Mummy__H, C_Enums.Suits.Pumpking__H, C_Enums.Suits.Skeleton__H,
		C_Enums.Suits.Vampire__H, C_Enums.Suits.Witch__H, C_Enums.Suits.Zombie__H };

	public static void Build()
	{
		Kit.Camera();
		var level = Kit.Add<HelloweenRunLevel>(Kit.Obj("HelloweenRunLevel"));
		Kit.Sprite(Kit.Obj("Car", null, 0.5f, -1.7f), "car", 300, 150);

		// The family: Peppa climbs out of the car; the others stand where they run and hide at start.
		Transform family = Kit.Obj("Family").transform;
		GameObject peppa = Member(family, "Peppa", 0.3f, -1.6f, 0.4f, 5.5f);
		peppa.transform.localScale = new Vector3(0.25f, 0.25f, 1f);
		Kit.Add<CircleCollider2D>(peppa, c => { c.isTrigger = true; c.enabled = false; c.radius = 2f; });
		Kit.Add<ParticleSystem>(Kit.Obj("Boo", peppa.transform));
		Kit.Add<BooParticlesControll>(peppa);
		Transform rig = peppa.transform.GetChild(0);
		var parts = new SpriteRenderer[7];
		string[] partNames = { "Head", "Body", "HandRight", "HandLeft", "ItemInHand", "LegRight", "LegLeft" };
		for (int i = 0; i < 7; i++) parts[i] = Kit.Sprite(Kit.Obj(partNames[i], rig), "peppa_" + partNames[i]);
		var database = Kit.Add<SuitDatabase>(peppa);
		database.itemsPeppa = new PeppaBodyParts { head = parts[0], body = parts[1], hendRight = parts[2],
			hendLef = parts[3], itemInHend = parts[4], legRight = parts[5], legLeft = parts[6] };
		foreach (C_Enums.Suits s in Suits)
		{
			var suit = new Suit { suitName = s };
			for (int i = 0; i < 5; i++)
			{
				suit.items[i].sprite = Kit.Art(s + "_" + Parts[i]);
				suit.items[i].position = new Vector2(0f, 1f - 0.5f * i);
				suit.items[i].scale = new Vector2(1f, 1f);
			}
			database.allSuits.Add(suit);
		}
		database.allSuitsCount = database.allSuits.Count;
		level.familyControlls.Add(peppa.GetComponent<PeppaControll>());
		// Each member comes in from 1 unit left of the screen and stops 1 unit behind the one before;
		// Peppa's step (0.4) moves those already running up; the finish spots are half a unit apart.
		string[] names = { "George", "Mama", "Papa" };
		for (int i = 0; i < 3; i++)
			level.familyControlls.Add(Member(family, names[i], -5.5f, -2f + 0.3f * i, 4.3f - 0.6f * i, 5f - 0.5f * i).GetComponent<CharacterControll>());

		// Passers spaced along the street (20 slots need about ten): each moves left while the street scrolls.
		Transform street = Kit.Obj("Passers").transform;
		for (int i = 0; i < 14; i++)
		{
			GameObject passer = Kit.Obj("Passer" + i, street, 3f + 4.5f * i, -1.89f);
			passer.tag = "Passers";
			Kit.Sprite(passer, "passer" + i % 4, 100, 180);
			Kit.Add<BoxCollider2D>(passer, c => c.isTrigger = true);
			Kit.Add<PassersControll>(passer, p => p.speed = 2f);
		}

		// The candy template, off screen: a parent whose child 0 is the candy.
		GameObject template = Kit.Obj("Candy", null, 0f, 20f);
		GameObject candy = Kit.Obj("DropedCandy", template.transform);
		Kit.Add<ParticleSystem>(Kit.Obj("PickUpSkull", candy.transform));
		Kit.Sprite(candy, "candy1", 70, 70);
		Kit.Add<BoxCollider2D>(candy);
		var animation = Kit.Add<Animation>(candy, a => a.clip = Kit.Clip("candy_drop:0.5"));
		animation.AddClip(Kit.Clip("candy_pick:0.5"), "PickUpCandy");
		Kit.Add<DropedCandy>(candy, d => d.speed = 2f);
		level.dropCandys = Kit.Add<DropCandys>(Kit.Obj("DropCandys", null, 0f, -4.4f, -1f), d => {
			d.candyPrefab = template;
			d.helloweenRunLevel = level;
			for (int i = 0; i < 8; i++) d.candySprites[i] = Kit.Art("candy" + (i + 1), 70, 70);
		});

		// The slots bar: a row of five slots, the family heads (next to come) and Peppa's icon.
		GameObject bar = Kit.UI("CandySlots", null, 0f, 4.3f, 8f, 1f);
		Transform row = Kit.UI("Slots", bar.transform, 0f, 0f, 5f, 1f).transform;
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = Kit.UI("Slot" + i, row, -2f + i, 0f, 0.8f, 0.8f);
			Kit.Add<Image>(slot, im => { im.sprite = Kit.Art("slot_empty"); im.enabled = false; });
			Kit.Add<Animation>(slot, a => a.clip = Kit.Clip("slot_pop:0.3"));
		}
		GameObject heads = Kit.UI("FamilyIcon", bar.transform, 3f, 0f, 0.8f, 0.8f);
		Kit.Add<Animation>(heads, a => a.clip = Kit.Clip("icon_pop:0.3"));
		var slots = Kit.Add<CandySlots>(bar, c => {
			c.helloweenRunLevel = level;
			c.georgeHead = Head(heads, "GeorgeHead", true);
			c.mamaHead = Head(heads, "MamaHead", false);
			c.papaHead = Head(heads, "PapaHead", false);
			c.finalPump = Head(heads, "FinalPump", false);
		});
		GameObject icon = Kit.UI("PeppaIcon", bar.transform, -3f, 0f, 0.8f, 0.8f);
		Kit.Add<Image>(icon, im => im.sprite = Kit.Art("peppa_icon"));
		slots.pepeIconAnimation = Kit.Add<Animation>(icon, a => a.clip = Kit.Clip("peppa_icon_pop:0.3"));
		heads.SetActive(false);

		// The test finish button (its wiring calls HelloweenRunLevel.FinishLevel) and the blocker over it.
		GameObject finish = Kit.Obj("TestButtonFinish");
		GameObject button = Kit.UI("FinishButton", finish.transform, -7.9f, -4f, 1.6f, 1.6f);
		Kit.Add<Image>(button, im => im.sprite = Kit.Art("finish_button"));
		button.SetActive(false);
		Kit.Add<TestButtonFinish>(finish, t => { t.button = button; t.helloweenRunLevel = level; });
		GameObject blocker = Kit.Obj("TouchBlocker", null, -7.9f, -4f, -2f);
		Kit.Add<BoxCollider2D>(blocker, c => c.size = new Vector2(2f, 2f));
		Kit.Add<TouchBlocker>(blocker);
	}

	/// <summary>A runner with its Animator on a child rig, whose controller has the clips they ask for.</summary>
	static GameObject Member(Transform family, string name, float x, float y, float range, float finishX)
	{
		GameObject go = Kit.Obj(name, family, x, y);
		GameObject rig = Kit.Obj("Rig", go.transform);
		if (name != "Peppa") Kit.Sprite(rig, name.ToLower(), 80, 160);
		Kit.Anim(rig, "run", "joy", "startle:1", "out_of_car", "talk");
		Kit.Add<AnimatorControll>(go);
		CharacterControll c = name == "Peppa" ? Kit.Add<PeppaControll>(go) : Kit.Add<CharacterControll>(go);
		c.rangeChangePosition = range;
		c.finishOffsetX = finishX;
		return go;
	}

	static GameObject Head(GameObject heads, string name, bool active)
	{
		GameObject go = Kit.UI(name, heads.transform, 0f, 0f, 0.8f, 0.8f);
		Kit.Add<Image>(go, im => im.sprite = Kit.Art(name));
		go.SetActive(active);
		return go;
	}
}
