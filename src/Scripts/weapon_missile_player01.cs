using UnityEngine;
using System;

[Serializable()]
public class weapon_missile_player01 : MonoBehaviour
{
	public playerMissileTypeList playerMissileType;
	public GameObject impactVfx;
	[HideInInspector()]
	public int missileLevel;
	int missileSpeed;
	int missileDetonationRange;
	int missileDamage;
	int missileBlastRange;
	[HideInInspector()]
	public GameObject currentTarget;
	float targetRange;
	public weapon_missile_player01 ()
	{
	}

	// Projectile Stats and Type
	void  Start()
	{
		// Start runs before the first FixedUpdate, so stats are set in time.
		MissileStats();
	}

	void  FixedUpdate()
	{
		// If ship cannot find target
		if (currentTarget == null)
		{
			// currentTarget must be set before the first physics step, or the missile detonates at
			// once.
			MissileDetonation();
		}
		// If target spotted.
		if (currentTarget != null)
		{
			transform.LookAt(currentTarget.transform);
			transform.Translate(Vector3.forward * missileSpeed * Time.deltaTime);
			targetRange = Vector3.Distance(currentTarget.transform.position, transform.position);
		}
		if (!(targetRange > missileDetonationRange))
		{
			MissileDetonation();
		}
	}

	public virtual void  MissileDetonation ()
	{
		// Instantiate Vfx
		GameObject.Instantiate(impactVfx, transform.position, transform.rotation);
		// Get all enemy ships in the scene.
		GameObject[] enemyShipDestination = null;
		enemyShipDestination = GameObject.FindGameObjectsWithTag("EnemyShip");
		float distance;
		for (int current = 0; current < enemyShipDestination.Length; current++)
		{
			// For each enemy ship thats within the blast radius
			distance = Vector3.Distance(enemyShipDestination[current].transform.position, transform.position);
			// The blast hits every ship in range, the target included. A ship 30 units past the
			// target is hurt by a Nuclear Missile (range 50) but not by a Standard one (range 20).
			if (!(distance > missileBlastRange))
			{
				// Subtract blast damage from enemy ship health.
				((enemy_control01)enemyShipDestination[current].GetComponent(typeof(enemy_control01))).enemyHealth = ((enemy_control01)enemyShipDestination[current].GetComponent(typeof(enemy_control01))).enemyHealth - missileDamage;
			}
		}
		DestroyMissile();
	}

	public virtual void  DestroyMissile ()
	{
		// When called, ship self destructs.
		Destroy(gameObject);
	}

	/// <summary>
	/// Types other than these two keep every stat at 0.
	/// </summary>
	public virtual void  MissileStats ()
	{
		// Standard Missile
		if (playerMissileType == playerMissileTypeList.StandardMissile)
		{
			missileSpeed = 100;
			missileDetonationRange = 8;
			missileDamage = 3;
			missileBlastRange = 20;
		}
		// Nuclear Missile
		if (playerMissileType == playerMissileTypeList.NuclearMissile)
		{
			missileSpeed = 75;
			missileDetonationRange = 8;
			missileDamage = 7;
			missileBlastRange = 50;
		}
	}
}
