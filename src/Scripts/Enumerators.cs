/*
 * Declares the type lists the weapon, enemy and planet scripts compare their inspector-set values
 * against to choose their stats.
 */
using UnityEngine;

public enum combatFireType
{
	ShortRange,
	LongRange,
}
public enum deployableTypeList
{
	MassDriver,
	PlasmaCannon,
	MissileLauncher,
	MineLauncher,
	NuclearMissileSilo,
}
public enum enemyMissileTypeList
{
	StandardEnemyMissile,
}
public enum enemyProjectileTypeList
{
	Corvette,
	Frigate,
	Destroyer,
	Cruiser,
	Dreadnought,
}
public enum enemyShipTypeList
{
	Corvette,
	Frigate,
	Destroyer,
	MissileCruiser,
	Dreadnought,
}
public enum planetTypeList
{
	Small,
	Medium,
	Large,
}
public enum playerMineTypeList
{
	StandardMine,
}
public enum playerMissileTypeList
{
	StandardMissile,
	NuclearMissile,
}
public enum playerProjectileTypeList
{
	MassDriver,
	PlasmaCannon,
}
