/*
 * Fills a row of UI slots with picked-up candies and drives the level's waves. Peppa's OnReady
 * reveals and counts the slots. Each static DropedCandy pickup fills the next slot. A full row
 * advances helloweenRunLevel.numberWave, swaps the family head icon and spawns the next member,
 * until a fourth full row hides everything and finishes the level.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CandySlots : MonoBehaviour {

	public HelloweenRunLevel helloweenRunLevel;
	public Animation pepeIconAnimation;
	public GameObject georgeHead;
	public GameObject mamaHead;
	public GameObject papaHead;
	public GameObject finalPump;

	Animation familyIconAnimation;
	Sprite freeSprite;

	byte currAmountCandy;
	byte maxAmountCandy;
	
	List<Image> slotsImage = new List<Image>();
	List<Animation> slotsAnimation = new List<Animation>();

	/// <summary>
	/// Peppa is taken as element 0 of familyControlls; the slot lists stay empty until her OnReady
	/// starts EmersionSlots.
	/// </summary>
	void Start () {
		PeppaControll peppa = helloweenRunLevel.familyControlls[0] as PeppaControll;
		peppa.OnReady += EmersionOnPeppaReady;
		
        DropedCandy.OnPickUp += PickUpCandy;
	}

	/// <summary>
	/// The pickup event is static, so it is unsubscribed here or it would keep calling into this
	/// destroyed component.
	/// </summary>
	void OnDestroy () {
		DropedCandy.OnPickUp -= PickUpCandy;
	}

	void PickUpCandy (Sprite spriteCandy) {
		if(helloweenRunLevel.numberWave > 3) {
			return;
		}
		
		currAmountCandy++;
		slotsImage[currAmountCandy - 1].sprite = spriteCandy;
		slotsAnimation[currAmountCandy - 1].Play();
		
		if(currAmountCandy == maxAmountCandy) {
			CheckWaveStatus();
		}
	}

	void CheckWaveStatus () {
		// With 5 slots the fifth candy lands here; waves 1 to 3 swap head icons and refill, and
		// any later wave ends the level, returning before the reset below.
		helloweenRunLevel.numberWave++;

		switch (helloweenRunLevel.numberWave) {
			case 1:
				georgeHead.SetActive(false);
				mamaHead.SetActive(true);

				break;
			case 2:
				mamaHead.SetActive(false);
				papaHead.SetActive(true);

				break;
			case 3:
				papaHead.SetActive(false);
				finalPump.SetActive(true);

				break;

		default:
			for(int i = 0; i < slotsImage.Count; i++) {
				slotsImage[i].enabled = false;
			}

			familyIconAnimation.gameObject.SetActive(false);

			helloweenRunLevel.FinishLevel();

			return;
				
		}

		helloweenRunLevel.SpawnNewMemberFamily();
		currAmountCandy = 0;
		StartCoroutine(ClearSlots());
	}

	void EmersionOnPeppaReady () {
		StartCoroutine(EmersionSlots());
	}

	IEnumerator EmersionSlots () {
		Transform currTransform = transform.GetChild(0);
		
		GameObject familyObj = georgeHead.transform.parent.gameObject;
		familyIconAnimation = familyObj.GetComponent<Animation>();

		for(int i = 0; i < currTransform.childCount; i++) {
			Transform tempChild = currTransform.GetChild(i);

			Image tempChildImage = tempChild.GetComponent<Image>();
			tempChildImage.enabled = true;
			slotsImage.Add(tempChildImage);

			Animation tempChildAnimation = tempChild.GetComponent<Animation>();
			slotsAnimation.Add(tempChildAnimation);
			tempChildAnimation.Play();

			yield return new WaitForSeconds(0.3f);
		}

		familyObj.SetActive(true);
		familyIconAnimation.Play();

		// The first slot's starting sprite is kept as the empty-slot image, and the slot count
		// becomes the row size.
		freeSprite = slotsImage[0].sprite;
		maxAmountCandy = (byte)slotsImage.Count;
	}

	IEnumerator ClearSlots () {
		pepeIconAnimation.Play();

		yield return new WaitForSeconds(0.1f);

		for(int i = currAmountCandy; i < slotsImage.Count; i++) {
			slotsAnimation[i].Play();

			yield return new WaitForSeconds(0.2f);

			// Only slots not refilled by pickups during this coroutine get the empty sprite back;
			// after two quick pickups, slots 0 and 1 keep their candies.
			if(currAmountCandy < i + 1) {
				slotsImage[i].sprite = freeSprite;
			}
		}

		familyIconAnimation.Play();
	}
}
