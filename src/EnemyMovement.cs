/*
 * Moves an enemy that steers toward the player at a constant speed and gives up after 10 seconds.
 * After that it heads for a shared NewTarget object, which each new enemy moves to (40, -40). On
 * any collision it notifies the spawner through Hit, explodes unless it hit NewTarget, adds to
 * GameManager.bonus if it hit something other than the player, and destroys itself.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public GameManager gameManager;
    public float speed;
    public float rotSpeed;
    public TheSpawner SpawnManager;
    public GameObject ExplosionEffect;
    public GameObject target;
    private Rigidbody2D Rb;
    private float timeToDie;
    public ParticleSystem[] smoke;
    GameObject NewTarget;
    public float Direction;
    // Start is called before the first frame update
    void Start()
    {
        SpawnManager = GameObject.Find("Spawns").GetComponent<TheSpawner>();
        SpawnManager.CarsInScene++;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        target = gameManager.currentPlayer;
        Rb = GetComponent<Rigidbody2D>();
        timeToDie = 10;

        Vector2 Pos = new Vector2(40, -40);
        NewTarget = GameObject.Find("NewTarget");
        // Every spawn moves the single NewTarget object back to this point.
        NewTarget.transform.position = Pos;
    }

    private void Update() 
    {
         timeToDie -= Time.deltaTime;
        // From this point on the enemy homes in on NewTarget.
        if (timeToDie <= 0) { target = NewTarget;}

        // While the target is inactive, the last angular velocity is kept, so the enemy keeps
        // circling.
        if (target.activeInHierarchy)
        {
            Vector2 dif = (Vector2)transform.position - (Vector2)target.transform.position;
            dif.Normalize();
            float amount = Vector3.Cross(dif, transform.up).z;
            Rb.angularVelocity = rotSpeed * amount; 
        }
        
        // Velocity is overwritten every frame along local up, so forces and impacts do not change
        // its speed.
        Rb.velocity = transform.up * speed; 
    }
    private void OnCollisionEnter2D(Collision2D Col)
    {
        SpawnManager.Hit();
        if (Col.gameObject.tag != "NewTarget")
        {
            EZCameraShake.CameraShaker.Instance.ShakeOnce(4.0f, 3f, 0.1f, 1.0f);
            GameObject explosion = Instantiate(ExplosionEffect, Col.collider.transform.position, Quaternion.identity);
            gameManager.Audio.PlayOneShot(gameManager.Boom);
            Destroy(explosion, explosion.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        }
        
        // A bonus is awarded only while the player is still active and the enemy hit something
        // other than the player or NewTarget.
        if (Col.gameObject.tag != "Player" && target.activeInHierarchy && Col.gameObject.tag != "NewTarget") 
        {
            gameManager.bonus++;
        }
        Destroy(this.gameObject);
    }
}
