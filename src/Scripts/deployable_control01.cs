/*
 * Runs one player deployable unit. Awake loads stats for its type. Each physics step then either
 * tracks and shoots the nearest enemy ship or, for the mine launcher, launches mines on a timer.
 * Targets come from a throttled tag search limited to a cone above the unit's up axis and to its
 * range. Turret and weapon pivots ease toward the target before each timed shot, and projectiles
 * and missiles are handed that target. Health is public so other scripts can change it, and
 * reaching zero destroys the unit and lowers the spawner's shared count.
 */
using UnityEngine;

public class deployable_control01 : MonoBehaviour
{
	[HideInInspector] public GameObject gameMenu;

	/// <summary>
	/// Chooses both the stats loaded in DeployableStats and the fire routine used in
	/// DeployableFire.
	/// </summary>
	public deployableTypeList deployableType;

	public GameObject deployableProjectileType;
	public GameObject deployableMissileType;
	public GameObject deployableMineType;

	public GameObject muzzleFlashVfx;
	public GameObject destructionVfx;

	public GameObject deployableTurretPivot;
	public GameObject deployableWeaponPivot;
	public GameObject deployableFirePoint;

	[HideInInspector] public int deployableHealth;
	/// <summary>
	/// True for units that aim at a target; false makes FixedUpdate fire on the timer alone.
	/// </summary>
	bool deployableCombatType;
	float deployableFireRate;
	/// <summary>
	/// Threshold for the dot product of the unit's up axis and the direction to a target; a target
	/// is kept only while the dot stays above it.
	/// </summary>
	float deployableTrackingAngle;
	int deployableRange;
	int repairFieldHeal;
	int powerGeneratorEnergy;
	
	[HideInInspector] public int deployableLevel 	= 1;
	/// <summary>
	/// Compounded on each level-up and applied to repair healing.
	/// </summary>
	float levelMultiplier			= 1;

	float weaponNextFire;

	/// <summary>
	/// Seconds between target searches while no target is held.
	/// </summary>
	float targetGetRate				= 0.25f;
	float targetGetNext;
	GameObject currentTarget;

	[HideInInspector] public int deployableMaxHealth;
	/// <summary>
	/// Mines counted as launched; MineLaunch only launches while this is 2 or less.
	/// </summary>
	[HideInInspector] public int deployedMineCount;

	[HideInInspector] public GameObject ccResourceNode;

	Material[] materialArray;
	
		
	public void  Awake (){
		// Stats must be loaded before the copy below, otherwise max health would start at zero.
		DeployableStats();
		deployableMaxHealth = deployableHealth;
	}

	public void  Start (){}
 
	public void  FixedUpdate (){
		if(deployableCombatType==true){
			// The tag search runs only when there is no target, and at most every 0.25 s.
			if (currentTarget == null && Time.time >=targetGetNext) FindClosestTarget();
			if (currentTarget != null){
				Vector3 targetDirection = (currentTarget.transform.position - transform.position).normalized;
				float targetDistance = Vector3.Distance (currentTarget.transform.position, transform.position);
				if(deployableTurretPivot!=null){
		 			Vector3 turretDirection;
					float turretAngle, turretTurn;
					//turret pivot
					turretDirection = deployableTurretPivot.transform.InverseTransformDirection( currentTarget.transform.position - transform.position );
					// Atan2 of local x and z gives the yaw still needed. Lerping from 0 turns only
					// part of it per step: with a 0.02 s step, a 30° error gives a 6° turn, so the
					// turret eases in.
					turretAngle = Mathf.Atan2 (turretDirection.x, turretDirection.z) * Mathf.Rad2Deg;
					turretTurn = Mathf.Lerp (0,turretAngle,Time.deltaTime * 10f);
					deployableTurretPivot.transform.Rotate(Vector3.up, turretTurn);
				}
				if(deployableWeaponPivot!=null){
					Vector3 weaponDirection;
					float weaponAngle, weaponTurn;
					//weapon pivot
					weaponDirection = deployableWeaponPivot.transform.InverseTransformDirection( currentTarget.transform.position - transform.position );
					// Same easing for pitch about the weapon pivot's local x axis, measured in its
					// z–y plane.
					weaponAngle = Mathf.Atan2 (weaponDirection.z, weaponDirection.y) * Mathf.Rad2Deg;
					weaponTurn = Mathf.Lerp(0, weaponAngle, Time.deltaTime * 10f);
					deployableWeaponPivot.transform.Rotate(Vector3.right, weaponTurn);
				}
				//fire at target
				if (Time.time >= weaponNextFire) DeployableFire();
	 			//check if target is out of range / lost
				if(Vector3.Dot (transform.TransformDirection( Vector3.up ), targetDirection)<deployableTrackingAngle||targetDistance>deployableRange) currentTarget = null;
			}
		}
		//mine launcher
		if(deployableCombatType==false){ if (Time.time >= weaponNextFire) DeployableFire(); }
		//destruction by critical damage
		if(deployableHealth<=0) DeployableDeath();
	}
	
	
	//deployable stuff
	public void  FindClosestTarget (){
		// Scans every EnemyShip-tagged object and keeps the nearest one that lies above the
		// tracking threshold and strictly inside range. If none qualifies, currentTarget is left
		// unchanged.
		GameObject[] enemyShips = null;
		enemyShips = GameObject.FindGameObjectsWithTag ("EnemyShip");
		GameObject target = null;
		float distance = Mathf.Infinity;
		GameObject[] array = enemyShips;
		for (int i = 0; i < array.Length; i++) {
			//define var
			Vector3 targetDirection = (array[i].transform.position - transform.position).normalized;
			float targetDistance = Vector3.Distance (array[i].transform.position, transform.position);
			//tracking angle
			if(Vector3.Dot (transform.TransformDirection( Vector3.up ), targetDirection) <= deployableTrackingAngle) continue;
			//range
			if(targetDistance >= deployableRange) continue;
			//distance
		 	float shipDistance = Vector3.Distance (array[i].transform.position, transform.position);
			// On equal distance the earlier ship in the array is kept.
			if (shipDistance >= distance) continue;
			target = array[i];
			distance = shipDistance;
			currentTarget = target;
		}
		// The next search is scheduled whether or not a target was found.
		targetGetNext = Time.time + targetGetRate;
	}

