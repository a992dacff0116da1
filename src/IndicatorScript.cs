/*
 * Points a marker toward this object until its renderer first comes into a camera's view. On each
 * physics step while it is still unseen, it casts a ray from this object toward the player against
 * the NotToHit layers and moves the Pointer to the hit point. Once seen, isVisible stays true and
 * the Pointer stays hidden.
 */
using UnityEngine;

public class IndicatorScript : MonoBehaviour
{

    Vector3 center;
    Vector3 Direction;
    public GameObject Pointer;
    public GameObject PlayerPos;
    public bool isVisible;
    RaycastHit2D Ray;
    public LayerMask NotToHit;
    public Renderer rend;
    // Use this for initialization
    void Start()
    {
        // The player is found by tag only once, here; if that object later goes inactive, the
        // Pointer is hidden instead of moved.
        PlayerPos = GameObject.FindGameObjectWithTag("Player");

        isVisible = false;
    }

    void FixedUpdate()
    {

        if ( !rend.isVisible && !isVisible)
        {
            if (!Pointer.activeInHierarchy)
            {
                Pointer.SetActive(true);
            }
            if (PlayerPos.activeInHierarchy)
            {
               
                center = PlayerPos.transform.position;
                Direction = center - transform.position;
                // The ray is infinite and only hits the NotToHit layers; with no hit, the Pointer
                // keeps its last position.
                Ray = Physics2D.Raycast(transform.position, Direction, Mathf.Infinity, NotToHit);
                if (Ray.collider != null)
                {
                    Debug.DrawLine(transform.position, Ray.point);
                    Pointer.transform.position = Ray.point;
                }
            }
            else if (Pointer.activeInHierarchy)
            {
                Pointer.SetActive(false);
            }
        }
        else if (Pointer.activeInHierarchy)
        {
            Pointer.SetActive(false);
        }
        // This latch is never reset, so after the first sighting the indicator stops for good.
        if (rend.isVisible)
        {

            isVisible = true;
            Pointer.SetActive(false);
        }
    }
   
}
