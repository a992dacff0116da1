/*
 * Eases the camera toward the target plus an offset, moving 12% of the gap each physics step. For
 * example, a gap of 10 units closes by 1.2. Each axis follows only while the target's coordinate
 * on that axis lies within [min, max].
 */
using UnityEngine;

public class camFollow : MonoBehaviour
{
    public GameObject target;
    public Vector3 offset;
    public float min;
    public float max;
    // Start is called before the first frame update
    void Start()
    {
        // The target is found once by the Player tag, so a player spawned later is not picked up.
        target = GameObject.FindGameObjectWithTag("Player");
    }
    private void FixedUpdate()
    {
        Vector3 pos = transform.position;
        Vector3 tpos = target.transform.position + offset;
        Vector3 lerped = Vector3.Lerp(pos, tpos, .12f);

        if (target.activeInHierarchy)
        {
            // The same min and max bound both the x and y axes.
            if (target.transform.position.x <= max && target.transform.position.x >= min)
            {
                transform.position = new Vector3(lerped.x, transform.position.y, lerped.z);
            }
            if (target.transform.position.y <= max && target.transform.position.y >= min)
            {
                // Both branches take z from the lerp, so the offset's z is approached whenever
                // either axis follows.
                transform.position = new Vector3(transform.position.x, lerped.y, lerped.z);
                Debug.DrawLine(transform.position, new Vector2(max, max));
                Debug.DrawLine(transform.position, new Vector2(min, min));
            }
        }
        
    }
}
