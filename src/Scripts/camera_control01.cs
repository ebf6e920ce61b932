/*
 * Slowly tumbles this object on all three axes each physics step.
 */
using UnityEngine;

public class camera_control01 : MonoBehaviour
{
	public void  Start (){}
 
	public void  FixedUpdate (){
		transform.Rotate(new Vector3(2,5,-3) * Time.deltaTime);
	}
}
