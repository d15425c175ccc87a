using UnityEngine;

public static class ArrayExtensions {

	/// <summary>
	/// Any element of the array, with equal chance.
	/// </summary>
	public static T GetRandomElement<T> (this T[] array) {
		return array[Random.Range(0, array.Length)];
	}
}
