/*
 * Scatters two or three candies around a given x, reusing inactive pooled DropedCandy objects
 * before creating new ones from candyPrefab. The first drop is followed by a one-time voice
 * prompt, and the level's OnFinish deactivates every candy still out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DropCandys : MonoBehaviour {

	public GameObject candyPrefab;
	public Sprite[] candySprites = new Sprite[8];

	public HelloweenRunLevel helloweenRunLevel;

	bool firstCandyDropped;
	
	List<DropedCandy> poolDroppedCandys = new List<DropedCandy>();
	
	void Start () {
		helloweenRunLevel.OnFinish += Finish;
	}
	
	public void DropNewCandys (float positionX) {
		StartCoroutine(InstanciateCandy(positionX));
	}

	IEnumerator InstanciateCandy (float positionX) {
		// The int overload excludes the upper bound, so amount is 2 or 3.
		int amount = Random.Range(2, 4);

		for(int i = 0; i < amount; i++) {
		 
			yield return null;
		 
			Transform instanceTransform = GetInstanceCandy();
			instanceTransform.SetParent(transform);
			
			// Positions are local to this object: x within 2.5 of positionX, height 0 to 1.2, and
			// a tilt of up to 40 degrees either way.
			float spreadingRange = Random.Range(-2.5f, 2.5f) + positionX;
			instanceTransform.localPosition = new Vector2(spreadingRange, Random.Range(0f, 1.2f));
			instanceTransform.eulerAngles = new Vector3(0f, 0f, Random.Range(-40f, 40f));
			
			SpriteRenderer tempSprite = instanceTransform.GetChild(0).GetComponent<SpriteRenderer>();
			tempSprite.sprite = candySprites.GetRandomElement();
		}
		
		if(!firstCandyDropped) {
			yield return new WaitForSeconds(1.5f);
			StartCoroutine(helloweenRunLevel.TalkPeppe(AudioController.PlaySound("pp - Collect sweeties faster")));
			firstCandyDropped = true;
		}
	}
	
	Transform GetInstanceCandy () {
		for(int i = 0; i < poolDroppedCandys.Count; i++) {
			DropedCandy tempDC = poolDroppedCandys[i];
		
			if(tempDC.isActive) { continue; }
			
			tempDC.SetActive(true);

			// The pool holds the DropedCandy child, but callers get its root so the whole prefab
			// is placed.
			return tempDC.transform.parent;
		}
		
		GameObject temp = Instantiate<GameObject>(candyPrefab);
		DropedCandy tempDC2 = temp.transform.GetChild(0).GetComponent<DropedCandy>();

		tempDC2.SetActive(true);

		poolDroppedCandys.Add(tempDC2);

		return temp.transform;
	}

	void Finish () {
		for(int i = 0; i < poolDroppedCandys.Count; i++) {
			DropedCandy tempDC = poolDroppedCandys[i];
			if(tempDC.isActive) {
				tempDC.SetActive(false);
			}
		}	
	}
}
