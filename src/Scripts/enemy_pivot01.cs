/*
 * Holds a ship reference and destroys its own object on request.
 */
using UnityEngine;

public class enemy_pivot01 : MonoBehaviour
{
	public GameObject enemyShip;

	public void  EnemyDeath (){
		Destroy(gameObject);
	}
}
