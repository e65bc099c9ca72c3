using UnityEngine;
using UnityEngine.UI;

public class PointImageAnimator : MonoBehaviour {
	public Image mPointLabelImage;
	public Text mPointsText;
	public AudioSource mAudio;
	public Animator mAnimator;
	public Animator mAnimator2;

	/// <summary>
	/// Plays the sound if one is set. Each animator is enabled only when its matching image or text
	/// is assigned.
	/// </summary>
	public void Play()  {
		if (mAudio) {
			mAudio.Play();
		}
		if (mPointLabelImage) {
		mAnimator.enabled = true;
	}
	if (mPointsText) {
	mAnimator2.enabled = true;
	}
}
}
