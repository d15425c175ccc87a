/*
 * Peppa's controller adds a small state machine, held in stateStr, on top of the base movement.
 * Init starts the out-of-car step, in which she grows toward full scale while moving to a fixed
 * point. She then walks left to her run spot, enables her collider and fires OnReady once. Trigger
 * contacts with objects tagged Passers are forwarded as events, and each ChangePosition also
 * widens her collider and particle effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PeppaControll : CharacterControll {

	public delegate void PeppaReady ();
	public event PeppaReady OnReady;

	public delegate void Pepa (PassersControll passer);
	public event Pepa OnCollision;
	public event Pepa OnExitCollision;

	CircleCollider2D circleCollider2D;
	BooParticlesControll booParticlesControll;

	bool changePosAfterOutOfCar;
	bool changePosOnOutOfCar;

	string stateStr = "InCar";

	void Start () {
		circleCollider2D = GetComponent<CircleCollider2D>();
		booParticlesControll = GetComponent<BooParticlesControll>();
	}

	public void Init () {
		animatorControll.SetOutOfCar(true);

		nextPosition = transform.position;
		// MoveTowards uses the whole Vector2, so y is moved to -1.89 as well as x.
		nextPosition.x = 2.642452f;
		nextPosition.y = -1.89f;

		speedOnChangePosition = 6f;

		stateStr = "OutOfCar";
		changePositionBool = true;
	}
	
	public override void ChangePosition (float range) {
		base.ChangePosition(range);

		// Radius grows by range / 0.4, so a range of 0.2 adds 0.5.
		circleCollider2D.radius += (range / 0.4f);
		booParticlesControll.IncreaseSize(range);
	}

	public override void Startle () {
		base.Startle();

		StartCoroutine(StartleCorountine());
	}
	
	public void GoToFinal () {
		// DontDestroyOnLoad applies only to root objects, hence the detach first.
		transform.parent = null;
   		DontDestroyOnLoad(transform.gameObject);

		StartCoroutine(GoToFinalCoroutine());

		booParticlesControll.HideEffect();
	}

	protected override void UpdateCheckStopChangePosition () {
		switch (stateStr) {
	        case "OutOfCar":
	          
	          // Scale grows by 0.3243424 per second, about one second from zero, and may overshoot
	          // slightly on the last frame.
	          if(transform.localScale.x < 0.3243424f) {
	            float growth = 0.3243424f * Time.deltaTime;
	            transform.localScale += new Vector3(growth, growth, 0f);
	          }

	          if(transform.position.x >= nextPosition.x) {
	            animatorControll.SetOutOfCar(false);
				
	            nextPosition.x = GetScreen.left + 3.5f + rangeChangePosition;
				speedOnChangePosition = 0.8f;
				animatorControll.SetRun(true);

	            stateStr = "ChangePosAfterOutOfCar";
	          }

	          break;
	        case "ChangePosAfterOutOfCar":

	          // This leg heads left, to 3.5 plus rangeChangePosition past the left edge, so
	          // arrival is tested with <=.
	          if(transform.position.x <= nextPosition.x) {
	            circleCollider2D.enabled = true;

	            speedOnChangePosition = 1f;
	            
	            changePositionBool = false;

	            stateStr = "IsRunning";
	            
                if(OnReady != null) {
	              OnReady();
	              // Cleared after firing so listeners run only on the first arrival.
	              OnReady = null;
	            }
	          }

	          break;
	        default:

	          if(transform.position.x >= nextPosition.x) {
				changePositionBool = false;

				UpdateChackIsFinish();
			  }

	          break;
	      }
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		if(other.tag == "Passers") {
	      if(OnCollision != null) {
	        OnCollision(other.GetComponent<PassersControll>());
	      }
	    }
	}

	void OnTriggerExit2D (Collider2D other) {
		if(other.tag == "Passers") {
	      if(OnExitCollision != null) {
	        OnExitCollision(other.GetComponent<PassersControll>());
	      }
	    }
	}

	IEnumerator StartleCorountine () {
		float delay = animatorControll.GetLenghtAnim("startle");

		yield return new WaitForSeconds(delay);

		HelloweenRunLevel.GLOBAL_SCROLLING = true;
	}
	
	IEnumerator GoToFinalCoroutine () {
		yield return new WaitForSeconds(0.5f);

		transform.position = new Vector2(0.65f, -2.46f);
		animatorControll.SetJoy(false);
	    animatorControll.SetStartle(true);
	}
}
