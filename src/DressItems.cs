using UnityEngine;

/// <summary>
/// Holds the seven costume sprite slots, with hands and shoes split into left and right.
/// </summary>
public class DressItems : MonoBehaviour {
	public SpriteRenderer Head;
	public SpriteRenderer Body;
	public SpriteRenderer HendLeft;
	public SpriteRenderer HendRight;
	public SpriteRenderer ItemInHend;
	public SpriteRenderer ShoeLeft;
	public SpriteRenderer ShoeRight;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
