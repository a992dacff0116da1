using UnityEngine;

/// <summary>
/// Keeps up to 2 + Difficulty coin pickups and one fuel item in the play area.
/// </summary>
public class pickUpScript : MonoBehaviour {
    public Vector3 pos;
    float timeToSpawn;
    public float StartTimeToSpawn;
    public GameObject Pickup,FuelPU,PlayerPos;
    public int pickupsInScene;
    public int fuelsInScene;
    public GameManager gameManager;
    public float DestroyTime = 4f;
    float FuelSpawnTimer = 7f;

    private void Start()
    {
        PlayerPos = GameObject.FindGameObjectWithTag("Player");
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    void LateUpdate()
    {
       if(PlayerPos.activeInHierarchy)
       {
       
        // The fuel timer runs only while no fuel is present; first fuel arrives after 7 s, each
        // later one 10 s after the previous fuel is gone.
        if (FuelSpawnTimer <= 0 && fuelsInScene < 1)
        {
            SpawnFuel();
            FuelSpawnTimer = 10;
        }
        else if (fuelsInScene < 1)
        {
            FuelSpawnTimer -= Time.deltaTime;
        }
        
        //Subtracting the time and executing the Spawn
        timeToSpawn -= Time.deltaTime;
        // With the cap reached, timeToSpawn keeps dropping below zero, so a new pickup appears the
        // first frame a slot frees up.
        if (timeToSpawn <= 0 && pickupsInScene < (2 + gameManager.Difficulty))
        {
            SpawnPickUp();
            timeToSpawn = StartTimeToSpawn;
        }
        }
    }
    void SpawnPickUp()
    {
        //Get a random position in the play area
        float randomX = Random.Range(-22f, 22);
        float randomY = Random.Range(-22f, 22);

        //The position in a x,y format
        pos = new Vector3(randomX, randomY, 0);

        //Spawns the gameobject to this pos
        Instantiate(Pickup, pos, Quaternion.identity);
        // PickUp decrements this on collection, keeping the cap in sync.
        pickupsInScene++;
    }
    void SpawnFuel()
    {
        //Get a random position in the play area
        float randomX = Random.Range(-22f, 22);
        float randomY = Random.Range(-22f, 22);

        //The position in a x,y format
        pos = new Vector3(randomX, randomY, 0);

        //Spawns the gameobject to this pos
        Instantiate(FuelPU, pos, Quaternion.identity);
        fuelsInScene++;
    }
}
