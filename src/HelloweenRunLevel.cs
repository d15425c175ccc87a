using System.Collections;
using System.Collections.Generic;
using FenveFen;
using UnityEngine;

namespace PhysicsRun {
}

/// <summary>
/// The Halloween street run: Peppa climbs out of the car and the street scrolls once she is ready;
/// a passer she runs into is startled and drops candies to tap; each finished wave brings the next
/// family member in, and the last one sends the family to the finish and the final scene.
/// </summary>
public class HelloweenRunLevel : MonoBehaviour {

	public delegate void LevelFinish ();
	public event LevelFinish OnFinish;

	/// <summary>
	/// Everything on the street moves left only while this is on.
	/// </summary>
	public static bool GLOBAL_SCROLLING;

	/// <summary>
	/// Entry 0 is Peppa's PeppaControll, then the family members in wave order.
	/// </summary>
	public List<CharacterControll> familyControlls = new List<CharacterControll>();
	public DropCandys dropCandys;

	public int numberWave;

	PeppaControll peppaControll;

	void Start () {
		peppaControll = familyControlls[0] as PeppaControll;

		// The street stands still while Peppa climbs out of the car.
		GLOBAL_SCROLLING = false;

		peppaControll.OnReady += StartScrolling;
		peppaControll.OnCollision += CollisionWithPasser;

		peppaControll.Init();
	}

	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			TouchDown(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}

	/// <summary>
	/// What is under the tap may take it first (InputBase); otherwise a candy there is picked up.
	/// </summary>
	void TouchDown (Vector2 point) {
		RaycastHit2D hit = Physics2D.Raycast(point, Vector2.zero);

		if(!hit) { return; }

		InputBase inputBase = hit.collider.GetComponent<InputBase>();

		if(inputBase != null && inputBase.OnTouchDown(point)) { return; }

		DropedCandy candy = hit.collider.GetComponent<DropedCandy>();

		if(candy != null) {
			candy.PickUp();
		}
	}

	void StartScrolling () {
		GLOBAL_SCROLLING = true;
	}

	/// <summary>
	/// The street stops and the family is startled; Peppa's startle turns scrolling back on.
	/// </summary>
	void CollisionWithPasser (PassersControll passer) {
		GLOBAL_SCROLLING = false;

		for(int i = 0; i < familyControlls.Count; i++) {
			if(familyControlls[i].gameObject.activeSelf) {
				familyControlls[i].Startle();
			}
		}

		dropCandys.DropNewCandys(passer.transform.position.x);
	}

	/// <summary>
	/// CandySlots has already counted the wave, so familyControlls[numberWave] is the one coming in.
	/// Those already on the street move up by Peppa's step, which also grows her trigger and boo.
	/// </summary>
	public void SpawnNewMemberFamily () {
		for(int i = 0; i < numberWave; i++) {
			familyControlls[i].ChangePosition(peppaControll.rangeChangePosition);
		}

		CharacterControll newMember = familyControlls[numberWave];
		newMember.Spawn();
		newMember.ChangePosition(newMember.rangeChangePosition);
	}

	public void FinishLevel () {
		GLOBAL_SCROLLING = false;
		// No more passers count once the family runs to the finish.
		peppaControll.OnCollision -= CollisionWithPasser;

		if(OnFinish != null) {
			OnFinish();
		}

		for(int i = 0; i < familyControlls.Count; i++) {
			if(familyControlls[i].gameObject.activeSelf) {
				familyControlls[i].Finish();
			}
		}

		StartCoroutine(GoToFinalScene());
	}

	/// <summary>
	/// Waits until every member has reached its finish x (the check they stop on), then takes
	/// Peppa along into the final scene.
	/// </summary>
	IEnumerator GoToFinalScene () {
		for(int i = 0; i < familyControlls.Count; i++) {
			CharacterControll member = familyControlls[i];

			while(member.gameObject.activeSelf && member.transform.position.x < member.finishOffsetX) {
				yield return null;
			}
		}

		peppaControll.GoToFinal();

		SceneLoader.Instance.SwitchToScene(Scenes.FinalHelloween, SceneLoader.TransitionMethod.Default);
	}

	/// <summary>
	/// Peppa talks for the given time, the length of the voice clip being played.
	/// </summary>
	public IEnumerator TalkPeppe (float seconds) {
		Animator peppaAnimator = peppaControll.GetComponentInChildren<Animator>();

		peppaAnimator.SetBool("talk", true);

		yield return new WaitForSeconds(seconds);

		peppaAnimator.SetBool("talk", false);
	}
}
