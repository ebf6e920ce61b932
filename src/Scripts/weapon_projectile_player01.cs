/*
 * Moves a player shot toward an enemy target and deals damage on arrival. Start sets stats. Until
 * the hit flag is set, each FixedUpdate checks whether the shot is within 10 units of the target,
 * calls ProjectileHit, and moves at 500 units per second. ProjectileHit marks the hit, spawns an
 * impact effect, subtracts damage from the target's enemy_control01 health and starts a one-second
 * delayed destroy.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable()]
public class weapon_projectile_player01 : MonoBehaviour
{
	public GameObject impactVfx;
	public playerProjectileTypeList playerProjectileType;
	[HideInInspector()]
	public int projectileLevel;
	float projectileHitRange;
	int projectileDamage;
	[HideInInspector()]
	public GameObject currentTarget;
	float targetRange;
	bool targetReached;
	public weapon_projectile_player01 ()
	{
		targetReached = false;
	}

	// Projectile Stats and Type
	void  Start()
	{
		ProjectileStats();
	}

	void  FixedUpdate()
	{
		// If ship cannot find target
		if (currentTarget == null)
		{
			StartCoroutine("DestroyProjectile");
		}
		// If target spotted.
		if (currentTarget != null && targetReached == false)
		{
			targetRange = Vector3.Distance(currentTarget.transform.position, transform.position);
			if (!(targetRange > projectileHitRange) && !targetReached)
			{
				ProjectileHit();
			}
			// At 500 units per second and a 0.02 s step, the shot covers 10 units per step, equal
			// to the hit range.
			transform.position = Vector3.MoveTowards(transform.position, currentTarget.transform.position, 500 * Time.deltaTime);
		}
	}

	public virtual void  ProjectileHit ()
	{
		// Change Target Reached to true
		targetReached = true;
		// Instantiate Impact Vfx
		if (currentTarget != null)
		{
			GameObject.Instantiate(impactVfx, transform.position, transform.rotation);
			// Update target Health with damage.
			((enemy_control01)currentTarget.GetComponent(typeof(enemy_control01))).enemyHealth = ((enemy_control01)currentTarget.GetComponent(typeof(enemy_control01))).enemyHealth - projectileDamage;
		}
		// Destroy game object.
		StartCoroutine("DestroyProjectile");
	}

	public virtual IEnumerator DestroyProjectile ()
	{
		yield return new WaitForSeconds(1);
		// Destroy game object after 1 second.
		Destroy(gameObject);
		yield break; 
	}

	public virtual void  ProjectileStats ()
	{
		// Both the Mass Driver and the Plasma Cannon end with 1 damage and this 10-unit hit range.
		projectileHitRange = 10;
		// Mass Driver
		if (playerProjectileType == playerProjectileTypeList.MassDriver)
		{
			projectileDamage = 1;
		}
		// Plasma Cannon
		if (playerProjectileType == playerProjectileTypeList.PlasmaCannon)
		{
			projectileDamage = 1;
		}
	}
}
