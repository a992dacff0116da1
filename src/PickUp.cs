/*
 * Gives each pickup or fuel item an off-screen indicator and removes the item when the player
 * touches it. While the item's renderer is not visible, its Pointer child is shown and placed
 * where a ray from the item toward the player first hits a collider on the NotToHit layers; once
 * the item is visible, the Pointer is hidden. On contact with the Player, the item lowers the
 * spawner's matching counter, chosen by its own tag, so pickUpScript can spawn a replacement.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {

    Vector3 center;
    Vector3 Direction;
    public GameObject Pointer;
    public GameObject PlayerPos;
    public pickUpScript pickUpScript;
    RaycastHit2D Ray;
    public LayerMask NotToHit;
    Renderer rend;

    void Start()
    {
        this.pickUpScript = GameObject.Find("PickUpSpawner").GetComponent<pickUpScript>();
        rend = GetComponent<Renderer>();

        Pointer = transform.Find("Pointer").gameObject;
        PlayerPos = GameObject.FindGameObjectWithTag("Player");        
        
    }

    private void FixedUpdate()
    {
        if (!rend.isVisible)
        {
            if (!Pointer.activeInHierarchy)
            {
                Pointer.SetActive(true);
            }
            if (PlayerPos.activeInHierarchy)
            {
                center = PlayerPos.transform.position;
                Direction = center - transform.position;
                // The ray has infinite range; if it hits nothing on those layers, the Pointer
                // keeps its previous position.
                Ray = Physics2D.Raycast(transform.position, Direction, Mathf.Infinity, NotToHit);
                if (Ray.collider != null)
                {
                    Debug.DrawLine(transform.position, Ray.point);
                    Pointer.transform.position = Ray.point;
                }
            }
        }
        else
        {
            if (Pointer.activeInHierarchy)
            {
                Pointer.SetActive(false);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.gameObject.tag == "Player" && gameObject.tag == "PickUp")
        {
            this.pickUpScript.pickupsInScene--;
            Destroy(Pointer);
            Destroy(gameObject);
        }
        if (hit.gameObject.tag == "Player" && gameObject.tag == "Fuel")
        {
            this.pickUpScript.fuelsInScene--;
            Destroy(Pointer);
            Destroy(gameObject);
        }
    }
}
