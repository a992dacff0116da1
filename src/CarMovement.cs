/*
 * Drives the player car with 2D physics, and tracks fuel, booster fuel, health and the shield and
 * score-multiplier power-ups. The power-up counts are loaded from PlayerPrefs in Start and written
 * back each time one is spent. Start also finds the sliders and GameManager by name or tag, so
 * those objects must exist in the scene. FixedUpdate advances the timers, pushes the car along its
 * local down axis, steers, cancels sideways slide, and sets smoke and engine pitch. Collisions,
 * triggers and the fuel coroutines end the run through GameManager.PlayerDead followed by
 * deactivating the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarMovement : MonoBehaviour
{
    public bool isBoosting;
    public bool isShielding;
    public bool isMultiplying;
    public float MultiplierTime;
    public int ShieldCount;
    public int MultiplierCount;
    public int BoosterCount;
    /// <summary>
    /// A multiplier runs for 15 seconds of physics time before FixedUpdate resets it.
    /// </summary>
    private float MaxMultiplierTime = 15;
    public float currentBoosterFuel;
    /// <summary>
    /// Full booster tank. Boosting drains it at half a unit per second, so one boost lasts about 20
    /// seconds.
    /// </summary>
    private float BoosterFuel = 10;
    public float currentFuel;
    /// <summary>
    /// Fuel drains one unit per second, so a full tank lasts 15 seconds.
    /// </summary>
    public float MaxFuel = 15;
    public float MaxSpeed;
    public float acc;
    public float steering;
    private Rigidbody2D rb;
    public float currentSpeed;

    public int health;
    public int currHealth;
    public int BoostSpeed;

    public Slider Controller;
    public Slider FuelIndicator;
    public Slider Booster;
    public GameManager gameManager;
    public ParticleSystem[] Smoke;
    public GameObject ShieldObj;
    public GameObject Explosion;
    public AudioSource CarSound;

    private const float lowPitch = 0.2f;
    private const float highPitch = 1f;
    private const float reductionFactor = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        CarSound = GetComponent<AudioSource>();
        // Stored power-up counts carry over between runs. Each use below decrements the count and
        // saves it back under the same key.
        ShieldCount = PlayerPrefs.GetInt("ShieldPU", 0);
        ShieldObj.SetActive(false);

        MultiplierCount = PlayerPrefs.GetInt("CoinsPU", 0);
        BoosterCount = PlayerPrefs.GetInt("BoosterPU", 0);
        
        Booster = GameObject.Find("Booster").GetComponent<Slider>();
        FuelIndicator = GameObject.Find("FuelInd").GetComponent<Slider>();
        Controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<Slider>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        rb = GetComponent<Rigidbody2D>();
        FuelIndicator.maxValue = MaxFuel;
        currentFuel = MaxFuel;
        currentBoosterFuel = BoosterFuel;
        isBoosting = false;
        // Health resets to the Inspector value at the start of each run.
        currHealth = health;
    }

    
    private void FixedUpdate()
    {
        FuelIndicator.value = currentFuel;
        Booster.value = currentBoosterFuel;

        // If MultiplierTime starts at 0, the reset below runs on the first step and sets it to 15.
        // Once it counts down to zero, GameManager is told the multiplier can be used again.
        if (isMultiplying) { MultiplierTime -= Time.deltaTime; }
        if (MultiplierTime <= 0) 
        { 
            gameManager.CoinsActivator(true);
            gameManager.CoinsMultButton.GetComponent<Image>().color = Color.white;
            isMultiplying = false; 
            MultiplierTime = MaxMultiplierTime; 
        }

        // The B key starts a boost only when the booster is full, and unlike Boost() it uses no
        // stored booster.
        if (currentBoosterFuel >= BoosterFuel && !isBoosting && Input.GetKeyDown(KeyCode.B)) { isBoosting = true; acc += BoostSpeed; MaxSpeed += BoostSpeed; gameManager.BoostActivator(false); }
        if (isBoosting)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step, so the drain is half a unit per
            // simulated second.
            currentBoosterFuel -= Time.deltaTime / 2;
           
        }
        // Removes exactly the BoostSpeed added when the boost began, so that speeds raised by
        // pickups during the boost are kept, and then refills the booster.
        if (isBoosting && currentBoosterFuel <= 0)
        {
            acc -= BoostSpeed;
            MaxSpeed -= BoostSpeed;
            gameManager.BoostActivator(true);
            currentBoosterFuel = BoosterFuel;
            isBoosting = false;
        }

        if (currentFuel > 0) { currentFuel -= Time.deltaTime; }
   
        // Fuel only goes below zero on the step it runs out. FuelOverWait gives 2 seconds for a
        // Fuel pickup to refill it before the car dies.
        if (currentFuel < 0) { StartCoroutine(FuelOverWait()); }

        float SteeringInput = Controller.value;

        // Thrust pushes along negative local up, so the car's nose is its local down direction.
        rb.AddForce(transform.up * -acc);

        // DirFacing is the velocity along local up. It is negative while driving forward and zero
        // or positive when stopped or reversing, which is why reversing turns the other way.
        float DirFacing = Vector2.Dot(rb.velocity, rb.GetRelativeVector(Vector2.up));
        if (acc > 0)
        {
            if (DirFacing >= 0)
            {
                // Turning scales with speed. For example, with input 1, steering 4 and half of
                // MaxSpeed, the car turns 2 degrees per step, and it cannot turn at rest.
                rb.rotation += SteeringInput * steering * (rb.velocity.magnitude / MaxSpeed);
            }
            else
            {
                rb.rotation -= SteeringInput * steering * (rb.velocity.magnitude / MaxSpeed);
            }
        }

        // Sideways speed is doubled and pushed back along the opposite axis. For example, a slide
        // of 1 unit/s to the left gets a force of 2 to the right, which gives the car grip.
        float SidewaysVelocity = Vector2.Dot(rb.velocity, rb.GetRelativeVector(Vector2.left)) * 2;
        Vector2 RightForce = Vector2.right * SidewaysVelocity;
        Debug.DrawLine(rb.position, rb.GetRelativePoint(RightForce), Color.green);
        rb.AddForce(rb.GetRelativeVector(RightForce));

        currentSpeed = rb.velocity.magnitude;
        // Smoke plays while forward speed along the nose is under 7, or when reversing, and only
        // when acc is above 2.
        if (DirFacing > -7 && acc > 2)
        {
            for (int i = 0; i < Smoke.Length; i++)
            {
                if (!Smoke[i].isPlaying) { Smoke[i].Play(); }
            }
        }
        else 
        {
            for (int i = 0; i < Smoke.Length; i++)
            {
                if (Smoke[i].isPlaying) { Smoke[i].Stop(); }
            }        
        }
        // Pitch is speed × 0.1, clamped between 0.2 and 1. For example, speed 5 gives 0.5, and
        // speed 10 or more gives 1.
        CarSound.pitch = Mathf.Clamp(rb.velocity.magnitude * reductionFactor, lowPitch, highPitch);

    }

    private void OnTriggerEnter2D(Collider2D Col)
    {
        if (Col.gameObject.tag == "PickUp")
        {
            gameManager.Audio.PlayOneShot(gameManager.pickup, .15f);

            // The multiplier doubles each pickup from 10 points to 20.
            if (isMultiplying) { gameManager.Score += 20; }
            else { gameManager.Score += 10; }
             
        }
        if (Col.gameObject.tag == "Fuel") 
        {
            gameManager.Audio.PlayOneShot(gameManager.pickup, .15f); 
            currentFuel = MaxFuel;
        }
        if (Col.gameObject.tag == "Speed") 
        {
            gameManager.Audio.PlayOneShot(gameManager.pickup, .15f);
            // Speed pickups last for the rest of the run: each one adds 2 to both thrust and the
            // speed cap.
            acc += 2;
            MaxSpeed += 2;
        }
    }
    private void OnCollisionEnter2D(Collision2D Col)
    {
        
        // Every collision shakes the camera, whatever it hits.
        EZCameraShake.CameraShaker.Instance.ShakeOnce(4.0f, 4f, 0.1f, 1.0f);


        if (Col.gameObject.tag == "Enemy" )
        {
            
            // An active shield absorbs one enemy hit without costing health. Otherwise health
            // drops, and the car dies only when hit at 0 health. For example, with health 2 the
            // third unshielded hit kills.
            if (isShielding)
            {
                gameManager.ShieldDeActivator(true); 
                isShielding = false;
                ShieldObj.SetActive(false);
            }
            else if (currHealth > 0)
            {
                currHealth--;
                gameManager.ArmourCountText.text = string.Empty + currHealth;
                Debug.Log("Health" + currHealth);
            }
            else
            { 
                gameManager.PlayerDead(); 
                gameObject.SetActive(false); 
            }
            
        }
        else
        {
            // Any collision that is not with an Enemy ends the run at once.
            gameManager.Audio.PlayOneShot(gameManager.Boom);
            GameObject explosion = Instantiate(Explosion, transform.position, Quaternion.identity);
            // The explosion is removed 0.4 seconds before the first clip on layer 0 ends, which
            // requires its Animator to have a clip playing as soon as it is created.
            Destroy(explosion, explosion.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length - 0.4f);
            gameManager.PlayerDead();
            gameObject.SetActive(false);
        }




    }
    /// <summary>
    /// Spends one stored booster. Unlike the B key, this works even when the booster tank is not
    /// full.
    /// </summary>
    public void Boost()
    {
        if (BoosterCount > 0 && !isBoosting)
        {
            BoosterCount--; 
            isBoosting = true;
            Debug.Log("Boosting Starts");
            PlayerPrefs.SetInt("BoosterPU", BoosterCount);
            acc += BoostSpeed;
            MaxSpeed += BoostSpeed;
        gameManager.BoostActivator(false);
        }
        
    }
    public void Shield()
    {
        // A shield can be used only while none is active, and it lasts until one enemy hit removes
        // it.
        if (!isShielding && ShieldCount > 0)
        {
            ShieldCount--;
            PlayerPrefs.SetInt("ShieldPU",ShieldCount);
        isShielding = true;
        gameManager.ShieldDeActivator(false);
        ShieldObj.SetActive(true);
        }
        
    }
    public void Multiply()
    {
        // The countdown for this effect runs in FixedUpdate from MultiplierTime.
        if (!isMultiplying && MultiplierCount > 0)
        {

            MultiplierCount--;
            PlayerPrefs.SetInt("CoinsPU", MultiplierCount);
        isMultiplying = true;
        gameManager.CoinsActivator(false);
        } 
        
    }
    private void OnTriggerExit2D(Collider2D Col) 
    {
        // Leaving a Ground trigger counts as driving off the track and destroys the car.
        if (Col.gameObject.tag == "Ground")
        {
            EZCameraShake.CameraShaker.Instance.ShakeOnce(4.0f, 4f, 0.1f, 1.0f);
            GameObject explosion = Instantiate(Explosion, transform.position, transform.rotation);
            Destroy(explosion, explosion.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
            gameManager.PlayerDead();
            gameObject.SetActive(false);
        }
    }

    IEnumerator FuelOverWait()
    {
        yield return new WaitForSeconds(2.0f);
        // Runs only if no Fuel pickup refilled the tank during the wait. It zeroes movement and
        // health, shows the fuel message for 1.2 seconds, and kills the car after a further 2
        // seconds.
        if (currentFuel <= 0) { StartCoroutine(MessBox()); currentFuel = 0; MaxSpeed = 0; acc = 0; currHealth = 0; StartCoroutine(KillPlayer()); }
    }
    IEnumerator MessBox()
    {
        gameManager.FuelMessage.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        gameManager.FuelMessage.SetActive(false);
    }

    IEnumerator KillPlayer()
    {
        yield return new WaitForSeconds(2.0f);
        gameManager.PlayerDead();
        gameObject.SetActive(false);
    }
}
