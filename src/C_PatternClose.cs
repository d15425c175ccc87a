using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the pieces of the needed suit on the list: child i's first child gets the sprite of
/// panel slot i (0 head, 1 body, 2 hand item, 3 boots).
/// </summary>
public class C_PatternClose : MonoBehaviour
{
    public List<Sprite> ml_HeadItems = new List<Sprite>();
    public List<Sprite> ml_BodyItems = new List<Sprite>();
    public List<Sprite> ml_ThingItems = new List<Sprite>();
    public List<Sprite> ml_LegItems = new List<Sprite>();

    /// <summary>
    /// Suit numbers start at 1 (C_Enums.Suits order), so suit 1 reads entry 0 of every list.
    /// </summary>
    public void f_DressPattern(int suit)
    {
        transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = ml_HeadItems[suit - 1];
        transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = ml_BodyItems[suit - 1];
        transform.GetChild(2).GetChild(0).GetComponent<SpriteRenderer>().sprite = ml_ThingItems[suit - 1];
        transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().sprite = ml_LegItems[suit - 1];
    }
}