	public void  DeployableFire (){
		// Each type maps to one fire routine. The next-shot time is pushed back after every call,
		// even when MineLaunch declines to launch.
		if(deployableType==deployableTypeList.MassDriver || deployableType==deployableTypeList.PlasmaCannon) FireProjectile();
		if(deployableType==deployableTypeList.MissileLauncher || deployableType==deployableTypeList.NuclearMissileSilo) FireMissile();
		if(deployableType==deployableTypeList.MineLauncher) MineLaunch();
 		weaponNextFire = Time.time + deployableFireRate;
	}
	
	public void  FireProjectile (){
		// The flash is parented to the fire point so it follows the barrel as it turns.
		GameObject muzzleFlashVfxInstance = (GameObject)Instantiate (muzzleFlashVfx, deployableFirePoint.transform.position, deployableFirePoint.transform.rotation);
	 	muzzleFlashVfxInstance.transform.parent = deployableFirePoint.transform;
		GameObject obj = (GameObject)Instantiate (deployableProjectileType, deployableFirePoint.transform.position, deployableFirePoint.transform.rotation);
		weapon_projectile_player01 component = (weapon_projectile_player01)obj.GetComponent(typeof(weapon_projectile_player01));
		// The spawned projectile homes on whatever target this unit holds at the moment of firing.
		component.currentTarget = currentTarget;
	}
	
	public void  FireMissile (){
		GameObject muzzleFlashVfxInstance = (GameObject)Instantiate (muzzleFlashVfx, deployableFirePoint.transform.position, deployableFirePoint.transform.rotation);
	 	muzzleFlashVfxInstance.transform.parent = deployableFirePoint.transform;
		GameObject obj = (GameObject)Instantiate (deployableMissileType, deployableFirePoint.transform.position, deployableFirePoint.transform.rotation);
		weapon_missile_player01 component = (weapon_missile_player01)obj.GetComponent(typeof(weapon_missile_player01));
		component.currentTarget = currentTarget;
	}

	public void  MineLaunch (){
		// Allows a launch while the count is 0, 1 or 2; this method is the only place here that
		// raises it.
		if(deployedMineCount <= 2){
			// The mine pivot spawns at the world origin with the turret pivot's rotation. The
			// mine's local y is then set to the fire point's distance from the origin, so it
			// starts at the fire point's height.
			GameObject minePivot = (GameObject)Instantiate (deployableMineType, Vector3.zero, deployableTurretPivot.transform.rotation);
			float firePointAltitude = Vector3.Distance (deployableFirePoint.transform.position, Vector3.zero);
			Vector3 minePosition = ((weapon_mine_player01_pivot)minePivot.GetComponent(typeof(weapon_mine_player01_pivot))).spaceMine.transform.localPosition;
			minePosition.y = firePointAltitude;
	 		((weapon_mine_player01_pivot)minePivot.GetComponent(typeof(weapon_mine_player01_pivot))).spaceMine.transform.localPosition = minePosition;
			deployedMineCount++;
			((weapon_mine_player01)((weapon_mine_player01_pivot)minePivot.GetComponent(typeof(weapon_mine_player01_pivot))).spaceMine.GetComponent(typeof(weapon_mine_player01))).mineLauncher = gameObject;
		}
	}
	
