using UnityEngine;

/// <summary>
/// Particle helper.
/// </summary>
public class ParticleHelper {


	public static void SetParticleEmit (ParticleEmitter[] emmiters, bool emitter)
	{
		foreach (var emmiter in emmiters) {
			emmiter.emit = emitter;
		}
	}
	
	private static void SetParticleEmit (GameObject obj, bool flag)
	{
		var emmiters = obj.GetComponentsInChildren<ParticleEmitter> ();
		
		SetParticleEmit (emmiters, flag);
	}
	
	/// <summary>
	/// Activates the whole hierarchy even when turning particles off, so both the newer and older
	/// particle components can be reached.
	/// </summary>
	public static void TurnParticles (GameObject obj, bool flag)
	{
		obj.SetActiveRecursively (true);
		
		var particles = obj.GetComponentsInChildren<ParticleSystem> ();
		for (int i = 0; i < particles.Length; i++) {
			if (flag) {
				particles [i].enableEmission = true;
				particles [i].Play ();
			} else {
				particles [i].enableEmission = false;
				particles [i].Stop ();
			}
		}
		
		SetParticleEmit (obj, flag);
	}

  /// <summary>
  /// Looks only at components on obj itself, not its children.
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
