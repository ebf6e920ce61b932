/*
 * Destroys the assigned missileFlashContainer, not this object, after this object's particle
 * system duration elapses.
 */
using UnityEngine;

public class vfx_autoDestroy02_multiEmit : MonoBehaviour
{
	public GameObject missileFlashContainer;
	
	void  Start()
	{
		ParticleSystem myParticleSystem = ((ParticleSystem)GetComponent(typeof(ParticleSystem)));
		Destroy(missileFlashContainer, myParticleSystem.duration);
	}
}
