using UnityEngine;

/// <summary>
/// A passer on the street (tag Passers, 2D trigger collider) that moves left with the street
/// while global scrolling is on.
/// </summary>
public class PassersControll : MonoBehaviour {

	public float speed;

	Transform currTransform;
	Vector3 currPosition;

	void Awake () {
		currTransform = transform;
	}

	void Update () {
		if(HelloweenRunLevel.GLOBAL_SCROLLING) {
			currPosition = currTransform.position;
			currPosition.x -= speed * Time.deltaTime;
			currTransform.position = currPosition;
		}
	}
}
