using UnityEngine;

/// <summary>
/// Peppa's boo effect, a particle system on a child: it grows with her trigger and hides at the
/// end of the run.
/// </summary>
public class BooParticlesControll : MonoBehaviour {

	ParticleSystem booParticles;

	void Awake () {
		booParticles = GetComponentInChildren<ParticleSystem>();
	}

	/// <summary>
	/// Same rule as her trigger radius: a move of range adds range/0.4 to the scale.
	/// </summary>
	public void IncreaseSize (float range) {
		float addSize = range / 0.4f;

		booParticles.transform.localScale += new Vector3(addSize, addSize, 0f);
	}

	public void HideEffect () {
		booParticles.Stop();
		booParticles.gameObject.SetActive(false);
	}
}
