using UnityEngine;

/// <summary>
/// Coins that a free gift pays.
/// </summary>
public class CoinGift : MonoBehaviour {

	public int mValue;
}
