/*
 * Fires a rocket at the current player, removes it after seven seconds, and reacts to any
 * collision. Start aims the rocket once at spawn and sets its velocity there, and nothing steers
 * it afterwards. A collision shakes the camera, spawns a timed explosion, plays a sound, may add a
 * bonus, and destroys the rocket.
 */
using UnityEngine;
using EZCameraShake;

public class GangRocket : MonoBehaviour
{
    public GameManager gameManager;
    public float speed;
    public float rotSpeed;
    public TheSpawner SpawnManager;
    public GameObject ExplosionEffect;
    public GameObject target;
    Rigidbody2D Rb;

    private float timeToDie;
    public float Direction;
    
    public ParticleSystem[] smoke;
    GameObject NewTarget;
    // Use this for initialization
    private void Start()
    {
        // Needs an object named GameManager in the scene. Its player is the target even once inactive,
        // which a lookup by tag would not find.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        
        target = gameManager.currentPlayer;
        Rb = GetComponent<Rigidbody2D>();
        timeToDie = 7f;
        // If the player is inactive, the spawn rotation is kept and the rocket flies along its
        // current up axis.
        if (target.activeInHierarchy)
        {
            Vector3 direction = target.transform.position - transform.position;
            direction.Normalize();
            float rotateAmount = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            // Atan2 measures from the x axis, but the rocket moves along its up axis, hence the
            // minus 90. A target straight to the right gives 0, so -90 turns up toward the right.
            transform.rotation = Quaternion.Euler(0, 0, rotateAmount - 90);
        }
       
        // Velocity is set once here and never updated.
        Rb.velocity = transform.up * speed;

    }
   
    // Update is called once per frame
    void Update()
    {
        timeToDie -= Time.deltaTime;

        if (timeToDie <= 0f)
        {
            Destroy(this.gameObject);
        }

    }
   
    void OnCollisionEnter2D(Collision2D Col)
    {
        CameraShaker.Instance.ShakeOnce(4, 3f, .1f, 1f);
        var clone = Instantiate(ExplosionEffect, Col.collider.transform.position, Quaternion.identity);
        gameManager.Audio.PlayOneShot(gameManager.Boom);
        // The explosion lives for the length of its Animator's current state on layer 0.
        Destroy(clone, clone.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        // A bonus counts only when the rocket hits something other than the player while the
        // player is still active.
        if (Col.gameObject.tag != "Player" && target.activeInHierarchy)
        {
            gameManager.bonus++;
        }
        Destroy(this.gameObject);
    }
   
   
}
