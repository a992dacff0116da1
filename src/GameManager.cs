/*
 * Runs one play session. Awake spawns the car chosen in the garage with its saved stats and
 * freezes time behind the ready panel, and Ready unfreezes it. Update then advances play time,
 * difficulty, the on-screen clock and the counters read from the car's CarMovement. When
 * PlayerDead is called, it adds the run's Score to the saved Points total and fills the game-over
 * panel through CalculateScore. UI buttons call the other public methods to pause, use power-ups,
 * steer through the shared slider or leave the scene, and each scene change first sets
 * Time.timeScale back to 1 because that value is global and would otherwise carry a freeze into
 * the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour {


    public static GameManager GMinstance;
    /// <summary>
    /// Car prefabs in garage order; the saved CarSelected value is 1-based, so car 1 is element 0.
    /// </summary>
    public GameObject[] Player;
    public GameObject currentPlayer;
    /// <summary>
    /// Static copy of the saved Points total, refreshed only in PlayerDead.
    /// </summary>
    public static int Points;
    public TheSpawner SpawnerRef;
    public AdsInLevel AdsManager;
    public Text GameOverScoreText;
    public Text PreviousBestText;
    public Text ScoreText;
    public Text TimerText;
    public Text ShieldCount;
    public Text BoosterCount;
    

    public Text CoinsMultCount;
    public Text ArmourCountText;
    public Text GOTime;
    public Text GOCoins;
    public Text GOText;
    public Text GOBonus;


    /// <summary>
    /// Seconds of play while the car is active; it drives the difficulty steps and its whole
    /// seconds are added to the final score.
    /// </summary>
    public float GameTime;
    public int Score;
    public int bonus = 0;
    /// <summary>
    /// Seconds within the current minute for the clock display; reset to 0 each time mins advances.
    /// </summary>
    public float Timer;
    private int MaxDifficulty = 3;
    public int Difficulty;
    /// <summary>
    /// Next GameTime threshold for a difficulty step, moved 30 seconds further at each step.
    /// </summary>
    public float DiffTime;
    private int mins;
    private int secs;

    public int ArmourCount;



    public GameObject panel;
    public GameObject ShieldButton,
                      CoinsMultButton,
                      BoostButton,
                      ReadyPanel,
                      PausePanel,
                      FuelMessage,
                      StartButton,
                      AdsButton;

    public CarMovement PlayerIns;
    public AudioClip Boom;
    public AudioClip pickup;
    public AudioClip Engine;
    
    public AudioClip Puckk;
    public AudioClip Tuuuu;
    public AudioSource Audio;
    public GameObject[] AfterGameOver;

    public Color ButtonsColor;
    
    void Awake() {
        // The default of 1 means the first car when nothing has been saved; the value is 1-based
        // and becomes an array index on the next line.
        int carSelected = PlayerPrefs.GetInt("CarSelected", 1);
        carSelected--;
        // Spawned at the origin, turned 180 degrees about z; the instance is then found again by
        // its Player tag rather than through the Instantiate return value.
        Instantiate(Player[carSelected], Vector3.zero, Quaternion.Euler(0, 0, 180));
        currentPlayer = GameObject.FindGameObjectWithTag("Player");
        // Stats come from PlayerPrefs under keys built from the prefab name, with the prefab's own
        // values as the fallback when nothing has been saved.
        currentPlayer.GetComponent<CarMovement>().MaxSpeed = PlayerPrefs.GetFloat(Player[carSelected].name,Player[carSelected].GetComponent<CarMovement>().MaxSpeed);
        currentPlayer.GetComponent<CarMovement>().acc = PlayerPrefs.GetFloat(Player[carSelected].name, Player[carSelected].GetComponent<CarMovement>().MaxSpeed);
        currentPlayer.GetComponent<CarMovement>().MaxFuel = PlayerPrefs.GetFloat(Player[carSelected].name+"fuel", Player[carSelected].GetComponent<CarMovement>().MaxFuel);

        ReadyPanel.SetActive(true);
        PausePanel.SetActive(false);
        FuelMessage.SetActive(false);
        ShieldButton.GetComponent<Image>().color = Color.white;
        BoostButton.GetComponent<Image>().color = Color.white;
        CoinsMultButton.GetComponent<Image>().color = Color.white;
        // Holds the game still until Ready is pressed; Update keeps running, but deltaTime is 0,
        // so neither clock advances.
        Time.timeScale = 0;
    }
    void Start () {
        // Engine audio stays off until Ready enables it.
        currentPlayer.GetComponent<AudioSource>().enabled = false;
        ArmourCount = currentPlayer.GetComponent<CarMovement>().health;
        ArmourCountText.text = "" + ArmourCount;
        PlayerIns = GameObject.FindGameObjectWithTag("Player").GetComponent<CarMovement>();
        Audio = GetComponent<AudioSource>();
        panel.SetActive(false);
        AdsButton.SetActive(false);
        // The first difficulty step comes after 30 seconds of play.
        DiffTime = 30;

        Difficulty = 0;
        Score = 0;

        Timer = 0;

    }
	
	void Update ()
    {
        

        if (currentPlayer.activeInHierarchy)
        {
            GameTime += Time.deltaTime;
        }
        
        // Steps once GameTime passes 30, 60 and 90 seconds; after the third step Difficulty stays
        // at MaxDifficulty, 3.
        if(GameTime > DiffTime && Difficulty < MaxDifficulty)
        {
            Difficulty++;
            DiffTime += 30;
        }

        // Escape only pauses: while paused, timeScale is 0 and this check fails, so resuming is
        // left to the pause panel button that calls pause.
        if (Input.GetKeyDown(KeyCode.Escape) && currentPlayer.activeInHierarchy && Time.timeScale != 0)
        {
            pause();
        }

        if (currentPlayer.activeInHierarchy)
        {
            Timer = Timer + Time.deltaTime;
        }
        
        // Rolls over at 60 before secs is taken, so secs runs 0..59.
        if (Timer >= 60)
        {
            mins++;
            Timer = 0;
        }
        secs = (int)Timer;
        // True on every frame while the clock shows second 10 of any minute, so the assignment
        // repeats for that whole second.
        if (secs == 10)
        {
            SpawnerRef.StartTimeBtwSpawns = 2;
        }

        // The D format adds no zero padding, so 1 minute 5 seconds shows as 1:5.
        TimerText.text = "" + mins + ":" + secs.ToString("D");
        ScoreText.text = Score.ToString("D"); 
        // The counters are read again from the car's CarMovement on every frame, so this class
        // keeps no copy of them.
        ShieldCount.text = currentPlayer.GetComponent<CarMovement>().ShieldCount.ToString();
        CoinsMultCount.text = currentPlayer.GetComponent<CarMovement>().MultiplierCount.ToString();
        BoosterCount.text = currentPlayer.GetComponent<CarMovement>().BoosterCount.ToString();
    }
    public void PlayerDead()
    {
        AdsManager.isAdReady();
        // Hides every object listed in AfterGameOver before the game-over panel opens.
        for (int index = 0; index < AfterGameOver.Length; index++)
        {
            AfterGameOver[index].SetActive(false);
        }

        // Reloads the saved total before adding, so Score goes on top of whatever Points the menus
        // last stored; for example, 300 saved plus a Score of 45 saves 345.
        Points = PlayerPrefs.GetInt("Points", 0);
        Points += Score;
        PlayerPrefs.SetInt("Points", Points);
        Debug.Log(Points);

        CalculateScore();
        panel.SetActive(true);

    }
    public void CalculateScore()
    {
        // Compares and stores the raw Score, not FinalScore; with no saved high score, the default
        // of 1 makes any Score above 1 a new high score.
        if(Score > PlayerPrefs.GetInt("HighScore",1))
        {

            // For example, Score 40, GameTime 73.6 and bonus 0 give 40 + 73 + 0 = 113, because the
            // cast drops the fraction.
            int FinalScore = Score + (int)GameTime + bonus;

            GameOverScoreText.text = "" + FinalScore;
            GOCoins.gameObject.GetComponent<Animator>().Play("Jump");            
            GOCoins.text = "" + Score;
            GOTime.text= "" + mins + ":" + secs.ToString("D");
            GOBonus.text = "" + bonus;

            GOText.text = "NEW HIGHSCORE";

            PlayerPrefs.SetInt("HighScore", Score);
        }
        else
        {
            int FinalScore = Score + (int)GameTime + bonus;
            GameOverScoreText.text = "" + FinalScore;                       
            GOCoins.text = "" + Score;
            GOTime.text = "" + mins + ":" + secs.ToString("D");
            GOBonus.text = "" + bonus;

            GOText.text = "GAME OVER";
        }
    }
    /// <summary>
    /// Sets time back to 1 before reloading the current scene by build index, since timeScale
    /// survives the load; Awake then freezes it again behind the ready panel.
    /// </summary>
    public void restart()
    {
        Audio.PlayOneShot(Tuuuu);
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void pause()
    {
        Audio.PlayOneShot(Tuuuu);
        // Toggles only between exactly 0 and 1; any other timeScale leaves the pause state as it
        // is, though the click sound still plays.
        if(Time.timeScale == 0)
        {
            currentPlayer.GetComponent<CarMovement>().CarSound.Play();
            Time.timeScale = 1;
            PausePanel.SetActive(false);
        }
        else if(Time.timeScale == 1)
        {
            PausePanel.SetActive(true);
            Time.timeScale = 0;
            currentPlayer.GetComponent<CarMovement>().CarSound.Pause();
        }
    }
    /// <summary>
    /// The power-up buttons pass the call on to the car's CarMovement, and the sound plays whatever
    /// that call does.
    /// </summary>
    public void boost()
    {
        currentPlayer.GetComponent<CarMovement>().Boost();
        Audio.PlayOneShot(Puckk);
    }
    public void Shield()
    {
        currentPlayer.GetComponent<CarMovement>().Shield();
        Audio.PlayOneShot(Puckk);
    }
    public void multiply()
    {
        currentPlayer.GetComponent<CarMovement>().Multiply();
        Audio.PlayOneShot(Puckk);
    }
    /// <summary>
    /// A disabled button is tinted ButtonsColor and an enabled one is set back to white; the coin
    /// and boost activators below follow the same pattern.
    /// </summary>
    public void ShieldDeActivator(bool Active)
    {
        ShieldButton.GetComponent<Button>().interactable = Active;
        if (Active == true)
        {
            ShieldButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            ShieldButton.GetComponent<Image>().color = ButtonsColor;
        }
    }
    public void CoinsActivator(bool Active)
    {
        CoinsMultButton.GetComponent<Button>().interactable = Active;
        if(Active == true)
        {
            CoinsMultButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            CoinsMultButton.GetComponent<Image>().color = ButtonsColor;
        } 
    }
    public void BoostActivator(bool Active)
    {
        BoostButton.GetComponent<Button>().interactable = Active;
        if (Active == true)
        {
            BoostButton.GetComponent<Image>().color = Color.white;
        }
        else
        {
            BoostButton.GetComponent<Image>().color = ButtonsColor;
        }
    }
    /// <summary>
    /// Time is started before the coroutine because WaitForSeconds counts scaled time and would
    /// never finish at a timeScale of 0.
    /// </summary>
    public void Ready()
    {
        Time.timeScale = 1;
        StartButton.GetComponent<Animator>().Play("EngineStart");
        currentPlayer.GetComponent<AudioSource>().enabled = true;
        Audio.PlayOneShot(Tuuuu);
        StartCoroutine(WaitForAnim());
        
    }
    public void Menu()
    {
        Audio.PlayOneShot(Tuuuu);
        // Lowers the shared background music to 0.18 volume before leaving for the menu.
        BgAudio.Instance.GetComponent<AudioSource>().volume = 0.18f;
        Time.timeScale = 1;
        SceneManager.LoadScene("StartMenu");
    }
    public void Garage()
    {
        Time.timeScale = 1;
        Audio.PlayOneShot(Tuuuu);
        BgAudio.Instance.GetComponent<AudioSource>().volume = 0.18f;
        SceneManager.LoadScene("Menu");
    }

    IEnumerator WaitForAnim()
    {
        // Waits a frame, so the Animator has switched to the state Play asked for, then for that
        // state's length on layer 0.
        yield return null;
        yield return new WaitForSeconds(StartButton.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        ReadyPanel.SetActive(false);
    }

    /// <summary>
    /// The steering buttons write -1, 1 or 0 into the car's Controller slider, the same value a
    /// drag on the slider would set; UnClick centres it on release.
    /// </summary>
    public void Left()
    {
        currentPlayer.GetComponent<CarMovement>().Controller.value = -1;
    }

    public void Right()
    {
        currentPlayer.GetComponent<CarMovement>().Controller.value = 1;
    }

    public void UnClick()
    {
        currentPlayer.GetComponent<CarMovement>().Controller.value = 0;
    }
}
