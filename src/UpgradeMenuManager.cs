/*
 * Runs the upgrade menu, which has one panel per car. The saved CarSelected index (1-based,
 * default 1) picks the panel shown first, and Left and Right page within 1 to Panels.Length. The
 * points label reloads from PlayerPrefs every physics step, so spending on the upgrade panels
 * shows up without a direct call. ShowMessage shows the message box for 1.25 seconds, and back
 * returns to the static SceneIndex set before this scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpgradeMenuManager : MonoBehaviour
{
	public GameObject[] Panels;
	public int Index;
	public Text pointsText;
	public GameObject MessageBox;
	public Text Message;

	public AudioClip Click, Swipe;
	public AudioSource Audio;

	public static int SceneIndex;

	void Start()
	{
		Index = PlayerPrefs.GetInt("CarSelected", 1);
		MessageBox.SetActive(false);



		for (int i = 0; i < Panels.Length; i++)
		{

			// The panel of the chosen car is shown first, and Left and Right page on from it.
			if (Index - 1 == i)
			{
				Panels[i].SetActive(true);
			}
			else
			{
				Panels[i].SetActive(false);
			}
		}


	}

	public void back()
	{
		Audio.PlayOneShot(Click);
		SceneManager.LoadScene(SceneIndex);
	}

	void FixedUpdate()
	{
		pointsText.text = PlayerPrefs.GetInt("Points", 0).ToString();
	}

	public void ShowMessage()
	{
		MessageBox.SetActive(true);
		StartCoroutine(Close());
	}

	IEnumerator Close()
	{
		yield return new WaitForSeconds(1.25f);
		MessageBox.SetActive(false);

	}

	public void Left()
	{
		// At either end the index stays where it is and no swipe sound plays, but the panels are
		// still reset to show Panels[Index - 1].
		if (Index > 1)
		{
			Audio.PlayOneShot(Swipe);
			Index--;
		}

		for (int i = 0; i < Panels.Length; i++)
		{

			if (Index - 1 == i)
			{
				Panels[i].SetActive(true);
			}
			else
			{
				Panels[i].SetActive(false);
			}
		}
	}
	public void Right()
	{

		if (Index < Panels.Length)
		{
			Audio.PlayOneShot(Swipe);

			Index++;
		}

		for (int i = 0; i < Panels.Length; i++)
		{

			if (Index - 1 == i)
			{
				Panels[i].SetActive(true);
			}
			else
			{
				Panels[i].SetActive(false);
			}
		}
	}

	public void BuyCoins()
	{
		Audio.PlayOneShot(Click);
		BuyCoinsManager.PrevScene = SceneManager.GetActiveScene().buildIndex;
		SceneManager.LoadScene("BuyCoins");
	}
}
