/*
 * Serializable set of Peppa's body-part renderers, looked up by a numeric ID from 0 (head) to 6
 * (left leg); any other ID yields null.
 */
using UnityEngine;

namespace PeppaCustom {
	[System.Serializable]
	public class PeppaBodyParts {

		public SpriteRenderer head;
		public SpriteRenderer body;
		public SpriteRenderer hendRight;
		public SpriteRenderer hendLef;
		public SpriteRenderer itemInHend;
		public SpriteRenderer legRight;
		public SpriteRenderer legLeft;

		/// <summary>
		/// Each hand and each leg has its own ID, right before left.
		/// </summary>
		public SpriteRenderer GetBodyPartByID (int id) {
			switch (id) {
				case 0:
				
					return head;

				case 1:
				
					return body;
				
				case 2:
			
					return hendRight;
				
				case 3:
				
					return hendLef;

				case 4:
			
					return itemInHend;

				case 5:

					return legRight;

				case 6:
		
					return legLeft;
	
				default:
				
					return null;
			
			}
		}

	}
}
