/*
 * Keeps one background music object alive across scene loads and exposes it through Instance,
 * which the ad scripts pause and resume.
 */
using UnityEngine;

public class BgAudio : MonoBehaviour
{
    public static BgAudio Instance;
    private void Awake()
    {
        GameObject[] Sound = GameObject.FindGameObjectsWithTag("Music");
        if (Sound.Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
        if (Instance == null)
        {
            Instance = this;
        }
    }
}
