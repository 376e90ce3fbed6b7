using UnityEngine;

public class DestroyFinishedParticles : MonoBehaviour {

	private ParticleSystem thisParticleSystem;
	
	void Start () {
		// Fetch the particle system component.
		thisParticleSystem = GetComponent<ParticleSystem> ();
	}
	
	/// <summary>
	/// This also removes a system that never started playing, such as one with Play On Awake off.
	/// </summary>
	void Update () {
		// If the particle system is not playing, destroy its game object.
		if (thisParticleSystem.isPlaying)
			return;
		Object.Destroy (gameObject);

	}

	/// <summary>
	/// Effects that leave the view are removed even mid-play.
	/// </summary>
	void OnBecameInvisible(){
		Object.Destroy (gameObject);
	}
}
