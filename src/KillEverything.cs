/*
 * Destroys any game object that collides with this object.
 */
using UnityEngine;


public class KillEverything : MonoBehaviour {




	public void OnCollisionEnter(Collision collision) {
		Destroy (collision.gameObject);
	}
}
