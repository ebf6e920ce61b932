using UnityEngine;
using System;

[Serializable()]
public class weapon_mine_player01_pivot : MonoBehaviour
{
	public GameObject spaceMine;

	/// <summary>
	/// Destroying this pivot also removes any child objects beneath it.
	/// </summary>
	public virtual void  DetonateMine ()
	{
		// When called, space mine self destructs.
		Destroy(gameObject);
	}
}
