/*
 * Plays the assigned star-burst particle system after an optional delay, scheduled through the
 * Delayer component.
 */
using UnityEngine;
using Torvavan;

public class SingleStarburst : MonoBehaviour
{
	public ParticleSystem StarBurstParticleSystem;
	
	public Delayer Delayer;
	
	public void 						Burst(float delay = 0)
	{
		Delayer.DelayedCall(delay, _DoBurst);
	}
	
	public void							 _DoBurst()
	{
		StarBurstParticleSystem.Play();
	}
}
