/*
 * Spawns vehicles at random spawn points while the player is active, and only while CarsInScene is
 * below 2 + Difficulty. It also launches a rocket gang whenever its own timer runs out. Hit lowers
 * the car count.
 */
using UnityEngine;
public class TheSpawner : MonoBehaviour
{
	public int CarsInScene;
	public GameObject Player;
	public GameObject[] objToSpawn;
	public float timeBtwSpawns;
	public Transform[] SpawnPoints;
	public float StartTimeBtwSpawns = 3f;
	public GameManager gameManager;
	public float TimeToSpawnGang;
	public GameObject GangRocket;


	void Start()
	{
		Player = GameObject.FindGameObjectWithTag("Player");

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		timeBtwSpawns = StartTimeBtwSpawns;
	}

	void Update()
	{
		if (Player.activeInHierarchy)
		{
			if (timeBtwSpawns <= 0)
			{
				// With Difficulty 1, a car spawns while fewer than 3 are counted. Meanwhile the
				// timer stays at or below zero, so a car spawns as soon as a slot frees.
				if (CarsInScene < 2 + gameManager.Difficulty)
				{
					Spawn();
				}
			}
			else
			{
				timeBtwSpawns -= Time.deltaTime;
			}

			if (TimeToSpawnGang <= 0)
			{
				SpawnGang();
			}
			else
			{
				TimeToSpawnGang -= Time.deltaTime;
			}
		}
	}

	public void Hit()
	{
		CarsInScene--;
	}

	void Spawn()
	{
		int SpawningPoint = Random.Range(0, SpawnPoints.Length);
		int Veh;
		// At Difficulty 0 only the first prefab spawns; higher levels pick from all of them.
		if (gameManager.Difficulty > 0)
		{
			 Veh = Random.Range(0, objToSpawn.Length);
			
		}
		else
		{
			Veh = 0;
		}

		Instantiate(
			objToSpawn[Veh],
			SpawnPoints[SpawningPoint].position,
			transform.rotation);
		timeBtwSpawns = StartTimeBtwSpawns;
	}

	void SpawnGang()
	{
		// Difficulty d launches d + 1 rockets at the first d + 1 spawn points, so SpawnPoints
		// needs at least that many entries.
		for (int i = 0; i <= gameManager.Difficulty; i++)
		{
			Instantiate(
			GangRocket,
			SpawnPoints[i].position,
			transform.rotation);
		}
		// Adding 30 to a timer that may be negative keeps the gangs 30 seconds apart without
		// drift.
		TimeToSpawnGang = TimeToSpawnGang + 30;
	}
}
