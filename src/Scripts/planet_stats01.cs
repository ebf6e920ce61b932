/*
 * Sets a shared static radius from the planet's size on wake. Enemy orbit bands read this radius,
 * and the last planet to wake wins.
 */
using UnityEngine;

public class planet_stats01 : MonoBehaviour
{
	public planetTypeList planetType;

	public static float planetRadius;
 
	public void  Awake (){
		PlanetStats();
	}
	
	public void  PlanetStats (){
		if(planetType==planetTypeList.Small) planetRadius = 9;
		if(planetType==planetTypeList.Medium) planetRadius = 15;
		if(planetType==planetTypeList.Large) planetRadius = 45;
	}
}
