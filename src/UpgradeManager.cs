/*
 * Upgrades one car model's speed and fuel. They are stored in PlayerPrefs under the model's name
 * and under the name plus "fuel", and fall back to the CarMovement values when unsaved. A purchase
 * goes through only if the value is below its maximum and "Points" covers the price passed in;
 * speed then rises by 0.5 and fuel by 1. The sliders and labels count 0.5-wide steps between the
 * low and max values, and CalSpeed and CalFuel recompute them after every attempt. UpMenu supplies
 * the click sound and the not-enough-points message.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UpgradeManager : MonoBehaviour
{

	public UpgradeMenuManager UpMenu;

	public GameObject model;
	public Text SpeedCash, FuelCash, SpeedInfo, FuelInfo;
	public Slider SpeedSlider, FuelSlider;
	public float lowSpeed, lowFuel;
	public float Speed, Fuel, maxSpeed, maxFuel;
	float maxUpsSpeed, minUpsSpeed, maxUpsFuel, minUpsFuel;
	void Start()
	{


		Speed = PlayerPrefs.GetFloat(model.name, model.GetComponent<CarMovement>().MaxSpeed);
		Fuel = PlayerPrefs.GetFloat(model.name + "fuel", model.GetComponent<CarMovement>().MaxFuel);

		// For example, lowSpeed 10, maxSpeed 15 and Speed 12 give 10 steps in total with 6 left,
		// so the slider and label show 4/10.
		maxUpsSpeed = (maxSpeed - lowSpeed) / .5f;
		minUpsSpeed = (maxSpeed - Speed) / .5f;

		maxUpsFuel = (maxFuel - lowFuel) / .5f;
		minUpsFuel = (maxFuel - Fuel) / .5f;
		SpeedSlider.minValue = 0;
		FuelSlider.minValue = 0;
		SpeedSlider.maxValue = maxUpsSpeed;
		FuelSlider.maxValue = maxUpsFuel;
		SpeedSlider.value = (maxUpsSpeed - minUpsSpeed);
		FuelSlider.value = (maxUpsFuel - minUpsFuel);
		SpeedInfo.text = (maxUpsSpeed - minUpsSpeed) + "/" + maxUpsSpeed.ToString();
		FuelInfo.text = (maxUpsFuel - minUpsFuel) + "/" + maxUpsFuel.ToString();



	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
			// Pressing P clears this model's saved stats, so they fall back to the CarMovement
			// values the next time Start runs.
			PlayerPrefs.DeleteKey(model.name);
			PlayerPrefs.DeleteKey(model.name + "fuel");
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene(UpgradeMenuManager.SceneIndex);
		}
	}

	public void UpgradeSpeed(int Cash)
	{
		UpMenu.Audio.PlayOneShot(UpMenu.Click);

		if (Speed < maxSpeed)
		{
			if (PlayerPrefs.GetInt("Points") >= Cash)
			{
				var points = PlayerPrefs.GetInt("Points");
				points = points - Cash;
				PlayerPrefs.SetInt("Points", points);

				Speed += .5f;
				// The saved value is raised apart from Speed and read with the same CarMovement
				// default, so a model with no saved value starts from that default.
				var change = PlayerPrefs.GetFloat(model.name, model.GetComponent<CarMovement>().MaxSpeed);
				change += .5f;
				PlayerPrefs.SetFloat(model.name, change);
				Debug.Log(PlayerPrefs.GetFloat(model.name, model.GetComponent<CarMovement>().MaxSpeed));
			}
			else
			{
				UpMenu.ShowMessage();
				Debug.Log("Budget Me reh");
			}

		}
		else
		{
			Debug.Log("Speed MaxedOut");
		}

		// This runs whether or not the purchase happened, so the display always matches Speed.
		CalSpeed();

	}

	public void UpgradeFuel(int Cash)
	{
		UpMenu.Audio.PlayOneShot(UpMenu.Click);
		if (Fuel < maxFuel)
		{


			if (PlayerPrefs.GetInt("Points") >= Cash)
			{
				var points = PlayerPrefs.GetInt("Points");
				points = points - Cash;
				PlayerPrefs.SetInt("Points", points);
				// Fuel rises by 1 while CalFuel counts 0.5-wide steps, so one purchase moves the
				// fuel slider by 2 steps.
				Fuel++;
				var change = PlayerPrefs.GetFloat(model.name + "fuel", model.GetComponent<CarMovement>().MaxFuel);
				change++;
				PlayerPrefs.SetFloat(model.name + "fuel", change);
				Debug.Log(PlayerPrefs.GetFloat(model.name + "fuel", model.GetComponent<CarMovement>().MaxFuel));
			}
			else
			{
				UpMenu.ShowMessage();
				Debug.Log("Budget Me reh");
			}

		}
		else
		{
			Debug.Log("Fuel MaxedOut");
		}

		CalFuel();
	}

	void CalSpeed()
	{
		maxUpsSpeed = (maxSpeed - lowSpeed) / .5f;
		minUpsSpeed = (maxSpeed - Speed) / .5f;
		SpeedSlider.value = (maxUpsSpeed - minUpsSpeed);
		SpeedInfo.text = (maxUpsSpeed - minUpsSpeed) + "/" + maxUpsSpeed.ToString();
	}

	void CalFuel()
	{
		maxUpsFuel = (maxFuel - lowFuel) / .5f;
		minUpsFuel = (maxFuel - Fuel) / .5f;
		FuelSlider.value = (maxUpsFuel - minUpsFuel);
		FuelInfo.text = (maxUpsFuel - minUpsFuel) + "/" + maxUpsFuel.ToString();
	}



}
