/*
 * Holds all suit definitions and dresses Peppa's body-part renderers on start. EquipSuit finds a
 * suit by name and starts one coroutine per renderer. Each coroutine sets the sprite at once and
 * the item's placement a frame later. Both hands share one item, and both legs share another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PeppaCustom {
    public class SuitDatabase : MonoBehaviour {
        [Header("Peppa items")]
        public PeppaBodyParts itemsPeppa;

        [HideInInspector]
        public int allSuitsCount;
        [Header("Helloween suits base")]
        public List<Suit> allSuits = new List<Suit>();

        void Start () {
			// The enum value is the scene's mv_need_suit minus one.
			EquipSuit((C_Enums.Suits)(C_Scene3Controll.mv_need_suit - 1));
		}

		void OnValidate () {
			// When the list grows in the inspector, its new last entry is replaced by a fresh Suit
			// so its five items come pre-typed; shrinking only resyncs the count.
			if(allSuitsCount < allSuits.Count) {
				allSuits.RemoveAt(allSuits.Count - 1);

				allSuits.Add(new Suit());

				allSuitsCount = allSuits.Count;
			}
			else if(allSuitsCount > allSuits.Count) {
				allSuitsCount = allSuits.Count;
			}
		}

		public void EquipSuit (C_Enums.Suits suitName) {
			Suit currSuit = GetSuitByName(suitName);
			
			StartCoroutine(EquipItem(itemsPeppa.head, currSuit.items[0]));
			StartCoroutine(EquipItem(itemsPeppa.body, currSuit.items[1]));
			StartCoroutine(EquipItem(itemsPeppa.hendLef, currSuit.items[2]));
			StartCoroutine(EquipItem(itemsPeppa.hendRight, currSuit.items[2]));
			StartCoroutine(EquipItem(itemsPeppa.itemInHend, currSuit.items[3]));
			StartCoroutine(EquipItem(itemsPeppa.legLeft, currSuit.items[4]));
			StartCoroutine(EquipItem(itemsPeppa.legRight, currSuit.items[4]));
		}

		IEnumerator EquipItem (SpriteRenderer spriteRendererBodyPart, SuitItem item) {
			spriteRendererBodyPart.sprite = item.sprite;

			Transform tempTransform = spriteRendererBodyPart.transform;

			//why we did that https://forum.unity3d.com/threads/parent-position-issue-when-using-sprite-masks.235383/
			yield return null;

			// Only x and y of position and scale, and z of rotation, come from the item; other
			// components keep their current values.
			Vector3 tempVector = tempTransform.localPosition;
			tempVector.x = item.position.x;
			tempVector.y = item.position.y;
			tempTransform.localPosition = tempVector;
			
			tempVector = tempTransform.localEulerAngles;
			tempVector.z = item.rotationZ;
			tempTransform.localEulerAngles = tempVector;
			
			tempVector = tempTransform.localScale;
			tempVector.x = item.scale.x;
			tempVector.y = item.scale.y;
			tempTransform.localScale = tempVector;
		}

		Suit GetSuitByName (C_Enums.Suits suitName) {
			for(int i = 0; i < allSuits.Count; i++) {
				Suit tempSuit = allSuits[i];

				if(tempSuit.suitName == suitName) {
					return tempSuit;
				}
			}

			// No match falls back to the fifth suit, so allSuits needs at least five entries.
			return allSuits[4];
		}
	}
}
