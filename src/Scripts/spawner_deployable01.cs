/*
 * Keeps spawning player deployables at random spots on the planet surface while the shared count
 * is five or less. A coroutine waits 1–2 s between attempts. Each attempt turns a probe pivot
 * randomly, picks a random unit, sizes a clearance sphere for it, and sweeps the sphere downward
 * to find existing deployables. Occupied spots retry after 0.25 s. For free spots, a linecast to
 * the origin finds the surface point, where a birth effect appears and the unit follows a quarter
 * second later.
 */
using UnityEngine;
using System.Collections;

public class spawner_deployable01 : MonoBehaviour
{
	bool spawnSwitch 			= true;
	float spawnRateMin 			= 1.0f;
	float spawnRateMax 			= 2.0f;
	
	public GameObject deployableCheckPivot;
	public GameObject deployableCheckPosition;

	GameObject deployableToSpawn;
	float deployableCheckRadius;
	
	public GameObject birthVfx;

	public GameObject[] deployableUnits;

	/// <summary>
	/// Shared with deployable_control01, which lowers it when a unit is destroyed.
	/// </summary>
	public static int playerDeployableCount;

	int deployableLayerMask = 1 << 10;//deployable
	int planetLayerMask = 1 << 8; //planet

	public void  Awake (){}
 
	public void  Start (){StartCoroutine(SpawnTimer());}
 
	public IEnumerator SpawnTimer (){
		while(spawnSwitch){
		 	yield return new WaitForSeconds(Random.Range(spawnRateMin, spawnRateMax));
			if(playerDeployableCount <= 5) SpawnDeployable();}
	}
	
	public void  SpawnDeployable (){
		deployableCheckPivot.transform.rotation = Random.rotation;
		deployableToSpawn = deployableUnits[Random.Range(0, deployableUnits.Length)];
		DeployableProxySetup();
		RaycastHit hit;
		hit = new RaycastHit ();
		//check if position is already occupied
	 	if (Physics.SphereCast (deployableCheckPosition.transform.position, deployableCheckRadius, -deployableCheckPosition.transform.up, out hit, Mathf.Infinity, deployableLayerMask)) StartCoroutine(SpawnFault());
		else StartCoroutine(CreateDeployable());
	}

	public IEnumerator SpawnFault (){
		yield return new WaitForSeconds(0.25f);
		SpawnDeployable();
	}
	
	public IEnumerator CreateDeployable (){
		Vector3 origin;
		origin = deployableCheckPosition.transform.position;
		RaycastHit hit;
		hit = new RaycastHit ();
		// If no planet surface is hit, nothing spawns and no retry follows.
		if (Physics.Linecast (origin, Vector3.zero, out hit, planetLayerMask)){
			//spawn visual fx
			GameObject deployableBirthVfx = (GameObject)Instantiate (birthVfx, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
			deployableBirthVfx.transform.LookAt(Vector3.zero, Vector3.right);
			yield return new WaitForSeconds(0.25f);
			//spawn deployable
			Instantiate (deployableToSpawn, hit.point, Quaternion.FromToRotation (Vector3.up, hit.normal));
			// The count rises only after the delay, once the unit actually exists.
			playerDeployableCount++;
		}
	}
	
	public void  DeployableProxySetup (){
		deployableTypeList reference  = ((deployable_control01)deployableToSpawn.GetComponent(typeof(deployable_control01))).deployableType;
		switch (reference) {
			case deployableTypeList.MassDriver:
			case deployableTypeList.PlasmaCannon:
			case deployableTypeList.MissileLauncher:
			{
				deployableCheckRadius = 3.5f;
				break;
			}
		}
		// Larger units need more clearance: 3.5 for the three gun types, 5 for the mine launcher
		// and 6 for the silo.
		if(reference==deployableTypeList.MineLauncher) deployableCheckRadius = 5;
		if(reference==deployableTypeList.NuclearMissileSilo) deployableCheckRadius = 6;
	}
}
