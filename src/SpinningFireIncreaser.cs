/*
 * Grows the particle shape radius from zero at 2 units per second each time the object is enabled,
 * stopping near 2.62 after about 1.3 seconds.
 */
using UnityEngine;

public class SpinningFireIncreaser : MonoBehaviour {
	
	private float counter;
	private float counterSpeed = 2f;
	private float maxCounter = 2.62f;
	private ParticleSystem.ShapeModule shapeMod;

	void Start () {
		shapeMod = this.GetComponent<ParticleSystem>().shape;
	}

	void OnEnable () {
		counter = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (counter <= maxCounter) 
		{
			counter += counterSpeed * Time.deltaTime;
			shapeMod.radius = counter;
		}
	}
}
