/*
 * Spins this object 4 degrees per second about its negative z axis.
 */
using UnityEngine;

public class planet_earth_rotation01 : MonoBehaviour
{
	public void  Start (){}
 
	public void  FixedUpdate (){
		transform.Rotate(new Vector3(0,0,-4) * Time.deltaTime);
	}
}
