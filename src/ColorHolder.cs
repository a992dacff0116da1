/*
 * Keeps one ColorHolder alive across scene loads. A duplicate found by its tag destroys itself,
 * and the first instance to wake becomes Colinstance.
 */
using UnityEngine;
using UnityEngine.UI;
public class ColorHolder : MonoBehaviour
{
    public GameObject car1;
    public static ColorHolder Colinstance;
    public Image CarColorImage;
    public int num;
    private void Awake()
    {
        GameObject[] ObjCount = GameObject.FindGameObjectsWithTag("ColorHolder");
        // Destroy takes effect at the end of the frame, so the lines below still run for the
        // duplicate.
        if (ObjCount.Length > 1) { Destroy(gameObject); }
        DontDestroyOnLoad(gameObject);
        
        if (Colinstance == null){Colinstance = this; }
    }
}
