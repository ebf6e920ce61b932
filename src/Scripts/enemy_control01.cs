/*
 * Drives one enemy ship that orbits and shoots at player targets. Awake loads stats for its type
 * and an orbit band beyond the shared planet radius. Start then picks a random angle and a
 * distance within that band. Each physics step eases the ship toward its orbit distance, turns the
 * orbit pivot, and searches for the nearest visible planet or deployable when it has no target. It
 * drops targets that are blocked or out of range and fires on a timer. Zero health removes the
 * ship through its pivot and lowers the spawner's shared count.
 */
using UnityEngine;

public class enemy_control01 : MonoBehaviour
{
	public enemyShipTypeList enemyShipType;
	public GameObject enemyShipPivot;
	/// <summary>
	/// Cached in Awake so Start and FixedUpdate avoid repeated component lookups.
	/// </summary>
	Transform enemyShipPivotTransform;
	
	public GameObject enemyProjectileType;
	public GameObject enemyMissileType;

	public GameObject[] firePointProjectile;
	public GameObject[] firePointMissile;

	public GameObject muzzleFlashVfx;
	public GameObject destructionVfx;

	[HideInInspector] public GameObject enemySpawner;
	
	int orbitDistance;
	int orbitDistanceMin;
	int orbitDistanceMax;

	[HideInInspector] public int enemyHealth;
	int enemySpeed;
	int weaponDamage;
	[HideInInspector] public float weaponFireRate;
	int weaponRange;
	int enemyPointsValue;

	/// <summary>
	/// Scales the orbit band, so larger ships orbit farther out.
	/// </summary>
	float orbitMulti;
	
	[HideInInspector] public float weaponNextFire;

 	float targetGetRate = 0.5f;
	float targetGetNext;
	GameObject currentTarget;
	/// <summary>
	/// Starts as the bit for layer 12. Awake inverts it, so linecasts test every layer except 12.
	/// </summary>
	int layerMask = 1 << 12;

	public void  Awake (){
		EnemyStats();
		// Reads the static planet radius, so planet_stats01.Awake must have run first. Example: a
		// Corvette around a radius-15 planet gets a band of 35 to 65.
		orbitDistanceMin = (int)(20 * orbitMulti + planet_stats01.planetRadius);
		orbitDistanceMax = (int)(50 * orbitMulti + planet_stats01.planetRadius);
		layerMask=~layerMask;

		enemyShipPivotTransform = enemyShipPivot.transform;
	}

	public void  Start (){
		Vector3 angle = enemyShipPivotTransform.localEulerAngles;
		// A random starting angle about the pivot's z axis spreads ships around the orbit.
		angle.z = Random.Range(0, 360);
		enemyShipPivotTransform.localEulerAngles = angle;
		// The integer overload excludes the maximum, so the example above yields 35 to 64.
		orbitDistance = Random.Range(orbitDistanceMin, orbitDistanceMax);
	}
 
	public void  FixedUpdate (){
		//orbit distance
		Vector3 tempPosition = transform.localPosition;
		// Moves a fraction enemySpeed × 0.05 × dt toward the orbit distance each step. The pivot
		// then turns by -enemySpeed × 0.05 degrees per step, which is −0.5° for a Corvette.
		tempPosition.z = Mathf.Lerp (tempPosition.z, orbitDistance, enemySpeed * 0.05f * Time.deltaTime);
		transform.localPosition = tempPosition;
		//orbit speed
		enemyShipPivotTransform.Rotate (-enemySpeed * 0.05f,0,0);
		//combat engagement
		if (currentTarget == null && Time.time >=targetGetNext) FindClosestTarget();
		if (currentTarget != null){
			//check distance
			float targetDistance = Vector3.Distance (transform.position, currentTarget.transform.position);
			// If the linecast hits nothing, the target is kept.
			RaycastHit hit;
			hit = new RaycastHit ();
			//ray to target
			if (Physics.Linecast (transform.position, currentTarget.transform.position, out hit, layerMask))
				//check if target is closer than planet
				if(hit.collider.gameObject != currentTarget || targetDistance > weaponRange) currentTarget = null;
			//fire at target
			if (Time.time >= weaponNextFire) EnemyFire();
		}
		// Death is checked after firing, so a ship at zero health can still shoot in this step.
		if (enemyHealth <= 0) EnemyShipDeath();
	}

