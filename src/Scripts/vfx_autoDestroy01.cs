/*
 * Destroys its own object once its particle system's duration has elapsed.
 */
using UnityEngine;

public class vfx_autoDestroy01 : MonoBehaviour
{
	void  Start()
	{
		ParticleSystem myParticleSystem = ((ParticleSystem)GetComponent(typeof(ParticleSystem)));
		Destroy(gameObject, myParticleSystem.duration);
	}
}
