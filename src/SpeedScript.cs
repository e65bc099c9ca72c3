/*
 * Keeps a speed factor that persists across scenes and scales both gravity and the camera speed.
 * RaiseSpeed adds mRaiseDiff per stage and plays a stage-up animation, a sound and an analytics
 * event. The first instance wins, and later copies destroy themselves in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class SpeedScript : MonoBehaviour
{

    public static SpeedScript Instance;
    public Animator mStageUpAnimator;
    public Text mStageupText;
    public AudioSource audiosrc;

    public float mStartSpeed = 1;

    public float mSpeedFactor = 1;
    public float mRaiseDiff = .1f;
    public int mStage = 1;

    void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
            Physics.gravity = new Vector3(0, -9.81f * Instance.mSpeedFactor, 0);
        }
    }

    public void RaiseSpeed()
    {
        SetSpeedFactor(mSpeedFactor + mRaiseDiff);
        mStage++;
        ShowStageUp();
    }

    public void ResetSpeed()
    {
        SetSpeedFactor(mStartSpeed);
        mStage = 1;
    }

    public void SetSpeedFactor(float value)
    {
        // Values of 3.1 or more are ignored, while RaiseSpeed still counts the stage. For example,
        // 3.05 plus a step of 0.1 gives 3.15, so the factor stays 3.05 but the stage still goes
        // up.
        if (value < 3.1f)
        {
            mSpeedFactor = value;
            // Gravity is 9.81 times the factor, so a factor of 1.5 gives -14.715 on y.
            Physics.gravity = new Vector3(0,-9.81f*value,0);
            if(FindObjectOfType<CameraMovement>())
            {
				FindObjectOfType<CameraMovement>().SetCamMovementSpeed();
            }
        }
    }

    public void ShowStageUp()
    {
        mStageupText.text = string.Format(LanguageManager.Instance.GetTextValue(ConstantStrings.StageUp), mStage);
        mStageUpAnimator.SetTrigger("stageup");
        audiosrc.Play();
        Analytics.CustomEvent("Stages", new Dictionary<string, object>
       {
         { "Stage", mStage }
       });
    }



}
