using UnityEngine;

/// <summary>
/// Turns a held side into a shorter or longer hop: right down lengthens and its release shortens
/// again, left down shortens and its release lengthens again.
/// </summary>
public class CharacterControllerScript : MonoBehaviour {

	private JumpingScript mJumpingScript;

	void Awake()
	{
		mJumpingScript = GetComponent<JumpingScript>();
	}

	public void RD()
	{
		mJumpingScript.IncreaseJump();
	}

	public void RU()
	{
		mJumpingScript.DecreaseJump();
	}

	public void LD()
	{
		mJumpingScript.DecreaseJump();
	}

	public void LU()
	{
		mJumpingScript.IncreaseJump();
	}
}
