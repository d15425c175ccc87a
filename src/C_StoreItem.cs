/*
 * Store item that follows the mouse pointer while move is set. Once dropped (down) and more than
 * 30 units away from Peppa's character, it returns itself to the scene's pool. While both need and
 * the scene's _podskazka flag are set, it turns on the animator of its first child.
 */
using UnityEngine;

public class C_StoreItem : MonoBehaviour
{

    public int mv_number_suit; // the number of the kit, to which details belong
    public C_Enums.typeItems body_part;   //Type Of Item
    public C_Enums.typePos typePos;   //Type Of Item
    public bool need;  //Required Item
    public int id;   //Id item position
    public bool isBusy;    //he item is busy
    public bool down;
    public bool move;

    void Update()
    {
        if (move)
            f_Move();

        // The reset moves the item under the pool container at local zero, draws it at
        // sortingOrder -15, removes its BoxCollider and clears down, isBusy, need and move.
        // Because down is cleared, this branch runs once per drop. GetChild(0) requires the item
        // to have at least one child.
        if (down && Vector3.Distance(gameObject.transform.position, C_Scene3Controll.Instance.mv_Peppa.transform.position) > 30)
        {
            gameObject.transform.parent = C_Scene3Controll.Instance.poolContainer.transform;
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = -15;
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            Destroy(gameObject.GetComponent<BoxCollider>());

            gameObject.transform.localPosition = Vector3.zero;
            down = false;
            isBusy = false;
            need = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            move = false;
        }

        if (need && C_Scene3Controll.Instance._podskazka)
        {
            gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        }
    }

    public void f_Move()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The lerp factor is Time.deltaTime * 10, so at 60 fps the item covers about a sixth of
        // the remaining gap each frame (0.0167 * 10). z is kept.
        transform.position = Vector3.Lerp(transform.position, new Vector3(ray.origin.x, ray.origin.y, transform.position.z), Time.deltaTime * 10);

    }

}
