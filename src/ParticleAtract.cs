using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pulls the playing particles onto the target to show coins flying into it.
/// </summary>
public class ParticleAtract : MonoBehaviour 
{
	public ParticleSystem particleSystem;
	public GameObject target;
	private Animator anim;


	void Start () 
	{
		anim = target.GetComponent<Animator> ();
	}

	void Update () 
	{
		// A key press starts the effect too.
		if (Input.GetKeyDown(KeyCode.A)) 
		{
			StartCoroutine(Implode());
		}
	}

	 IEnumerator Implode()
	{
		yield return new WaitForSeconds (0.5f);
		particleSystem.Play ();

		// This wait lets the system emit; the array size is fixed here, so particles born later
		// are ignored.
		yield return new WaitForSeconds (0.5f);
		// also get the particles and a array to work with
		ParticleSystem.Particle[] particles = 
			new ParticleSystem.Particle[particleSystem.particleCount];

		// run a for loop to process all the particles in the particle system
		float t = 0;
		// t rises by 0.01 per frame, so the pull lasts about 100 frames whatever the frame rate.
		while(t < 1) 
		{
			int count = particleSystem.GetParticles (particles);
			for (int i = 0; i < count; i++) 
			{
				// The pull grows with t squared and with the index, e.g. t 0.5 and i 1 gives 0.25
				// * 4 = 1, a full snap, so later particles arrive sooner.
				particles [i].position = Vector3.Lerp (particles [i].position, target.transform.position, t*t *(i+3));

				// shrink the particles over time
				if(particles [i].size > 0){
					particles [i].size -= (t*t)/50;
				}
				// if the particle is close enough kill it
				if (Vector3.Distance (particles [i].position, target.transform.position) <= 0.3f) 
				{
					// Zero lifetime makes the system remove the particle after SetParticles.
					particles [i].remainingLifetime = 0;
				}
			}

			// set the particles on the particle system to what they are now and play
			particleSystem.SetParticles (particles, count);
			yield return null;
			t+=0.01f;
		}
		// Clears whatever has not arrived once the loop ends.
		particleSystem.Clear ();
		particleSystem.Stop ();
	}

	public void StartCoinParticle(){
		StartCoroutine (Implode ());
	}
}
