/*
 * Shows the selected car model on a menu. Its speed and fuel values are read from PlayerPrefs keys
 * built from the model's name, falling back to that model's CarMovement settings, and are shown on
 * sliders and text. The Color buttons set the static ColorCode and swap the sprite on both the
 * preview image and the model.
 */
using UnityEngine;
using UnityEngine.UI;
public class ColorScript : MonoBehaviour
{
    public Sprite[] colors;
    public Image CarImage;
    public GameObject CarModel;
    public static int ColorCode;
    public int SavedColor;
    public MenuManager InstMenu;

    public float Speed;
    public float fuel;

    public float MaxSpeed;
    public float Maxfuel;

    public Text SpeedText;
    public Text fuelText;

    public Slider SpeedSlider;
    public Slider FuelSlider;

    public GameObject ColHolderRef;
    void Start()
    {
        ColHolderRef = GameObject.FindGameObjectWithTag("ColorHolder");
        CarImage.sprite = CarModel.GetComponent<SpriteRenderer>().sprite;
        // The speed key is the bare model name and the fuel key adds "fuel".
        Speed = PlayerPrefs.GetFloat(CarModel.name, CarModel.GetComponent<CarMovement>().MaxSpeed);
        fuel = PlayerPrefs.GetFloat(CarModel.name + "fuel", CarModel.GetComponent<CarMovement>().MaxFuel);


        // The slider ranges come from the Inspector fields, not from the car.
        SpeedSlider.maxValue = MaxSpeed;
        FuelSlider.maxValue = Maxfuel;
        
        SpeedSlider.value = Speed;
        FuelSlider.value = fuel;

        // The displayed speed is scaled by 3.2. For example, a stored speed of 10 shows as "32".
        SpeedText.text = (Speed*3.2f).ToString();
        fuelText.text = fuel.ToString() + " s";


    }

    public void Color1()
    {
        InstMenu.Audio.PlayOneShot(InstMenu.Click);
        ColorCode = 0;

        // This requires colors to hold at least three sprites, because Color3 reads index 2.
        CarImage.sprite = colors[0];
        CarModel.GetComponent<SpriteRenderer>().sprite = colors[0];
    }

    public void Color2()
    {
        InstMenu.Audio.PlayOneShot(InstMenu.Click);
        ColorCode = 1;
        CarImage.sprite = colors[1];
        CarModel.GetComponent<SpriteRenderer>().sprite = colors[1];
    }

    public void Color3()
    {
        InstMenu.Audio.PlayOneShot(InstMenu.Click);
        ColorCode = 2;
        CarImage.sprite = colors[2];
        CarModel.GetComponent<SpriteRenderer>().sprite = colors[2];
    }
}
