/*
 * Drives the garage screen: the player swipes between up to five car panels, sees which cars are
 * owned and buys the next car in order with the saved Points. Ownership is stored only as the
 * CarsBought count, so cars 1 to CarsBought are owned, and Start rebuilds isLocked from that
 * count, where true means owned. PlayerIndex is the 1-based car being viewed, while carSelected
 * and the saved CarSelected change only when the viewed car is owned. Buying goes through
 * OpenConfirmation, which checks coins and order, and then buyButton, which charges and calls
 * CarBought.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class MenuManager : MonoBehaviour {

    public static MenuManager InstMenu;

    public Text pointsText;
    /// <summary>
    /// 1-based index of the viewed car; Panels, Price and isLocked are read at PlayerIndex - 1.
    /// </summary>
    public static int PlayerIndex;

    public int carsBought;
    public Button[] BuyButtons;
    public bool[] isLocked;
    public GameObject[] Owned;
    public Text[] BuyInfo;
    public int[] Price;
    public Image[] Panels;
    public int carSelected;
    
    public GameObject ConfirmationBox;

    public GameObject MessageBox;
    public Text Message;

    public AudioSource Audio;
    public AudioClip Swipe, Click, Buy;
    private void Awake()
    {
        // Starts on the last selected car, defaulting to car 1.
        PlayerIndex = PlayerPrefs.GetInt("CarSelected", 1);


    }
    void Start () {
        carSelected = PlayerIndex;
        Audio = GetComponent<AudioSource>();
        carsBought = PlayerPrefs.GetInt("CarsBought",1);
        Debug.Log (carsBought);
        Time.timeScale = 1;
        pointsText.text = "" + PlayerPrefs.GetInt("Points");
        ConfirmationBox.SetActive(false);
        MessageBox.SetActive(false);

        // Clears every entry, then marks the first CarsBought entries as owned; for example,
        // CarsBought 3 marks elements 0, 1 and 2.
        for (int index = 0; index < isLocked.Length; index++)
        {
            isLocked[index] = false;
        }

        for (int index = 0; index < PlayerPrefs.GetInt("CarsBought", 1); index++)
        {
            isLocked[index] = true;
        }

        for (int index = 0; index < BuyButtons.Length; index++)
        {            
            // An owned car hides its buy button and shows the Owned marker; any other car shows
            // its price.
            BuyButtons[index].gameObject.SetActive(!isLocked[index]);
            Owned[index].SetActive(isLocked[index]);

            if (isLocked[index])
            {
                BuyInfo[index].text = "OWNED";
            }
            else
            {
                BuyInfo[index].text = "$" + Price[index];
            }
        }

        for (int index = 0; index < Panels.Length ; index++)
        {
            if(PlayerIndex - 1 == index)
            {
                Panels[index].gameObject.SetActive(true);
            }
            else
            {
                Panels[index].gameObject.SetActive(false);
            }
        }

    }

    private void Update()
    {
        // R sets ownership back to the first car only, and Space adds 10000 saved Points; neither
        // refreshes the labels until Start runs again.
        if (Input.GetKeyDown(KeyCode.R)) {
            PlayerPrefs.SetInt("CarsBought", 1);
        }
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            int points = PlayerPrefs.GetInt("Points");
            points += 10000;
            PlayerPrefs.SetInt("Points", points);
        }
    }


    public void buyButton()
    {
        Debug.Log(carSelected);

        int price = Price[PlayerIndex - 1];
        Audio.PlayOneShot(Buy);        

        // The order check carsBought + 1 >= PlayerIndex lets through any owned car and the one
        // right after it; for example, with 2 bought, car 3 passes and car 4 does not.
        if (PlayerPrefs.GetInt("Points") >= price && carsBought + 1 >= PlayerIndex)
        {            
            Debug.Log("Bought This For " + price + " Dollars");
            int money = PlayerPrefs.GetInt("Points");
            money -= price;
            PlayerPrefs.SetInt("Points", money);
            pointsText.text = "" + PlayerPrefs.GetInt("Points");
            ConfirmationBox.SetActive(false);
            CarBought();
        }
        else
        {
            Debug.Log("Buy Prevoius Car first");
        }
    }
    
    void CarBought()
    {
        // Marks the car at index carsBought, the next one in order, whichever car is being viewed;
        // for example, with 2 bought it marks car 3, raises the count to 3 and selects car 3.
        isLocked[carsBought] = true;        
        BuyInfo[carsBought].text = "OWNED";
        carsBought++;
        PlayerPrefs.SetInt("CarsBought", carsBought);
        PlayerIndex = carsBought;
        PlayerPrefs.SetInt("CarSelected", PlayerIndex);
        for (int index = 0; index < BuyButtons.Length; index++)
        {
            BuyButtons[index].interactable = !isLocked[index];
            BuyButtons[index].gameObject.SetActive(!isLocked[index]);
            Owned[index].SetActive(isLocked[index]);
        }

    }

    public void MoveLeft()
    {
        Audio.PlayOneShot(Swipe);        
        if (PlayerIndex > 1)
        {
            PlayerIndex--;
            // Moving onto an owned car also selects it and saves the choice; a locked car can be
            // viewed but is not selected.
            if(isLocked[PlayerIndex-1])
            {
                carSelected = PlayerIndex;
                PlayerPrefs.SetInt("CarSelected", carSelected);
            }           
            
        }
        for (int index = 0; index < Panels.Length; index++)
        {
            if (PlayerIndex - 1 == index)
            {
                Panels[index].gameObject.SetActive(true);
            }
            else
            {
                Panels[index].gameObject.SetActive(false);
            }
        }
    }

    public void MoveRight()
    {
        Audio.PlayOneShot(Swipe);       
        // Five cars is the upper bound here, whatever the array lengths are.
        if (PlayerIndex < 5)
        {
            PlayerIndex++;
            if (isLocked[PlayerIndex - 1])
            {
                carSelected = PlayerIndex;
                PlayerPrefs.SetInt("CarSelected", carSelected);
            }

        }
        for (int index = 0; index < Panels.Length; index++)
        {
            if (PlayerIndex - 1 == index)
            {
                Panels[index].gameObject.SetActive(true);
            }
            else
            {
                Panels[index].gameObject.SetActive(false);
            }
        }
    }

    public void Back()
    {
        Audio.PlayOneShot(Click);
        SceneManager.LoadScene("StartMenu");
    }

    public void PlusCoins()
    {
        Audio.PlayOneShot(Click);
        // Records this scene's build index so the coin shop can return here.
        BuyCoinsManager.PrevScene = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene("BuyCoins");
    }

    public void Upgrade()
    {
        Audio.PlayOneShot(Click);
        UpgradeMenuManager.SceneIndex = SceneManager.GetActiveScene().buildIndex;
        SceneManager.LoadScene("UpgradeScreen");
    }

    public void OpenConfirmation()
    {
        Audio.PlayOneShot(Buy);
        // Price is indexed by the viewed panel, as in buyButton.
        if( PlayerPrefs.GetInt("Points") >= Price[PlayerIndex - 1])
        {
            // Same order rule as buyButton; the confirmation box opens only when both checks pass,
            // and otherwise a message shows for 1.2 seconds.
            if(carsBought + 1 >= PlayerIndex)
            {
                ConfirmationBox.SetActive(true);
            }
            else
            {
                Message.text = "You have to buy the previous car first";
                StartCoroutine(MessBox());
            }
        }
        else
        {
            Message.text = "You Do Not Enough Coins";
            StartCoroutine(MessBox());
        }
    }
    
    public void Cancel()
    {
        Audio.PlayOneShot(Click);
        ConfirmationBox.SetActive(false);
    }

    /// <summary>
    /// WaitForSeconds runs in scaled time, and Start sets timeScale to 1, so the box closes on
    /// schedule.
    /// </summary>
    IEnumerator MessBox()
    {
        MessageBox.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        MessageBox.SetActive(false);
    }

}
