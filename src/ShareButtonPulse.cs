/*
 * Plays the pulse animation on the share button each frame while the game state is Dead.
 */
using UnityEngine;

public class ShareButtonPulse : MonoBehaviour
{
	public UnityEngine.UI.Button mShareButton;
	public AnimationClip mPulseAnim;

	void Start()
	{
		
	}

	void Update()
	{
		if (mShareButton && FSM.Instance.CurrentState == GameState.Dead)
		{
			mShareButton.animator.Play(mPulseAnim.name);
		}
	}
}
