/*
 * A single pooled candy that scrolls left while the level's global scrolling is on and switches
 * itself off past the left screen edge. Picking it up disables its collider and plays effects. It
 * then raises the static OnPickUp event with its sprite before deactivating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropedCandy : MonoBehaviour {

	public delegate void Candy (Sprite spriteCandy);
	public static event Candy OnPickUp;

	public float speed;

	[NonSerialized]
	public bool isActive;

	float stopXPosition;

	Vector2 currPosition;

	Transform currTransform;
	Animation _Animation;
	ParticleSystem pickUpSkull;
	Sprite currSpriteCandy;
	BoxCollider2D _BoxCollider;

	// Use this for initialization
	void Awake () {
		this.currTransform = transform;
		this._Animation = GetComponent<Animation>();
		this.pickUpSkull = currTransform.GetChild(0).GetComponent<ParticleSystem>();
		this._BoxCollider = GetComponent<BoxCollider2D>();
	}

	void Start () {
		// Computed once, so the cutoff stays one unit left of the screen edge as measured at
		// start.
		stopXPosition = GetScreen.left - 1f;
	}

	// Update is called once per frame
	void Update () {
	
		if(isActive && HelloweenRunLevel.GLOBAL_SCROLLING) {
			currPosition = currTransform.position;
			currPosition.x -= speed * Time.deltaTime;
			currTransform.position = currPosition;

			if(currPosition.x < stopXPosition) {
				SetActive(false);
			}
		}
	
	}

	public void SetActive (bool isActive) {
		this.isActive = isActive;
        gameObject.SetActive(isActive);

		if(isActive) {
			_Animation.Play();

			// The child is zeroed on its parent on every activation; the parent's placement then
			// decides where it shows.
			currTransform.localPosition = Vector2.zero;
			_BoxCollider.enabled = true;
		}
	}

	public void PickUp () {
		// The collider is turned off first so a second trigger cannot start another pickup while
		// the coroutine runs.
		_BoxCollider.enabled = false;
		StartCoroutine(PickUpCoroutine());
	}

	IEnumerator PickUpCoroutine () {
		pickUpSkull.Play(true);

		AudioController.PlaySound("Button - Click");

		yield return new WaitForSeconds(0.5f);

		_Animation.Play("PickUpCandy");

		yield return new WaitForSeconds(_Animation.clip.length);

		if(OnPickUp != null) {
			OnPickUp(GetComponent<SpriteRenderer>().sprite);
		}
	    
		// Deactivation comes after the event, since disabling the GameObject stops its coroutines.
		SetActive(false);
	}
}
