/*
 * Base movement for a family character: it starts hidden near the screen's left edge, and while
 * changePositionBool is set, Update slides it toward nextPosition at speedOnChangePosition and
 * stops once its x reaches the target. Finish sends it to finishOffsetX at doubled speed and, on
 * arrival, swaps running for joy.
 */
using UnityEngine;

public class CharacterControll : MonoBehaviour {

	protected AnimatorControll animatorControll;

	protected bool isFinish = false;
	public float rangeChangePosition;
	protected bool changePositionBool = false;
	protected Vector2 nextPosition;

	public float finishOffsetX;

	public bool directionOnFinishLef = false;

	protected float speedOnChangePosition = 1f;

	protected void Awake () {
		animatorControll = GetComponent<AnimatorControll>();
	}

	void Start () {
		nextPosition = transform.position;
		
		transform.position = new Vector2(GetScreen.left + 3.5f, transform.position.y);

		gameObject.SetActive(false);
	}

	protected void Update () {
		if(changePositionBool) {
			transform.position = Vector2.MoveTowards(transform.position, nextPosition, speedOnChangePosition * Time.deltaTime);
			UpdateCheckStopChangePosition();
		}
	}

	protected virtual void UpdateCheckStopChangePosition () {
		// Arrival counts once x is at or past the target from the left; PeppaControll overrides
		// this for her leftward leg.
		if(transform.position.x >= nextPosition.x) {
			changePositionBool = false;

			UpdateChackIsFinish();
		}
	}

	protected void UpdateChackIsFinish () {
		if(isFinish) {
			animatorControll.SetRun(false);
	        animatorControll.SetJoy(true);

			if(directionOnFinishLef) {
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
			}
		}
	}

	public void Spawn () {
		gameObject.SetActive(true);

		animatorControll.SetRun(true);
		
		transform.position = new Vector2(GetScreen.left - 1f, transform.position.y);
	}

	public virtual void ChangePosition (float range) {
		changePositionBool = true;

		nextPosition.x = transform.position.x + range;
	}

	public virtual void Startle () {
		if(!changePositionBool) {
			animatorControll.SetStartle();
		}
	}

	public void Finish () {
		
		// Doubles the current speed, so 1 becomes 2; each further call doubles it again.
		speedOnChangePosition += speedOnChangePosition;

        changePositionBool = true;
        nextPosition.x = finishOffsetX;

        isFinish = true;
	}
}
