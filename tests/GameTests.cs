// One test for each job of the game, on the example's scene and prefabs, stepping the stand-in's loop.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The assembly attribute above runs these tests one at a time. They share Engine, Random and the
/// static spawn counts, and xUnit builds a new instance of this class for each test.
/// </summary>
public class GameTests
{
	readonly Scene scene;

	/// <summary>
	/// Random is seeded so that spawn choices repeat from run to run. The static counts carry over
	/// between tests, so they are zeroed here. Both spawners are switched off so that each test
	/// places its own ships and deployables; spawner tests switch theirs back on.
	/// </summary>
	public GameTests()
	{
		Engine.Clear();
		Random.InitState(1);
		spawner_deployable01.playerDeployableCount = 0;
		spawner_enemy01.enemyShipCount = 0;
		scene = new Scene(planetTypeList.Medium);
		scene.deployableSpawner.SetActive(false);
		scene.enemySpawner.SetActive(false);
	}

	static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return (GameObject)Object.Instantiate(prefab, position, rotation);
	}

	/// <summary>
	/// The deployable is placed at normal scaled to 15, the Medium planet's radius, with its up
	/// turned to the outward normal. The prefab is chosen by the enum's value.
	/// </summary>
	deployable_control01 Deploy(deployableTypeList type, Vector3 normal)
	{
		return Spawn(scene.deployables[(int)type], normal.normalized * 15, Quaternion.FromToRotation(Vector3.up, normal)).GetComponent<deployable_control01>();
	}

	/// <summary>
	/// The pivot sits at the origin, turned from forward to direction, and the ship sits at forward
	/// times distance under it. So Ship(type, Vector3.up, 60) puts the ship at (0, 60, 0). Moving
	/// the pivot later moves the ship with it.
	/// </summary>
	enemy_control01 Ship(enemyShipTypeList type, Vector3 direction, float distance)
	{
		GameObject ship = Spawn(scene.ships[(int)type], Vector3.zero, Quaternion.FromToRotation(Vector3.forward, direction)).GetComponent<enemy_pivot01>().enemyShip;
		ship.transform.localPosition = Vector3.forward * distance;
		return ship.GetComponent<enemy_control01>();
	}

	/// <summary>
	/// Reads a private instance field by reflection. An unknown name makes GetField return null, so
	/// the GetValue call throws.
	/// </summary>
	static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>
	/// Distance from the world origin, which these tests use as the planet's centre.
	/// </summary>
	static float Height(Component component)
	{
		return Vector3.Distance(Vector3.zero, component.transform.position);
	}

	[Theory]
	[InlineData(planetTypeList.Small, 9)]
	[InlineData(planetTypeList.Medium, 15)]
	[InlineData(planetTypeList.Large, 45)]
	public void PlanetRadiusFollowsItsType(planetTypeList type, int radius)
	{
		// The constructor has already built a Medium scene, so it is cleared first. Then one Step
		// lets the new planet set its radius. For Small, radius 9 gives orbitDistanceMin 29.
		Engine.Clear();
		GameObject planet = new Scene(type).planet;
		Engine.Step();
		Assert.Equal(radius, planet_stats01.planetRadius);
		Assert.Equal(radius, planet.GetComponent<SphereCollider>().radius);
		Assert.Equal(20 + radius, Field(Ship(enemyShipTypeList.Corvette, Vector3.up, 100), "orbitDistanceMin"));
	}

	[Fact]
	public void PlanetSpinsAndCameraDrifts()
	{
		// A z angle of 356 is four degrees short of a full turn after one second. The camera's
		// angles are checked only to within 0.3.
		Engine.Run(1);
		Vector3 planet = scene.planet.transform.rotation.eulerAngles, camera = scene.mainCamera.transform.rotation.eulerAngles;
		Assert.Equal(356, planet.z, 0.01);
		Assert.Equal(2, camera.x, 0.3);
		Assert.Equal(5, camera.y, 0.3);
		Assert.Equal(357, camera.z, 0.3);
	}

	[Fact]
	public void DeployableSpawnerFillsFreeSitesUprightUpToSix()
	{
		// The spawner's first site, taken beforehand.
		Random.InitState(7);
		// This draw is thrown away only so that the generator moves on, as the spawner's first
		// draw does, before the rotation is taken.
		Random.Range(1f, 2f);
		Vector3 site = Random.rotation * Vector3.up;
		// Reseeding makes the spawner repeat the same draws, so its first pick lands on the
		// blocker.
		Random.InitState(7);
		deployable_control01 blocker = Deploy(deployableTypeList.MassDriver, site);
		scene.deployableSpawner.SetActive(true);
		Engine.Run(30);
		// The blocker carries the same tag, so it is filtered out. It was not made by the spawner,
		// so the count of 6 covers spawned deployables only.
		GameObject[] deployables = GameObject.FindGameObjectsWithTag("PlayerDeployable").Where(d => d != blocker.gameObject).ToArray();
		Assert.Equal(6, spawner_deployable01.playerDeployableCount);
		Assert.Equal(6, deployables.Length);
		foreach (GameObject deployable in deployables)
		{
			Assert.Equal(15, Height(deployable.transform), 0.01);
			// A dot product above 0.999 keeps each deployable's up within about 2.6 degrees of the
			// outward radial.
			Assert.True(Vector3.Dot(deployable.transform.up, deployable.transform.position.normalized) > 0.999f);
			Assert.True(Vector3.Distance(deployable.transform.position, blocker.transform.position) > 5);
		}
	}

	[Fact]
	public void EnemySpawnerSpawnsShipsUpToSixteen()
	{
		scene.enemySpawner.SetActive(true);
		Engine.Run(40);
		GameObject[] ships = GameObject.FindGameObjectsWithTag("EnemyShip");
		Assert.Equal(16, spawner_enemy01.enemyShipCount);
		Assert.Equal(16, ships.Length);
		Assert.All(ships, ship => Assert.Equal(scene.enemySpawner, ship.GetComponent<enemy_control01>().enemySpawner));
	}

	[Fact]
	public void EnemyShipSettlesIntoOrbitAndDiesWithItsPivot()
	{
		// Radius 15 gives a minimum orbit distance of 35, so a ship starting at 200 should have
		// come down to 35–65 within 15 seconds. Once its health is zero, one Step must remove both
		// the ship and its pivot. The count ends at -1 because this ship never raised it.
		enemy_control01 ship = Ship(enemyShipTypeList.Corvette, Vector3.up, 200);
		GameObject pivot = ship.enemyShipPivot;
		Engine.Run(15);
		Assert.InRange(Height(ship), 35, 65);
		ship.enemyHealth = 0;
		Engine.Step();
		Assert.True(ship.gameObject == null && pivot == null);
		Assert.Equal(-1, spawner_enemy01.enemyShipCount);
	}

	[Fact]
	public void EnemyShipFiresOnlyAtDeployablesInSight()
	{
		deployable_control01 target = Deploy(deployableTypeList.MassDriver, -Vector3.up);
		// Past the horizon, yet nearer than the planet's centre.
		enemy_control01 behind = Ship(enemyShipTypeList.Corvette, Quaternion.AngleAxis(74, Vector3.right) * -Vector3.up, 40);
		Engine.Step();
		// Trace for behind: its height along the target's normal is 40·cos74 ≈ 11, below the
		// target at 15, so the target is out of sight. Its distance to the target is
		// √(1600+225−2·40·15·cos74) ≈ 38.7, which is under 40. With no deployable in sight, the
		// ship targets the planet.
		Assert.Equal(scene.planet, Field(behind, "currentTarget"));
		// A ship straight below the target, 25 away, has a clear line and should have hit it
		// within two seconds; full health is 10.
		Ship(enemyShipTypeList.Corvette, -Vector3.up, 40);
		Engine.Run(2);
		Assert.True(target.deployableHealth < 10);
	}

	[Fact]
	public void DeployableFiresAtShipsAboveItsHorizonAndInRangeThenDies()
	{
		deployable_control01 deployable = Deploy(deployableTypeList.MassDriver, Vector3.up);
		// far is 235 from the deployable. below has a negative y component, so it sits under the
		// deployable's horizon.
		enemy_control01 far = Ship(enemyShipTypeList.Dreadnought, Vector3.up, 250), below = Ship(enemyShipTypeList.Frigate, new Vector3(1, -0.1f, 0), 25);
		Engine.Step();
		Assert.Null(Field(deployable, "currentTarget"));
		enemy_control01 above = Ship(enemyShipTypeList.Frigate, Vector3.up, 120);
		Engine.Run(1);
		Assert.True(above.enemyHealth < 6);
		// Frigates start at 6 health and Dreadnoughts at 18, so these checks show that only above
		// was shot.
		Assert.Equal(6, below.enemyHealth);
		Assert.Equal(18, far.enemyHealth);
		deployable.deployableHealth = 0;
		Engine.Step();
		Assert.True(deployable == null);
		// The count ends at -1 for the same reason as with ships: Deploy does not raise it.
		Assert.Equal(-1, spawner_deployable01.playerDeployableCount);
	}

	[Fact]
	public void TargetsOutOfSightAreDropped()
	{
		deployable_control01 deployable = Deploy(deployableTypeList.MassDriver, Vector3.up);
		enemy_control01 ship = Ship(enemyShipTypeList.Frigate, Vector3.up, 60);
		Engine.Step();
		Assert.Equal(ship.gameObject, Field(deployable, "currentTarget"));
		Assert.Equal(deployable.gameObject, Field(ship, "currentTarget"));
		// Turning the pivot swings the ship to (0, -60, 0), behind the planet. Both sides then
		// lose sight and clear their targets to null.
		ship.enemyShipPivot.transform.rotation = Quaternion.FromToRotation(Vector3.forward, -Vector3.up);
		Engine.Step();
		Assert.Null(Field(deployable, "currentTarget"));
		Assert.Null(Field(ship, "currentTarget"));
	}

	[Fact]
	public void NuclearSiloTracksOnlyShipsHighAboveItsHorizon()
	{
		deployable_control01 silo = Deploy(deployableTypeList.NuclearMissileSilo, Vector3.up);
		// This ship is at about (46.9, 37.5, 0), which is 25.6 degrees above the silo's horizon:
		// above it, but not high enough.
		Ship(enemyShipTypeList.Corvette, new Vector3(1, 0.8f, 0), 60);
		Engine.Step();
		Assert.Null(Field(silo, "currentTarget"));
		enemy_control01 high = Ship(enemyShipTypeList.Corvette, Vector3.up, 60);
		Engine.Run(0.3f);
		Assert.Equal(high.gameObject, Field(silo, "currentTarget"));
	}

	[Fact]
	public void DeployableLevelUpRaisesItsStats()
	{
		deployable_control01 deployable = Deploy(deployableTypeList.MassDriver, Vector3.up);
		deployable.DeployableLevelUp();
		Assert.Equal(2, deployable.deployableLevel);
		// Health is refilled to the new maximum on each level.
		Assert.Equal(12, deployable.deployableMaxHealth);
		Assert.Equal(12, deployable.deployableHealth);
		Assert.Equal(218, Field(deployable, "deployableRange"));
		Assert.Equal(1.6f, (float)Field(deployable, "deployableFireRate"), 0.001);
		deployable.DeployableLevelUp();
		Assert.Equal(22, deployable.deployableMaxHealth);
		Assert.Equal(408, Field(deployable, "deployableRange"));
		// At level 3 the fire rate is about 0.853.
		Assert.Equal(2.0f / 2.34375f, (float)Field(deployable, "deployableFireRate"), 0.001);
	}

	[Fact]
	public void PlayerProjectileHitsItsTargetOrGoesAfterASecond()
	{
		enemy_control01 ship = Ship(enemyShipTypeList.Corvette, Vector3.up, 60);
		// Both shots start just above the surface at 16. Only this one has a target. A Corvette
		// has 3 health, so ending at 2 means one hit cost 1.
		Spawn(scene.playerProjectiles[0], Vector3.up * 16, Quaternion.identity).GetComponent<weapon_projectile_player01>().currentTarget = ship.gameObject;
		GameObject lost = Spawn(scene.playerProjectiles[0], Vector3.up * 16, Quaternion.identity);
		Engine.Run(1);
		Assert.Equal(2, ship.enemyHealth);
		// The untargeted shot still exists after exactly one second and is gone one Step later.
		Assert.True(lost != null);
		Engine.Step();
		Assert.True(lost == null);
	}

	[Fact]
	public void PlayerMissilesBlastShipsInTheirRadius()
	{
		// Two Dreadnoughts with 18 health each, 30 apart on the same line. Each missile prefab is
		// fired in turn from 9 below the target, 0.1 seconds apart.
		enemy_control01 target = Ship(enemyShipTypeList.Dreadnought, Vector3.up, 100), near = Ship(enemyShipTypeList.Dreadnought, Vector3.up, 130);
		foreach (GameObject missile in scene.playerMissiles)
		{
			Spawn(missile, target.transform.position - Vector3.up * 9, Quaternion.identity).GetComponent<weapon_missile_player01>().currentTarget = target.gameObject;
			Engine.Run(0.1f);
		}
		// The 7-damage blast reaches near, 30 away; the 3-damage one does not.
		Assert.Equal(18 - 3 - 7, target.enemyHealth);
		Assert.Equal(18 - 7, near.enemyHealth);
	}

	[Fact]
	public void MinesOrbitCloseOnShipsAndDetonateThreeAtMost()
	{
		deployable_control01 launcher = Deploy(deployableTypeList.MineLauncher, Vector3.up);
		Engine.Run(2);
		weapon_mine_player01 mine = Assert.Single(Object.FindObjectsOfType<weapon_mine_player01>());
		// A dot product below 0.9 means the mine has moved more than about 25.8 degrees off the
		// launcher's vertical.
		Assert.True(Height(mine) > 30 && Vector3.Dot(mine.transform.position.normalized, Vector3.up) < 0.9f);
		// The Corvette is placed 15 farther out along the mine's own direction.
		enemy_control01 ship = Ship(enemyShipTypeList.Corvette, mine.transform.position, Height(mine) + 15);
		Engine.Run(0.5f);
		// 3 − 5 means the mine's 5 damage took the Corvette from 3 to −2.
		Assert.Equal(3 - 5, ship.enemyHealth);
		Assert.True(mine == null);
		Assert.Equal(0, launcher.deployedMineCount);
		Engine.Run(20);
		// After 20 seconds the launcher has rebuilt to three mines and holds there.
		Assert.Equal(3, launcher.deployedMineCount);
		Assert.Equal(3, Object.FindObjectsOfType<weapon_mine_player01>().Length);
	}

	[Fact]
	public void EnemyProjectileDamagesDeployablesButNotThePlanet()
	{
		deployable_control01 deployable = Deploy(deployableTypeList.MassDriver, Vector3.up);
		GameObject shot = Spawn(scene.enemyProjectiles[(int)enemyProjectileTypeList.Frigate], Vector3.up * 40, Quaternion.identity);
		shot.GetComponent<weapon_projectile_enemy01>().currentTarget = scene.planet;
		Engine.Run(0.5f);
		// A height of 1 to 15 means the shot aimed at the planet has passed the deployable's spot
		// at 15 and entered the sphere, yet the deployable is unharmed.
		Assert.InRange(Height(shot.transform), 1, 15);
		Assert.Equal(10, deployable.deployableHealth);
		Spawn(scene.enemyProjectiles[(int)enemyProjectileTypeList.Frigate], Vector3.up * 40, Quaternion.identity).GetComponent<weapon_projectile_enemy01>().currentTarget = deployable.gameObject;
		Engine.Run(0.5f);
		// A shot aimed at the deployable costs it 2 health.
		Assert.Equal(8, deployable.deployableHealth);
	}

	[Fact]
	public void EnemyMissileBlastsDeployablesInItsRadius()
	{
		// near sits at about (6.7, 13.4, 0), 6.9 from target. far is 21.2 from target. The blast
		// must reach the first but not the second.
		deployable_control01 target = Deploy(deployableTypeList.MassDriver, Vector3.up), near = Deploy(deployableTypeList.MassDriver, new Vector3(0.5f, 1, 0)), far = Deploy(deployableTypeList.MassDriver, Vector3.right);
		Spawn(scene.enemyMissile, Vector3.up * 40, Quaternion.identity).GetComponent<weapon_missile_enemy01>().currentTarget = target.gameObject;
		Engine.Run(1);
		Assert.Equal(9, target.deployableHealth);
		Assert.Equal(9, near.deployableHealth);
		Assert.Equal(10, far.deployableHealth);
	}

	[Fact]
	public void EffectsGoAfterTheirDuration()
	{
		GameObject vfx = Spawn(scene.vfx, Vector3.zero, Quaternion.identity), flash = Spawn(scene.missileFlash, Vector3.zero, Quaternion.identity);
		Engine.Run(1);
		// Both effects still exist after exactly one second and must be gone after one more Step.
		Assert.True(vfx != null && flash != null);
		Engine.Step();
		Assert.True(vfx == null && flash == null);
	}
}
