using UnityEngine;

/// <summary>
/// Coin effect prefabs, one per amount paid.
/// </summary>
public class CoinParticles : MonoBehaviour {

	public GameObject m12Particle;
	public GameObject m25Particle;
	public GameObject m35Particle;
	public GameObject m50Particle;
	public GameObject m85Particle;
	public GameObject m130Particle;
}
