// The host's part: builds in code the scene and the prefabs that a Unity scene would hold, with their inspector values.
// Objects have no meshes: art is not drawn. Prefabs are inactive templates.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds in order of dependency: the shared vfx first, then the weapon prefabs, then the
/// deployables and ships that reference them, then the spawners that are given the prefab arrays.
/// Moving a block above what it uses leaves that field null.
/// </summary>
public class Scene
{
	public GameObject planet, mainCamera, deployableSpawner, enemySpawner;
	public GameObject vfx, missileFlash, mine, enemyMissile;
	public GameObject[] deployables, ships, playerProjectiles, playerMissiles, enemyProjectiles;

	public Scene(planetTypeList planetType)
	{
		vfx = Prefab("vfx");
		vfx.AddComponent<ParticleSystem>().duration = 1;
		vfx.AddComponent<vfx_autoDestroy01>();
		missileFlash = Prefab("missileFlash");
		GameObject emitter = Child(missileFlash, "emitter", Vector3.zero);
		emitter.AddComponent<ParticleSystem>().duration = 1;
		// The emitter points back at its own root. On Instantiate, CopyFields maps this reference
		// to the copy's root, so each flash points at its own copy.
		emitter.AddComponent<vfx_autoDestroy02_multiEmit>().missileFlashContainer = missileFlash;

		planet = new GameObject("planet") { tag = "PlayerPlanet", layer = 8 };
		planet_stats01 stats = planet.AddComponent<planet_stats01>();
		stats.planetType = planetType;
		// The collider reads the static planet_stats01.planetRadius only after PlanetStats() has
		// run for the chosen type.
		stats.PlanetStats();
		planet.AddComponent<SphereCollider>().radius = planet_stats01.planetRadius;
		planet.AddComponent<planet_earth_rotation01>();

		mainCamera = new GameObject("camera");
		mainCamera.AddComponent<camera_control01>();

		// Enum.GetValues lists values in ascending order, so when an enum's values are 0, 1, 2 and
		// so on, index i holds the value i. Later lines index these arrays by casting enums to
		// int.
		playerProjectiles = Enum.GetValues<playerProjectileTypeList>().Select(type => Prefab<weapon_projectile_player01>("projectile " + type, projectile =>
		{
			projectile.playerProjectileType = type;
			projectile.impactVfx = vfx;
		})).ToArray();
		playerMissiles = Enum.GetValues<playerMissileTypeList>().Select(type => Prefab<weapon_missile_player01>("missile " + type, missile =>
		{
			missile.playerMissileType = type;
			missile.impactVfx = vfx;
		})).ToArray();

		mine = Prefab("mine");
		GameObject spaceMine = Child(mine, "spaceMine", Vector3.zero);
		spaceMine.layer = 12;
		// The pivot and the mine point at each other. The trigger collider and the layer are on
		// the spaceMine child, not on the root.
		mine.AddComponent<weapon_mine_player01_pivot>().spaceMine = spaceMine;
		weapon_mine_player01 mineControl = spaceMine.AddComponent<weapon_mine_player01>();
		mineControl.spaceMinePivot = mine;
		mineControl.mineDetonationVfx = vfx;
		spaceMine.AddComponent<SphereCollider>().isTrigger = true;
		spaceMine.AddComponent<Animation>();

		deployables = Enum.GetValues<deployableTypeList>().Select(type =>
		{
			GameObject prefab = Prefab("deployable " + type);
			prefab.tag = "PlayerDeployable";
			prefab.layer = 10;
			prefab.AddComponent<SphereCollider>().radius = 2;
			deployable_control01 deployable = prefab.AddComponent<deployable_control01>();
			deployable.deployableType = type;
			// The pivots are nested, each offset up in its parent's space: unrotated, the fire
			// point is 0.5 + 0.5 + 1 = 2 units above the deployable's origin.
			deployable.deployableTurretPivot = Child(prefab, "turretPivot", Vector3.up * 0.5f);
			deployable.deployableTurretPivot.AddComponent<Animation>();
			deployable.deployableWeaponPivot = Child(deployable.deployableTurretPivot, "weaponPivot", Vector3.up * 0.5f);
			deployable.deployableFirePoint = Child(deployable.deployableWeaponPivot, "firePoint", Vector3.up);
			bool missiles = type == deployableTypeList.MissileLauncher || type == deployableTypeList.NuclearMissileSilo;
			deployable.muzzleFlashVfx = missiles ? missileFlash : vfx;
			deployable.destructionVfx = vfx;
			// Deployable types up to PlasmaCannon take the projectile prefab at their own numeric
			// value, so they must be declared in the same order as playerProjectileTypeList.
			if (type <= deployableTypeList.PlasmaCannon) deployable.deployableProjectileType = playerProjectiles[(int)type];
			// MissileLauncher takes the first missile prefab and NuclearMissileSilo the second.
			if (missiles) deployable.deployableMissileType = playerMissiles[type == deployableTypeList.MissileLauncher ? 0 : 1];
			if (type == deployableTypeList.MineLauncher) deployable.deployableMineType = mine;
			return prefab;
		}).ToArray();

		enemyProjectiles = Enum.GetValues<enemyProjectileTypeList>().Select(type => Prefab<weapon_projectile_enemy01>("enemy projectile " + type, projectile =>
		{
			projectile.enemyProjectileType = type;
			projectile.impactVfx = vfx;
		})).ToArray();
		enemyMissile = Prefab<weapon_missile_enemy01>("enemy missile", missile => missile.impactVfx = vfx);

		ships = Enum.GetValues<enemyShipTypeList>().Select(type =>
		{
			GameObject pivot = Prefab("ship " + type);
			// The ship sits 200 units along the pivot's forward axis, so turning the pivot moves
			// the ship over a sphere of radius 200.
			GameObject ship = Child(pivot, "enemyShip", Vector3.forward * 200);
			pivot.AddComponent<enemy_pivot01>().enemyShip = ship;
			ship.tag = "EnemyShip";
			ship.layer = 12;
			ship.AddComponent<SphereCollider>().radius = 2;
			enemy_control01 enemy = ship.AddComponent<enemy_control01>();
			enemy.enemyShipType = type;
			enemy.enemyShipPivot = pivot;
			enemy.firePointProjectile = new[] { Child(ship, "firePoint", Vector3.right), Child(ship, "firePoint", -Vector3.right) };
			enemy.firePointMissile = new[] { Child(ship, "firePointMissile", Vector3.up) };
			// Ship type i takes enemyProjectiles[i], under the same ordering rule as the
			// deployables.
			enemy.enemyProjectileType = enemyProjectiles[(int)type];
			enemy.enemyMissileType = enemyMissile;
			enemy.muzzleFlashVfx = vfx;
			enemy.destructionVfx = vfx;
			return pivot;
		}).ToArray();

		// The spawners are live objects, not prefabs. Their Awake and Start come from the first
		// Engine.Step, after all these fields are set.
		deployableSpawner = new GameObject("deployableSpawner");
		spawner_deployable01 deployableSpawning = deployableSpawner.AddComponent<spawner_deployable01>();
		deployableSpawning.deployableCheckPivot = new GameObject("deployableCheckPivot");
		deployableSpawning.deployableCheckPosition = Child(deployableSpawning.deployableCheckPivot, "deployableCheckPosition", Vector3.up * 100);
		deployableSpawning.birthVfx = vfx;
		deployableSpawning.deployableUnits = deployables;

		enemySpawner = new GameObject("enemySpawner");
		spawner_enemy01 enemySpawning = enemySpawner.AddComponent<spawner_enemy01>();
		enemySpawning.birthVfx = vfx;
		enemySpawning.enemyShips = ships;
	}

	/// <summary>
	/// An inactive template gets no messages, joins no trigger checks and is missed by tag
	/// searches. Instantiate makes each copy's root active.
	/// </summary>
	static GameObject Prefab(string name)
	{
		var prefab = new GameObject(name);
		prefab.SetActive(false);
		return prefab;
	}

	/// <summary>
	/// setUp fills the component's fields before any copy exists, since Instantiate copies public
	/// field values.
	/// </summary>
	static GameObject Prefab<T>(string name, Action<T> setUp) where T : Component, new()
	{
		GameObject prefab = Prefab(name);
		setUp(prefab.AddComponent<T>());
		return prefab;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
