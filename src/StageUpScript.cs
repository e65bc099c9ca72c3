/*
 * Hands this scene's stage-up animator, text and audio source to the SpeedScript singleton when
 * the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageUpScript : MonoBehaviour {

	public Animator animator;
	public Text text;
	public AudioSource audiosrc;

	// Use this for initialization
	void Start ()
    {
        SpeedScript.Instance.mStageUpAnimator = animator;
        SpeedScript.Instance.mStageupText = text;
        SpeedScript.Instance.audiosrc = audiosrc;
	}
}
