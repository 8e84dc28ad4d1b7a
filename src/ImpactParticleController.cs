/*
 * Replays the death effect picked by Player.DeathParticle, turning its object off then on so it
 * restarts.
 */
using UnityEngine;
using static GameCore;

public class ImpactParticleController : MonoBehaviour {
	public GameObject[] impactElementParticles;

	public void ShowDeathParticle()
	{
		impactElementParticles[(int)Player.DeathParticle].SetActive(false);

		impactElementParticles[(int)Player.DeathParticle].SetActive(true);
	}
}
