/*
 * Runs the coin shop screen by toggling its purchase and confirmation panels, playing a click on
 * every button, and returning to the scene index in PrevScene on Escape or Back. Coins live in the
 * PlayerPrefs key "Points", which Watch reads, raises and writes back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Events;


public class BuyCoinsManager : MonoBehaviour
{
    public Text Points;
    /// <summary>
    /// Static, so it defaults to 0 unless assigned before this scene runs. Both Escape and Back
    /// load this index.
    /// </summary>
    public static int PrevScene;

    public AudioClip Click;
    public AudioSource Audio;

    public GameObject panel300;
    public GameObject panel1500;

    public GameObject Panel300confo;
    public GameObject Panel1500confo;

    // Start is called before the first frame update
    void Start()
    {

        // Start hides every purchase and confirmation panel, so each one appears only through its
        // Buy button.
        Points.text = PlayerPrefs.GetInt("Points", 0).ToString();
        panel300.SetActive(false);
        panel1500.SetActive(false);

        Panel300confo.SetActive(false);
        Panel1500confo.SetActive(false);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) { SceneManager.LoadScene(PrevScene); }
    }

    public void Watch()
    {
        // The label is refreshed before the 1000 is added, so it shows the total from before this
        // call. For example, with 500 stored the label reads 500 while 1500 is saved.
        Points.text = PlayerPrefs.GetInt("Points", 0).ToString();

        Audio.PlayOneShot(Click);
        int currency = PlayerPrefs.GetInt("Points");
        currency += 1000;
        PlayerPrefs.SetInt("Points", currency);
        Debug.Log("Watching AD");
    }

    public void Back()
    {
        Audio.PlayOneShot(Click);
        SceneManager.LoadScene(PrevScene);
    }

    public void Buy300()  { Audio.PlayOneShot(Click); panel300.SetActive(true); }
    public void Buy1500() { Audio.PlayOneShot(Click); panel1500.SetActive(true); }

    public void Cancel300()  { Audio.PlayOneShot(Click); panel300.SetActive(false); }
    public void Cancel1500() { Audio.PlayOneShot(Click); panel1500.SetActive(false); }

    public void Cancel300confo() { Audio.PlayOneShot(Click); Panel300confo.SetActive(false); }
    public void Cancel1500confo() { Audio.PlayOneShot(Click); Panel1500confo.SetActive(false); }

}