	public void  FindClosestTarget (){
		// Gathers planets and deployables into one list, then keeps the nearest one that is
		// strictly in range and has clear line of sight.
		UnityScript.Lang.Array deployableArray;
		UnityScript.Lang.Array planetArray;
		UnityScript.Lang.Array targetArray;
		//get targets
		planetArray = new UnityScript.Lang.Array(GameObject.FindGameObjectsWithTag ("PlayerPlanet"));
		deployableArray = new UnityScript.Lang.Array(GameObject.FindGameObjectsWithTag ("PlayerDeployable"));
		targetArray = planetArray.Concat (deployableArray);
		//find closest target
		GameObject target = null;
		float distance = Mathf.Infinity;
		foreach (GameObject item in targetArray) {
			//range
			if(Vector3.Distance (transform.position, item.transform.position) >= weaponRange) continue;
			//check LOS
			RaycastHit hit;
			hit = new RaycastHit ();
			// The first collider on the line to the item must be the item itself; anything else in
			// between blocks it.
			if(!Physics.Linecast (transform.position, item.transform.position, out hit, layerMask)) continue;
			if(hit.collider.gameObject != item) continue;
			//distance
			float targetDistance = Vector3.Distance (item.transform.position, transform.position);
			if (targetDistance >= distance) continue;
			target = item;
			distance = targetDistance;
			currentTarget = target;
		}
		// Searches are throttled to one every 0.5 s whether or not a target was found.
		targetGetNext = Time.time + targetGetRate;
	}

	public void  EnemyFire (){
		if(enemyShipType == enemyShipTypeList.Corvette
		|| enemyShipType == enemyShipTypeList.Frigate
		|| enemyShipType == enemyShipTypeList.Destroyer
		|| enemyShipType == enemyShipTypeList.Dreadnought){
		 	// The exclusive integer maximum lets any fire point be chosen.
		 	GameObject firePoint = firePointProjectile[Random.Range(0, firePointProjectile.Length)];
			GameObject muzzleFlashVfxInstance = (GameObject)Instantiate (muzzleFlashVfx, firePoint.transform.position, firePoint.transform.rotation);
			muzzleFlashVfxInstance.transform.parent = firePoint.transform;
			GameObject obj = (GameObject)Instantiate (enemyProjectileType, firePoint.transform.position, firePoint.transform.rotation);
			weapon_projectile_enemy01 component = (weapon_projectile_enemy01)obj.GetComponent(typeof(weapon_projectile_enemy01));
			component.currentTarget = currentTarget;
		}
		// Missile cruisers fire from a missile point and spawn no muzzle flash.
		if(enemyShipType == enemyShipTypeList.MissileCruiser){
		 	GameObject firePoint = firePointMissile[Random.Range(0, firePointMissile.Length)];
			GameObject obj = (GameObject)Instantiate (enemyMissileType, firePoint.transform.position, firePoint.transform.rotation);
			weapon_missile_enemy01 component = (weapon_missile_enemy01)obj.GetComponent(typeof(weapon_missile_enemy01));
			component.currentTarget = currentTarget;
		}
		// Sets when the next shot is allowed, using this type's fire rate.
		weaponNextFire = Time.time + weaponFireRate;
	}

	public void  EnemyShipDeath (){
		Instantiate (destructionVfx, transform.position, transform.rotation);
		spawner_enemy01.enemyShipCount--;
		// The pivot object is destroyed rather than the ship directly.
		enemy_pivot01 component = (enemy_pivot01)enemyShipPivot.GetComponent(typeof(enemy_pivot01));
		component.EnemyDeath();
	}
	
	public void  EnemyStats (){
		if (enemyShipType == enemyShipTypeList.Corvette){
			enemyHealth			= 3;
			enemySpeed			= 10;
			weaponDamage		= 1;
			weaponFireRate		= 1.5f;
			weaponRange			= 150; 
			enemyPointsValue	= 10; 
			orbitMulti			= 1;
		}
		if(enemyShipType == enemyShipTypeList.Frigate){
			enemyHealth			= 6; 
			enemySpeed			= 8;
			weaponDamage		= 2;
			weaponFireRate		= 2; 
			weaponRange			= 150; 
			enemyPointsValue	= 20; 
			orbitMulti			= 1; 
		}
		if(enemyShipType == enemyShipTypeList.Destroyer){
			enemyHealth			= 8;
			enemySpeed			= 5;
			weaponDamage		= 1;
			weaponFireRate		= 0.75f;
			weaponRange			= 125; 
			enemyPointsValue	= 30; 
			orbitMulti			= 1; 
		}
		if(enemyShipType == enemyShipTypeList.MissileCruiser){
			enemyHealth			= 8;
			enemySpeed			= 6;
			weaponDamage		= 0;
			weaponFireRate		= 1;
			weaponRange			= 200; 
			enemyPointsValue	= 50; 
			orbitMulti			= 1.25f; 
		}
		// With a multiplier of 2.5, a Dreadnought orbits 50 to 125 units beyond the planet radius.
		if(enemyShipType == enemyShipTypeList.Dreadnought){
			enemyHealth 		= 18;
			enemySpeed 			= 3;
			weaponDamage 		= 25;
			weaponFireRate 		= 7.5f;
			weaponRange 		= 200;
			enemyPointsValue	= 70; 
			orbitMulti			= 2.5f; 
		}
	}
}
