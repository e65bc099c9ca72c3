/*
 * Drives the step-size indicator through a single shared instance. It plays a scale-up animation
 * once until reset, and the reset puts the three moving images back to transparent at fixed
 * anchors. It also shows one of three static markers for the last jump and hides that marker after
 * a delay. SetScaleToOne must run before ScaleUp can play the clip again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StepsizeUIController : MonoBehaviour
{

    public static StepsizeUIController Instance;

	// Stepsize parts
	public GameObject mStepsizePanel;
    public GameObject mStaticStepsizePanel;
	public GameObject mArrowLeftStatic;
	public GameObject mDotStatic;
	public GameObject mArrowRightStatic;

	public GameObject mArrowLeft;
	public GameObject mDot;
	public GameObject mArrowRight;

	public float mDeactivateTimeDiff;

	public Color mTransparentColor;

    private GameObject mCurrentJumpStepSizeIndicator;

	public Animation mAnimation;
	private bool mClipPlaying;

    // Use this for initialization
    void Awake()
    {
		// A second copy destroys its own GameObject at once, so only the first instance stays
		// reachable through Instance.
		if(Instance)
		{
            DestroyImmediate(gameObject);
			return;
		}
			
		Instance = this;
    }

    public void Start()
    {
        if(mAnimation == null)
		{
			// Falls back to the Animation on the step-size panel when none is assigned in the
			// Inspector.
			mAnimation = mStepsizePanel.GetComponent<Animation>();
		}
	}

	public void ScaleUp()
	{
		// mClipPlaying blocks restarts, so repeated calls leave the running clip alone.
		if(!mClipPlaying)
		{
			mAnimation.Play(mAnimation.clip.name);
			mClipPlaying = true;
		}
	}

	public void SetScaleToOne()
	{
		mAnimation.Stop();
		mClipPlaying = false;

		mArrowLeft.GetComponent<Image>().color = mTransparentColor;
		mDot.GetComponent<Image>().color = mTransparentColor;
		mArrowRight.GetComponent<Image>().color = mTransparentColor;

        // Reset positions
        RectTransform rect = mArrowLeft.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.anchorMin = new Vector2(0.0f, -0.3639454f);
            rect.anchorMax = new Vector2(0.3333f, 1.363946f);
            rect.anchoredPosition = new Vector2(0.0f, 0.0f);
            rect.sizeDelta = new Vector2(0.0f, 0.0f);
        }
        rect = mDot.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.anchorMin = new Vector2(0.3333f, 0.0f);
            rect.anchorMax = new Vector2(0.6666f, 1.0f);
            rect.anchoredPosition = new Vector2(0.0f, 0.0f);
            rect.sizeDelta = new Vector2(0.0f, 0.0f);
        }
        rect = mArrowRight.GetComponent<RectTransform>();
        if (rect != null)
        {
            rect.anchorMin = new Vector2(0.6666f, -0.3639453f);
            rect.anchorMax = new Vector2(1.0f, 1.363946f);
            rect.anchoredPosition = new Vector2(0.0f, 0.0f);
            rect.sizeDelta = new Vector2(0.0f, 0.0f);
        }
		
	}

	/// <summary>
	/// jumpStepSize 1, 2 and 3 show the left arrow, the dot and the right arrow. Any other value
	/// changes nothing and keeps the previous indicator.
	/// </summary>
	public void IndicateLastJump(int jumpStepSize)
	{
		if(jumpStepSize == 1)
		{
            mArrowLeftStatic.SetActive(true);
            mCurrentJumpStepSizeIndicator = mArrowLeftStatic;
		}
		else if(jumpStepSize == 2)
		{
            mDotStatic.SetActive(true);
            mCurrentJumpStepSizeIndicator = mDotStatic;
		}
		else if(jumpStepSize == 3)
		{
			mArrowRightStatic.SetActive(true);
            mCurrentJumpStepSizeIndicator = mArrowRightStatic;
		}
	}

	public IEnumerator DeactivateLastJumpIndicator()
	{
		// The indicator is read after the wait, so this hides whichever one the latest
		// IndicateLastJump stored. It needs an earlier call with 1, 2 or 3, and it must be started
		// as a coroutine.
		yield return new WaitForSeconds(mDeactivateTimeDiff);
        mCurrentJumpStepSizeIndicator.SetActive(false);
	}
}
