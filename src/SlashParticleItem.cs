/*
 * Holds one element's slash, sparks and linger particle systems; HideAllParticles deactivates all
 * three, so each must be assigned.
 */
using UnityEngine;
using static GameCore;

public class SlashParticleItem : MonoBehaviour {
	public SlashElement slashElement;

	public ParticleSystem slash;
	public ParticleSystem sparks;
	public ParticleSystem linger;

	public void HideAllParticles()
	{
		slash.gameObject.SetActive(false);
		sparks.gameObject.SetActive(false);
		linger.gameObject.SetActive(false);
	}
}
