/*
 * Moves an enemy shot toward its target and applies damage on arrival. Awake reads stats by type,
 * the player planet and its radius. Until the hit flag is set, each FixedUpdate checks whether the
 * shot is within 2 units of the target or inside the planet radius, calls ProjectileHit, then
 * steps toward the target at 200 units per second. ProjectileHit sets targetReached so later
 * frames skip this block. It spawns an impact effect, damages the target only when it is tagged
 * PlayerDeployable, and starts the one-second delayed destroy.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable()]
public class weapon_projectile_enemy01 : MonoBehaviour
{
	[HideInInspector()]
	public GameObject gameMenu;
	public enemyProjectileTypeList enemyProjectileType;
	public GameObject impactVfx;
	float projectileHitRange;
	int projectileDamage;
	[HideInInspector()]
	public GameObject currentTarget;
	GameObject playerPlanet;
	float targetRange;
	float playerPlanetRange;
	float playerPlanetRadius;
	bool targetReached;
	public weapon_projectile_enemy01 ()
	{
		targetReached = false;
	}

	// Projectile Stats and Type
	void  Awake()
	{
		ProjectileStats();
		playerPlanet = GameObject.FindGameObjectWithTag("PlayerPlanet");
		playerPlanetRadius = planet_stats01.planetRadius;
	}

	void  FixedUpdate()
	{
		// If ship cannot find target
		if (currentTarget == null)
		{
			// Runs every physics step while the target is missing, so DestroyProjectile can be
			// started more than once; each run waits one second and then destroys the object.
			StartCoroutine("DestroyProjectile");
		}
		// If target spotted.
		if (currentTarget != null && targetReached == false)
		{
			targetRange = Vector3.Distance(currentTarget.transform.position, transform.position);
			if (playerPlanet != null)
			{
				playerPlanetRange = Vector3.Distance(playerPlanet.transform.position, transform.position);
			}
			if (!(targetRange > projectileHitRange) || !(playerPlanetRange > playerPlanetRadius))
			{
				ProjectileHit();
			}
			// This still runs on the frame of the hit; at a 0.02 s step, 200 times deltaTime moves
			// the shot 4 units.
			transform.position = Vector3.MoveTowards(transform.position, currentTarget.transform.position, 200 * Time.deltaTime);
		}
	}

	public virtual void  ProjectileHit ()
	{
		// Change Target Reached to true
		targetReached = true;
		// Instantiate Impact Vfx
		if (currentTarget != null)
		{
			GameObject projectileImpactVfxInstance = (GameObject)GameObject.Instantiate(impactVfx, transform.position, transform.rotation);
			// Rotate vfx to look towards the center of the planet.
			projectileImpactVfxInstance.transform.LookAt(Vector3.zero, Vector3.right);
			// Is it a player deployable rather than mobile unit?
			if (currentTarget.tag == "PlayerDeployable")
			{
				// Update target Health with damage.
				((deployable_control01)currentTarget.GetComponent(typeof(deployable_control01))).deployableHealth = ((deployable_control01)currentTarget.GetComponent(typeof(deployable_control01))).deployableHealth - projectileDamage;
			}
		}
		// Destroy game object.
		StartCoroutine("DestroyProjectile");
	}

	public virtual IEnumerator DestroyProjectile ()
	{
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
		yield break; 
	}

	public virtual void  ProjectileStats ()
	{
		// The hit range is the same for every type; damage is set only for the types listed below.
		projectileHitRange = 2;
		if (enemyProjectileType == enemyProjectileTypeList.Corvette)
		{
			projectileDamage = 1;
		}
		if (enemyProjectileType == enemyProjectileTypeList.Frigate)
		{
			projectileDamage = 2;
		}
		if (enemyProjectileType == enemyProjectileTypeList.Destroyer)
		{
			projectileDamage = 1;
		}
		if (enemyProjectileType == enemyProjectileTypeList.Dreadnought)
		{
			projectileDamage = 8;
		}
	}
}
