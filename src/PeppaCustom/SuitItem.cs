/*
 * One serializable suit piece: its sprite plus local position, z rotation and scale, with its type
 * name cached as a string.
 */
using UnityEngine;

namespace PeppaCustom {
	[System.Serializable]
	public class SuitItem {

		[HideInInspector]
		public string nametype;
		public Suit.suitItemType type;
		public Sprite sprite;
		public Vector2 position;
		public float rotationZ;
		public Vector2 scale;

		public SuitItem (Suit.suitItemType type) {
			this.type = type;
			this.nametype = this.type.ToString();
		}
	}
}
