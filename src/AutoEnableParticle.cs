/*
 * On each enable, restarts every direct child's particle system and switches it to local
 * simulation space.
 */
using UnityEngine;

public class AutoEnableParticle : MonoBehaviour {

	void OnEnable () {
		foreach (Transform child in transform) {
			if (child.GetComponent<ParticleSystem>() != null) {
				child.GetComponent<ParticleSystem>().Stop();
				child.GetComponent<ParticleSystem>().Play();

				child.GetComponent<ParticleSystem>().simulationSpace = ParticleSystemSimulationSpace.Local;
			}
		}
	}
}
