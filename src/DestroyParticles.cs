using UnityEngine;

public class DestroyParticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Removes the object after one duration of its particle system.
		Destroy (gameObject, gameObject.GetComponent<ParticleSystem> ().duration);
	}
}
