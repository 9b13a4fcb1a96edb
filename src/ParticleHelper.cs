/*
 * Switches particle effects on or off across a hierarchy, covering both ParticleSystem and
 * ParticleEmitter components, and plays the systems on a single object.
 */
using UnityEngine;

/// <summary>
/// Particle helper.
/// </summary>
public class ParticleHelper {


	public static void SetParticleEmit (ParticleEmitter[] emmiters, bool emit)
	{
		foreach (var emmiter in emmiters) {
			emmiter.emit = emit;
		}
	}
	
	private static void SetParticleEmit (GameObject obj, bool emit)
	{
		var emmiters = obj.GetComponentsInChildren<ParticleEmitter> ();
		
		SetParticleEmit (emmiters, emit);
	}
	
	/// <summary>
	/// The whole hierarchy is activated first, even when turning effects off, so components on
	/// inactive children are found; each system then has emission toggled and gets Play or Stop.
	/// </summary>
	public static void TurnParticles (GameObject obj, bool on)
	{
		obj.SetActiveRecursively (true);
		
		var particles = obj.GetComponentsInChildren<ParticleSystem> ();
		for (int i = 0; i < particles.Length; i++) {
			if (on) {
				particles [i].enableEmission = true;
				particles [i].Play ();
			} else {
				particles [i].enableEmission = false;
				particles [i].Stop ();
			}
		}
		
		SetParticleEmit (obj, on);
	}

  /// <summary>
  /// Only systems on the object itself are played, not those on its children.
  /// </summary>
  public static void Play(GameObject obj)
  {
    var particles = obj.GetComponents<ParticleSystem>();
    foreach (var particle in particles)
    {
      particle.Play();
    }
  }
}
