using UnityEngine;
using System;

[Serializable()]
public class weapon_mine_player01 : MonoBehaviour
{
	public playerMineTypeList playerMineType;
	public GameObject spaceMinePivot;
	public GameObject mineDetonationVfx;
	Transform spaceMinePivotTransform;
	[HideInInspector()]
	public GameObject mineLauncher;
	int mineRadius;
	float mineOrbitSpeed;
	float mineAttackSpeed;
	int mineDetonationRange;
	int mineDamage;
	int mineBlastRange;
	int orbitDistance;
	int orbitDistanceMin;
	int orbitDistanceMax;
	[HideInInspector()]
	public GameObject currentTarget;
	float targetRange;
	public weapon_mine_player01 ()
	{
	}

	void  Awake()
	{
		// Set orbit distance is relation to the size of the planet.
		orbitDistanceMin = (int)(60 + planet_stats01.planetRadius);
		orbitDistanceMax = (int)(100 + planet_stats01.planetRadius);
	}

	void  Start()
	{
		// Stats come first because the collider radius and the motion below use them.
		MineStats();
		// The int overload of Random.Range excludes its maximum.
		orbitDistance = UnityEngine.Random.Range(orbitDistanceMin, orbitDistanceMax);
		// Get the range of the sphere collider set by the mine type.
		SphereCollider mineSphereCollider = ((SphereCollider)GetComponent(typeof(SphereCollider)));
		// The trigger sphere is the detection range, so a ship within 20 units becomes a target.
		mineSphereCollider.radius = mineRadius;
		// Get transform reference of spaceMinePivot
		spaceMinePivotTransform = spaceMinePivot.transform;
		// Loop the mine animation
		animation.wrapMode = WrapMode.Loop;
	}

	void  FixedUpdate()
	{
		// If mine hasn't collided with target.
		if (currentTarget == null)
		{
			Vector3 minePosition = transform.localPosition;
			// Eases the height toward the orbit by a fraction of 0.5 × deltaTime each step, so it
			// never overshoots.
			minePosition.y = Mathf.Lerp(minePosition.y, orbitDistance, mineOrbitSpeed * Time.deltaTime);
			transform.localPosition = minePosition;
			// Spins the pivot 0.5 degrees per physics step, not scaled by time.
			spaceMinePivotTransform.Rotate(mineOrbitSpeed, 0, 0);
		}
		// If target spotted.
		if (currentTarget != null)
		{
			transform.LookAt(currentTarget.transform);
			transform.Translate(Vector3.forward * mineAttackSpeed * Time.deltaTime);
			targetRange = Vector3.Distance(currentTarget.transform.position, transform.position);
			// Activate detonation within range.
			if (!(targetRange > mineDetonationRange))
			{
				MineDetonation();
			}
		}
	}

	void  OnTriggerEnter( Collider enemyTrigger  )
	{
		// Each ship that enters replaces the current target.
		if (enemyTrigger.gameObject.tag == "EnemyShip")
		{
			currentTarget = enemyTrigger.gameObject;
		}
	}

	public virtual void  MineDetonation ()
	{
		// Instantiate Vfx
		GameObject.Instantiate(mineDetonationVfx, transform.position, transform.rotation);
		// Get all enemy ships in the scene.
		GameObject[] enemyShipDestination = null;
		enemyShipDestination = GameObject.FindGameObjectsWithTag("EnemyShip");
		float distance;
		for (int current = 0; current < enemyShipDestination.Length; current++)
		{
			// For each enemy ship thats within the blast radius
			distance = Vector3.Distance(enemyShipDestination[current].transform.position, transform.position);
			// The blast hits every ship within 10 units, the target included, for 5 damage each.
			if (!(distance > mineBlastRange))
			{
				// Subtract blast damage from enemy ship health.
				((enemy_control01)enemyShipDestination[current].GetComponent(typeof(enemy_control01))).enemyHealth = ((enemy_control01)enemyShipDestination[current].GetComponent(typeof(enemy_control01))).enemyHealth - mineDamage;
			}
		}
		DetonateMine();
	}

	public virtual void  DetonateMine ()
	{
		// Reduces the number of deployed mines for launching.
		if (mineLauncher != null)
		{
			((deployable_control01)mineLauncher.GetComponent(typeof(deployable_control01))).deployedMineCount = ((deployable_control01)mineLauncher.GetComponent(typeof(deployable_control01))).deployedMineCount - 1;
		}
		((weapon_mine_player01_pivot)spaceMinePivot.GetComponent(typeof(weapon_mine_player01_pivot))).DetonateMine();
	}

	/// <summary>
	/// Every playerMineType gets these same stats.
	/// </summary>
	public virtual void  MineStats ()
	{
		// Standard Mine
		mineRadius = 20;
		mineOrbitSpeed = 0.5f;
		mineAttackSpeed = 50;
		mineDetonationRange = 5;
		mineDamage = 5;
		mineBlastRange = 10;
	}
}
