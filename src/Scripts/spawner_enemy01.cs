/*
 * Keeps spawning enemy ships at the world origin at random intervals, capped by a static counter
 * shared by every spawner. Start launches SpawnTimer, which every one to two seconds starts
 * SpawnEnemy while the count is at most 15. SpawnEnemy shows a birth effect, waits a quarter
 * second, creates a random ship prefab and links it back to this spawner.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable()]
public class spawner_enemy01 : MonoBehaviour
{
	bool spawnSwitch = true;
	float spawnRateMin = 1;
	float spawnRateMax = 2;
	public GameObject birthVfx;
	public GameObject[] enemyShips;
	[NonSerialized()]
	public static int enemyShipCount;

	void Awake ()
	{
	}

	void Start ()
	{
		StartCoroutine(SpawnTimer());
	}

	IEnumerator SpawnTimer ()
	{
		// Loop that keeps generating new units
		while (spawnSwitch)
		{
			yield return new WaitForSeconds(UnityEngine.Random.Range(spawnRateMin, spawnRateMax));
			// The check runs before SpawnEnemy increments, so a count of 15 still spawns and
			// reaches 16.
			if (enemyShipCount <= 15)
			{
					// Execute
				StartCoroutine(SpawnEnemy());
			}
		}
		yield break; 
	}

	IEnumerator SpawnEnemy ()
	{
		// Instantiate birth effect
		var enemyShipX = enemyShips[UnityEngine.Random.Range(0, enemyShips.Length)];
		var enemyRotation = UnityEngine.Random.rotation;
		var birthVfxInstance = (GameObject)GameObject.Instantiate(birthVfx, Vector3.zero,  enemyRotation);
		yield return new WaitForSeconds(0.25f);
		// Instantiate Enemy
		var enemyShipPivotChange = (GameObject)GameObject.Instantiate(enemyShipX, Vector3.zero,  enemyRotation);
		// The prefab root carries enemy_pivot01, whose enemyShip is the object that holds
		// enemy_control01.
		var enemyShipDynamic = ((enemy_pivot01)enemyShipPivotChange.GetComponent(typeof(enemy_pivot01))).enemyShip;
		((enemy_control01)enemyShipDynamic.GetComponent(typeof(enemy_control01))).enemySpawner = gameObject;
		// Parenting the birth effect to the ship makes the effect follow it.
		birthVfxInstance.transform.parent = enemyShipDynamic.transform;
		enemyShipCount++;
		yield break; 
	}
}
