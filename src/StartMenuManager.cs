/*
 * Runs the start menu: it sets the background music volume, turns button presses into scene loads
 * with a click sound, and shows or hides the settings and rating panels. MusicOnOff tracks whether
 * the music plays; MusicFunc pauses or resumes the BgAudio source and then flips the flag.
 * Pressing R erases all PlayerPrefs data, and Escape closes the settings panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartMenuManager : MonoBehaviour
{
    public AudioSource Audio;
    public AudioClip Click;

    public float inMenuVolume = 0.47f;
    public float inGameVolume = 0.18f;
    public GameObject BGsound, Settingspanel;
    public GameObject RatingPanel;
    public bool MusicOnOff;
    public Toggle Soundtog, Musictog;

    void Start()
    {

        // This resets the volume to the menu level every time the menu loads, undoing the in-game
        // level set by Play.
        BgAudio.Instance.GetComponent<AudioSource>().volume = inMenuVolume;

        MusicOnOff = true;
        Settingspanel.SetActive(false);
        RatingPanel.SetActive(false);




    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            PlayerPrefs.DeleteAll();

        }


        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Settingspanel.activeInHierarchy)
            {
                Settingspanel.SetActive(false);

            }


        }
    }

    public void Play()
    {
        Audio.PlayOneShot(Click);

        BgAudio.Instance.GetComponent<AudioSource>().volume = inGameVolume;
        SceneManager.LoadScene("Main");
    }


    public void Garage()
    {
        Audio.PlayOneShot(Click);

        SceneManager.LoadScene("Menu");
    }

    public void Upgrade()
    {
        Audio.PlayOneShot(Click);
        // The upgrade screen's back button and its Escape key both load this stored index, which
        // brings the player back here.
        UpgradeMenuManager.SceneIndex = SceneManager.GetActiveScene().buildIndex;

        SceneManager.LoadScene("UpgradeScreen");
    }
    public void PUpgrade()
    {
        Audio.PlayOneShot(Click);

        SceneManager.LoadScene("pickUp");
    }


    public void Settings()
    {
        Audio.PlayOneShot(Click);

        RatingPanel.SetActive(true);
    }

    public void MusicFunc()
    {
        Audio.PlayOneShot(Click);
        if (MusicOnOff == true)
        {
            BgAudio.Instance.GetComponent<AudioSource>().Pause();
        }
        else if (MusicOnOff == false)
        {
            BgAudio.Instance.GetComponent<AudioSource>().Play();
        }
        // The flag is flipped after acting on it, so it always names the opposite of the action
        // just taken.
        MusicOnOff = !MusicOnOff;
    }

    public void MusicTog(bool Music)
    {
        // MusicFunc acts on the copied toggle state and then inverts it: when the toggle is on,
        // the music pauses and MusicOnOff ends up false.
        MusicOnOff = Musictog.isOn;
        MusicFunc();
    }

    public void Close()
    {
        Audio.PlayOneShot(Click);
        Settingspanel.SetActive(false);
    }





    public void Help()
    {
        Audio.PlayOneShot(Click);
        SceneManager.LoadScene("Help");
    }

    public void PlayStore()
    {
        Audio.PlayOneShot(Click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.DodgeIT");
        RatingPanel.SetActive(false);
    }
    public void No()
    {
        Audio.PlayOneShot(Click);
        RatingPanel.SetActive(false);
    }
}
