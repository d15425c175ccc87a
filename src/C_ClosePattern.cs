/*
 * Dresses a character once, in Start, in a randomly picked outfit. One index chooses the head,
 * body, hand-held and leg sprites, and the matching placement entry from a JSON resource named by
 * json_name. The three sprite lists other than the head list and the JSON array must each have at
 * least as many entries as ml_HeadItems, in the same order.
 */
using System.Collections.Generic;
using UnityEngine;

public class C_ClosePattern : MonoBehaviour
{
    public string json_name;
    public List<C_FamilyProperties> ml_closeProperties = new List<C_FamilyProperties>();
    public GameObject mv_head, mv_body, mv_thing;
    public List<GameObject> ml_leg = new List<GameObject>();

    public List<Sprite> ml_HeadItems = new List<Sprite>();
    public List<Sprite> ml_BodyItems = new List<Sprite>();
    public List<Sprite> ml_ThingItems = new List<Sprite>();
    public List<Sprite> ml_LegItems = new List<Sprite>();

    // Start is called before the first frame update
    void Start()
    {
        // The index comes from the head list alone. With an empty head list, Random.Range(0, 0)
        // returns 0 and the lookups below throw.
        int rndKits = Random.Range(0, ml_HeadItems.Count);
        TextAsset file = Resources.Load(string.Format("Jsons/{0}", json_name)) as TextAsset;
        // Replaces whatever list the Inspector held with the entries parsed from
        // Resources/Jsons/<json_name>.
        ml_closeProperties = LitJson.JsonMapper.ToObject<List<C_FamilyProperties>>(file.text);
        
        mv_head.GetComponent<SpriteRenderer>().sprite = ml_HeadItems[rndKits];
        mv_head.transform.localPosition = ml_closeProperties[rndKits].mp_head;
        mv_head.transform.localScale = ml_closeProperties[rndKits].ms_head;

        mv_body.GetComponent<SpriteRenderer>().sprite = ml_BodyItems[rndKits];
        mv_body.transform.localPosition = ml_closeProperties[rndKits].mp_body;
        mv_body.transform.localScale = ml_closeProperties[rndKits].ms_body;

        mv_thing.GetComponent<SpriteRenderer>().sprite = ml_ThingItems[rndKits];
        mv_thing.transform.localPosition = ml_closeProperties[rndKits].mp_thing;
        mv_thing.transform.localScale = ml_closeProperties[rndKits].ms_thing;
        // Only the z rotation comes from the data. The x and y rotations are kept from the
        // object's current world rotation.
        mv_thing.transform.localEulerAngles = new Vector3 (mv_thing.transform.eulerAngles.x , mv_thing.transform.eulerAngles.y, ml_closeProperties[rndKits].mr_z);

        // Every leg object gets the same sprite, position and scale.
        for (int i = 0; i < ml_leg.Count; i++)
        {
            ml_leg[i].GetComponent<SpriteRenderer>().sprite = ml_LegItems[rndKits];
            ml_leg[i].transform.localPosition = ml_closeProperties[rndKits].mp_leg;
            ml_leg[i].transform.localScale = ml_closeProperties[rndKits].ms_leg;
        }
    }
}
