/*
 * Runs a shop screen where saved points buy levels of three power-ups (shield, coins and booster),
 * each level kept in PlayerPrefs. Start loads the levels, prices each next level at 50 times
 * (level + 1), and fills the labels. A power-up shows MAXED OUT at its cap: 3 for shield, 5 for
 * the others. Each Buy method checks the cap and the balance, takes the price from "Points", saves
 * the new level, then recomputes the price and the labels. A short balance shows the message box
 * for 1.2 seconds through a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PUManager : MonoBehaviour
{
	/// <summary>
	/// The …PU/Pu fields hold the saved levels and the …Cash fields hold the price of the next
	/// level.
	/// </summary>
	public int ShieldPu, CoinsPU, BoosterPU, ShieldCash, CoinsCash, BoosterCash;
	public GameObject MessageBox;
	public Text ShieldTxt, CoinsTxt, BoosterTxt, Points, CashShield, CashCoins, CashBooster,	CashBuy, ShieldBuy, BoosterBuy;
	public AudioClip Buy, Click;
	public AudioSource Audio;

	void Start()
	{

		MessageBox.SetActive(false);

		ShieldPu = PlayerPrefs.GetInt("ShieldPU", 0);
		CoinsPU = PlayerPrefs.GetInt("CoinsPU", 0);
		BoosterPU = PlayerPrefs.GetInt("BoosterPU", 0);

		// For example, level 2 gives 50 * 3 = 150 points for the next level.
		ShieldCash = 50 * (ShieldPu + 1);
		CoinsCash = 50 * (CoinsPU + 1);
		BoosterCash = 50 * (BoosterPU + 1);

		ShieldTxt.text = PlayerPrefs.GetInt("ShieldPU", 0).ToString();
		CoinsTxt.text = PlayerPrefs.GetInt("CoinsPU", 0).ToString();
		BoosterTxt.text = PlayerPrefs.GetInt("BoosterPU", 0).ToString();
		Points.text = PlayerPrefs.GetInt("Points", 0).ToString();

		CashCoins.text = CoinsCash.ToString();
		CashShield.text = ShieldCash.ToString();
		CashBooster.text = BoosterCash.ToString();

		if (ShieldPu < 3)
		{
			ShieldBuy.text = "BUY";
		}
		else
		{
			ShieldBuy.text = "MAXED OUT";
			// At the cap the price label shows 000 instead of a price that can no longer be paid.
			CashShield.text = "000";
		}

		if (CoinsPU < 5)
		{
			CashBuy.text = "BUY";
		}
		else
		{
			CashBuy.text = "MAXED OUT";
			CashCoins.text = "000";
		}
		if (BoosterPU < 5)
		{
			BoosterBuy.text = "BUY";
		}
		else
		{
			BoosterBuy.text = "MAXED OUT";
			CashBooster.text = "000";
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene(0);
		}
		if (Input.GetKeyDown(KeyCode.P))
		{
			// GetInt without a default returns 0 when the key is missing, so the first press on a
			// fresh save leaves 1000 points.
			var points = PlayerPrefs.GetInt("Points");
			points = points + 1000;
			PlayerPrefs.SetInt("Points", points);
		}
	}


	public void BuyShield()
	{
		// The sound plays before any check, so it also sounds on refused or maxed attempts.
		Audio.PlayOneShot(Buy);
		if (ShieldPu < 3)
		{
			if (PlayerPrefs.GetInt("Points") >= ShieldCash)
			{
				var points = PlayerPrefs.GetInt("Points");
				points = points - ShieldCash;
				PlayerPrefs.SetInt("Points", points);
				ShieldPu++;
				PlayerPrefs.SetInt("ShieldPU", ShieldPu);
				ShieldTxt.text = PlayerPrefs.GetInt("ShieldPU", 0).ToString();
				Points.text = PlayerPrefs.GetInt("Points", 0).ToString();
				ShieldCash = 50 * (ShieldPu + 1);
				CashShield.text = ShieldCash.ToString();
				ShieldBuy.text = "BUY";
			}
			else
			{
				StartCoroutine(MessBox());
				Debug.Log("NOT ENOUGH MONEY");
			}
		}

		// This is checked after the purchase, so the buy that reaches level 3 switches the button
		// to MAXED OUT at once.
		if (ShieldPu == 3)
		{
			ShieldBuy.text = "MAXED OUT";
			CashShield.text = "000";
		}
		Debug.Log(ShieldPu);
	}

	//Coins
	public void BuyCoins()
	{
		Audio.PlayOneShot(Buy);
		if (CoinsPU < 5)
		{
			if (PlayerPrefs.GetInt("Points") >= CoinsCash)
			{
				var points = PlayerPrefs.GetInt("Points");
				points = points - CoinsCash;
				PlayerPrefs.SetInt("Points", points);
				CoinsPU++;
				PlayerPrefs.SetInt("CoinsPU", CoinsPU);
				CoinsTxt.text = PlayerPrefs.GetInt("CoinsPU", 0).ToString();
				Points.text = PlayerPrefs.GetInt("Points", 0).ToString();
				CoinsCash = 50 * (CoinsPU + 1);
				CashCoins.text = CoinsCash.ToString();
				CashBuy.text = "BUY";
			}
			else
			{
				StartCoroutine(MessBox());
				Debug.Log("NOT ENOUGH MONEY");
			}
		}
		if (CoinsPU == 5)
		{
			CashBuy.text = "MAXED OUT";
			CashCoins.text = "000";
		}
		Debug.Log(CoinsPU);
	}

	public void BuyBooster()
	{
		Audio.PlayOneShot(Buy);
		if (BoosterPU < 5)
		{
			if (PlayerPrefs.GetInt("Points") >= BoosterCash)
			{
				var points = PlayerPrefs.GetInt("Points");
				points = points - BoosterCash;
				PlayerPrefs.SetInt("Points", points);
				BoosterPU++;
				PlayerPrefs.SetInt("BoosterPU", BoosterPU);
				BoosterTxt.text = PlayerPrefs.GetInt("BoosterPU", 0).ToString();
				Points.text = PlayerPrefs.GetInt("Points", 0).ToString();
				BoosterCash = 50 * (BoosterPU + 1);
				CashBooster.text = BoosterCash.ToString();
				BoosterBuy.text = "BUY";
			}
			else
			{
				StartCoroutine(MessBox());
				Debug.Log("NOT ENOUGH MONEY");
			}
		}
		if (BoosterPU == 5)
		{
			BoosterBuy.text = "MAXED OUT";
			CashBooster.text = "000";
		}

		Debug.Log(BoosterPU);
	}


	public void back()
	{
		Audio.PlayOneShot(Click);
		SceneManager.LoadScene("StartMenu");
	}


	public void PlusCoins()
	{
		Audio.PlayOneShot(Click);
		// A static field keeps this scene's build index through the scene change, for the coins
		// screen to use.
		BuyCoinsManager.PrevScene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene("BuyCoins");
	}

	/// <summary>
	/// Overlapping calls each hide the box when their own 1.2 second timer ends, so an earlier
	/// timer can hide a box shown later.
	/// </summary>
	IEnumerator MessBox()
	{
		MessageBox.SetActive(true);
		yield return new WaitForSeconds(1.2f);
		MessageBox.SetActive(false);
	}
}
