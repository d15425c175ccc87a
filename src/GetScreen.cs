using UnityEngine;

/// <summary>
/// Screen edges in world units, from the main camera.
/// </summary>
public static class GetScreen {

	public static float left {
		get {
			return Camera.main.ScreenToWorldPoint(Vector3.zero).x;
		}
	}
}
