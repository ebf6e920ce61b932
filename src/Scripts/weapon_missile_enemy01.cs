/*
 * Drives an enemy missile toward its assigned target and explodes it with area damage to player
 * deployables. Awake sets stats by type and finds the player planet. Each FixedUpdate homes on
 * currentTarget and detonates within detonation range of it, inside the planet radius, or at once
 * when the target is gone. MissileDetonation spawns the impact effect, subtracts damage from every
 * PlayerDeployable within blast range, then destroys the missile.
 */
using UnityEngine;
using System;

[Serializable()]
public class weapon_missile_enemy01 : MonoBehaviour
{
	public enemyMissileTypeList enemyMissileType;
	public GameObject impactVfx;
	int missileSpeed;
	int missileDetonationRange;
	int missileDamage;
	int missileBlastRange;
	[HideInInspector()]
	public GameObject currentTarget;
	GameObject playerPlanet;
	float targetRange;
	float playerPlanetRange;
	public weapon_missile_enemy01 ()
	{
	}

	void  Awake()
	{
		MissileStats();
		// When no PlayerPlanet-tagged object exists, the planet distance below is never updated
		// and keeps its previous value.
		playerPlanet = GameObject.FindGameObjectWithTag("PlayerPlanet");
	}

	void  FixedUpdate()
	{
		// If ship cannot find target
		if (currentTarget == null)
		{
			// A missile whose target is gone explodes where it is.
			MissileDetonation();
		}
		// If target spotted.
		if (currentTarget != null)
		{
			transform.LookAt(currentTarget.transform);
			transform.Translate(Vector3.forward * missileSpeed * Time.deltaTime);
			targetRange = Vector3.Distance(currentTarget.transform.position, transform.position);
			if (playerPlanet != null)
			{
				playerPlanetRange = Vector3.Distance(playerPlanet.transform.position, transform.position);
			}
			// With a detonation range of 2, a target 1.5 units away triggers detonation.
			if (!(targetRange > missileDetonationRange) || !(playerPlanetRange > planet_stats01.planetRadius))
			{
				MissileDetonation();
			}
		}
	}

	public virtual void  MissileDetonation ()
	{
		// Instantiate Vfx
		GameObject.Instantiate(impactVfx, transform.position, transform.rotation);
		// Get all deployed assets in the scene.
		GameObject[] enemyBlastDestination = null;
		enemyBlastDestination = GameObject.FindGameObjectsWithTag("PlayerDeployable");
		float distance;
		for (int current = 0; current < enemyBlastDestination.Length; current++)
		{
			// For each deployable thats within the blast radius
			distance = Vector3.Distance(enemyBlastDestination[current].transform.position, transform.position);
			// A deployable exactly 10 units away still counts as inside the blast.
			if (!(distance > missileBlastRange))
			{
				// Subtract blast damage from deployable health.
				((deployable_control01)enemyBlastDestination[current].GetComponent(typeof(deployable_control01))).deployableHealth = ((deployable_control01)enemyBlastDestination[current].GetComponent(typeof(deployable_control01))).deployableHealth - missileDamage;
			}
		}
		DestroyMissile();
	}

	public virtual void  DestroyMissile ()
	{
		// When called, ship self destructs.
		Destroy(gameObject);
	}

	public virtual void  MissileStats ()
	{
		// Standard Missile
		if (enemyMissileType == enemyMissileTypeList.StandardEnemyMissile)
		{
			missileSpeed = 75;
			missileDetonationRange = 2;
			missileDamage = 1;
			missileBlastRange = 10;
		}
	}
}
