/*
 * Moves an enemy car that steers toward the player with 2D physics, using the same thrust, grip
 * and smoke rules as the player car. Start adds it to the spawner's CarsInScene and takes its
 * target from GameManager.currentPlayer. Any collision plays an explosion and sound, subtracts it
 * from CarsInScene, and destroys the car.
 */
using UnityEngine;

public class EnemyCarMovement : MonoBehaviour
{
    public float MaxSpeed;
    public float acc;
    public float steering;
    public float rot;
    private Rigidbody2D rb;
    public float currentSpeed;
    public GameObject target;
    public GameObject ExplosionEffect;
    public GameManager gameManager;
    public TheSpawner SpawnManager;
    public ParticleSystem[] Smoke;
    // Start is called before the first frame update
    void Start()
    {
        SpawnManager = GameObject.Find("Spawns").GetComponent<TheSpawner>();
        SpawnManager.CarsInScene++;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        target = gameManager.currentPlayer;
        rb = GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
        // dif points from the target to this car. Its cross product with the nose direction (−up)
        // is zero when the nose lies on the line to the target, and its sign sets the turn
        // direction.
        Vector2 dif = (Vector2)transform.position - (Vector2)target.transform.position;
        dif.Normalize();
        float amount = Vector3.Cross(dif, -transform.up).z;
        // Angular velocity is set directly each step, so rot is the turn rate at full
        // misalignment.
        rb.angularVelocity = rot * amount;
        rb.AddForce(transform.up * -acc);

        float DirFacing = Vector2.Dot(rb.velocity, rb.GetRelativeVector(Vector2.up));
        
        // Forward motion gives a negative DirFacing, so smoke plays below a forward speed of 7 and
        // stops once the car is faster.
        if (DirFacing > -7)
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

        // This cancels sideways slide in the same way as the player car: a slide of 1 unit/s gets
        // a force of 2 the opposite way.
        float SidewaysVelocity = Vector2.Dot(rb.velocity, rb.GetRelativeVector(Vector2.left)) * 2;
        Vector2 RightForce = Vector2.right * SidewaysVelocity;
        Debug.DrawLine(rb.position, rb.GetRelativePoint(RightForce), Color.green);
        rb.AddForce(rb.GetRelativeVector(RightForce));
        currentSpeed = rb.velocity.magnitude;
        

    }

       

    private void OnCollisionEnter2D(Collision2D Col)
    {
        EZCameraShake.CameraShaker.Instance.ShakeOnce(4.0f, 3f, 0.1f, 1.0f);
        // The explosion is placed at the other collider rather than at this car.
        GameObject explosion = Instantiate(ExplosionEffect, Col.collider.transform.position, Quaternion.identity);
        gameManager.Audio.PlayOneShot(gameManager.Boom);
        Destroy(explosion, explosion.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length - 0.4f);

        // This branch only logs the bonus and does not change it.
        if (Col.gameObject.tag != "Player" && target.activeInHierarchy) 
        {
            Debug.Log(gameManager.bonus);
        }
        // The count is decremented on every collision, matching the increment in Start, because
        // the car is always destroyed after it.
        SpawnManager.CarsInScene--;
        Destroy(this.gameObject);
    }
}
