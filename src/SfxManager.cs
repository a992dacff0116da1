/*
 * Keeps one sound-effects switch that survives scene loads and applies it by enabling or disabling
 * the main camera's AudioListener, both in Start and whenever SfxTog is called.
 */
using UnityEngine;


public class Sfxmanager : MonoBehaviour
{

    public static Sfxmanager SfxInstance;

    public bool SfxBool = true;
    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("SfxManager");

        // A second tagged copy, such as one from a reloaded scene, destroys itself. Destroy takes
        // effect at the end of the frame, so the lines below still run for that copy.
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);

        if (SfxInstance == null)
        {
            SfxInstance = this;
        }
    }

    void Start()
    {
        if (SfxBool == true)
        {
            Camera.main.GetComponent<AudioListener>().enabled = true;
        }
        else if (SfxBool == false)
        {
            Camera.main.GetComponent<AudioListener>().enabled = false;
        }
    }

    public void SfxTog(bool Sfx)
    {
        SfxBool = Sfx;

        if (SfxBool == true)
        {
            Camera.main.GetComponent<AudioListener>().enabled = true;
        }
        else if (SfxBool == false)
        {
            Camera.main.GetComponent<AudioListener>().enabled = false;
        }
    } 
}