	//friendly deployables
	public void  RepairFieldHeal (){
		// Heals every PlayerDeployable within range, boundary included, whose health is below its
		// max. Each gets repairFieldHeal times levelMultiplier, truncated to an int.
		GameObject[] deployableArray = null;
		deployableArray = GameObject.FindGameObjectsWithTag ("PlayerDeployable");
		Vector3 currentPosition = transform.position;
		GameObject[] array = deployableArray;
		for (int i = 0; i < array.Length; i++)
			if(!(Vector3.Distance(array[i].transform.position, currentPosition) > deployableRange) && ((deployable_control01)array[i].GetComponent(typeof(deployable_control01))).deployableHealth < ((deployable_control01)array[i].GetComponent(typeof(deployable_control01))).deployableMaxHealth) ((deployable_control01)array[i].GetComponent(typeof(deployable_control01))).deployableHealth = (int)(((deployable_control01)array[i].GetComponent(typeof(deployable_control01))).deployableHealth + repairFieldHeal * levelMultiplier);
	}

	public void  DeployableLevelUp (){
		// Each level scales by level × 0.625. For example, going to level 2 gives a factor of
		// 1.25: max health 10 becomes 12, range 175 becomes 218, and a 2.0 s fire interval becomes
		// 1.6 s. The factors compound across levels, and health is refilled to the new max.
		deployableLevel++;
		levelMultiplier*=deployableLevel*0.625f;
		deployableMaxHealth = (int)(deployableMaxHealth * deployableLevel*0.625f);
		deployableHealth = deployableMaxHealth;
		// Dividing by the factor shortens the interval between shots.
		deployableFireRate = deployableFireRate * 1/(deployableLevel*0.625f);
		deployableRange = (int)(deployableRange * deployableLevel*0.625f);
	}
	
	public void  DeployableDeath (){
		GameObject destructionVfxInstance = (GameObject)Instantiate (destructionVfx, transform.position, transform.rotation);
		// The wreck effect is turned to face the world origin.
		destructionVfxInstance.transform.LookAt(Vector3.zero, Vector3.right);
		// Lowering the shared count lets the spawner place a replacement.
		spawner_deployable01.playerDeployableCount--;
		Destroy(gameObject);
	}
	
	public void  DeployableStats (){
		if(deployableType==deployableTypeList.MassDriver){
			deployableHealth 		= 10;
			deployableCombatType 	= true;
			// The cosine of 90° is about zero, so any target in the hemisphere above the unit's up
			// axis qualifies.
			deployableTrackingAngle = Mathf.Cos (90 * Mathf.Deg2Rad);
			deployableFireRate		= 2.0f;
  			deployableRange			= 175;
		}
		if(deployableType==deployableTypeList.PlasmaCannon){
			deployableHealth 		= 8;
			deployableCombatType 	= true;
			deployableTrackingAngle = Mathf.Cos (90 * Mathf.Deg2Rad);
			deployableFireRate		= 1.5f;
  			deployableRange			= 150;
		}
		if(deployableType==deployableTypeList.MissileLauncher){
			deployableHealth 		= 6;
			deployableCombatType 	= true;
			deployableTrackingAngle = Mathf.Cos (90 * Mathf.Deg2Rad);
			deployableFireRate		= 3.0f;
  			deployableRange			= 250;
		}
		if(deployableType==deployableTypeList.MineLauncher){
		 	deployableHealth		= 6;
			deployableCombatType 	= false;
			// The fire interval is a random 3–5 s. Range and tracking angle stay at 0 for this
			// type, and the turret pivot's animation loops.
			deployableFireRate		= Random.Range (3.0f, 5.0f);
  			deployableTurretPivot.animation.wrapMode = WrapMode.Loop;
		}
		if(deployableType==deployableTypeList.NuclearMissileSilo){
			deployableHealth 		= 12;
			deployableCombatType 	= true;
			// The cosine of 60° is 0.5, so targets must lie within 60° of the silo's up axis.
			deployableTrackingAngle = Mathf.Cos (60 * Mathf.Deg2Rad);
			deployableFireRate		= 8.0f;
  			deployableRange			= 200;
		}
	}
}
