// Plays the battle on the stand-in's loop: dotnet run --project example -- [Small|Medium|Large] [seconds]
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The first argument names the planet type, ignoring case, so "large" works. A name that
		// is not in the enum makes Enum.Parse throw. With no argument the planet is Medium.
		planetTypeList planetType = args.Length > 0 ? Enum.Parse<planetTypeList>(args[0], true) : planetTypeList.Medium;
		// Invariant culture makes "90.5" parse the same whatever the machine's locale; with no
		// second argument the run lasts 60 seconds.
		float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 60;
		var scene = new Scene(planetType);
		while (Time.time < seconds)
		{
			// Each chunk plays at most 5 seconds before a report, and the last chunk plays only
			// what is left: a 12 second run reports at 5, 10 and 12.
			Engine.Run(Math.Min(5, seconds - Time.time));
			Console.WriteLine("t={0:F1}s planet {1} camera {2}; deployables {3}, enemy ships {4}", Time.time, scene.planet.transform.rotation.eulerAngles,
				scene.mainCamera.transform.rotation.eulerAngles, spawner_deployable01.playerDeployableCount, spawner_enemy01.enemyShipCount);
			foreach (GameObject deployable in GameObject.FindGameObjectsWithTag("PlayerDeployable"))
			{
				deployable_control01 control = deployable.GetComponent<deployable_control01>();
				Console.WriteLine("  {0} health {1}/{2}{3}", control.deployableType, control.deployableHealth, control.deployableMaxHealth,
					control.deployableType == deployableTypeList.MineLauncher ? ", mines out " + control.deployedMineCount : "");
			}
			foreach (GameObject ship in GameObject.FindGameObjectsWithTag("EnemyShip"))
			{
				enemy_control01 control = ship.GetComponent<enemy_control01>();
				Console.WriteLine("  {0} health {1}, {2:F1} from the centre", control.enemyShipType, control.enemyHealth, Vector3.Distance(Vector3.zero, ship.transform.position));
			}
		}
	}
}
