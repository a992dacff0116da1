/*
 * Spins its object about the Z axis at RotSpeed degrees per second, but only after a half-second
 * delay started in Start.
 */
using System.Collections;
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float RotSpeed;
    private bool rotate;
    void Start()
    {
        StartCoroutine(Wait());
        rotate = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (rotate == true)
        {
            transform.Rotate(new Vector3(0, 0, RotSpeed * Time.deltaTime));
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.5f);
        rotate = true;
    }
}
