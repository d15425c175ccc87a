/*
 * Serializable suit definition holding a name and five items, created pre-typed in the order Head,
 * Body, Hend, ItemInHend, Shoe.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PeppaCustom {
	[System.Serializable]
	public class Suit {

		public C_Enums.Suits suitName;

		public List<SuitItem> items;

		public Suit () {
			items = new List<SuitItem>(5);
			items.Add(new SuitItem(suitItemType.Head));
			items.Add(new SuitItem(suitItemType.Body));
			items.Add(new SuitItem(suitItemType.Hend));
			items.Add(new SuitItem(suitItemType.ItemInHend));
			items.Add(new SuitItem(suitItemType.Shoe));
		}
		
		/// <summary>
		/// Callers index items by list position, which differs from these enum values.
		/// </summary>
		public enum suitItemType {
			Head,
			Body,
			Shoe,
			ItemInHend,
			Hend
		}

	}
}
