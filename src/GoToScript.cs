/*
 * Handles scene navigation, mostly to Scene1, storing the scene being left in
 * SceneState.PreviousScene before loading. A back request made inside Scene1 does not reload the
 * scene: it shows either the main menu or, in some FSM states, the closing prompt. The starting
 * flag is set in Start and cleared by each navigation, and the prompt is shown only while it is
 * false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GoToScript : MonoBehaviour {

    public Image mLogo;
    public GameObject mClosingPrompt;
    public Image mLoadingbar;
    private bool starting;

    // Use this for initialization
    void Start ()
    {
        starting = true;
    }
	
    /// <summary>
    /// Logs the round to analytics as ended by a restart, resumes the state machine if it is not
    /// playing, resets points and the player, then hard-reloads Scene1. PreviousScene is set to
    /// Shop after GoToScene1(true), overwriting the active-scene name that call stores.
    /// </summary>
    public void Restart()
    {
        var images = FindObjectsOfType<Image>();
        for (int i = 0; i < images.Length; i++)
        {
            if(images[i].name.Equals("Logo"))
            {
              images[i].enabled = true;  
            }
        }
        AnalyticsManager.Instance.mRoundPlayTime = Time.time - AnalyticsManager.Instance.mRoundPlayTimeStart;
        AnalyticsManager.Instance.mKilledBy = "RestartButton";
        AnalyticsManager.Instance.AddHops(AnalyticsManager.Instance.mRoundHops);
        AnalyticsManager.Instance.mRoundHops = 0;
        AnalyticsManager.Instance.mRoundCoins = 0;
        
        if (FSM.Instance.CurrentState != GameState.Playing)
            FSM.Instance.TriggerEvent(FSMEvent.resume);
        Points.Instance.Reset();
        FindObjectOfType<JumpingScript>().Reset();
        GoToScene1(true);
        SceneState.Instance.PreviousScene = "Shop";
    }

    internal void GoToScene1FromMainMenu()
    {
        SceneState.Instance.PreviousScene = "Shop";
        starting = false;
        SceneManager.LoadScene("Scene1");
    }

    /// <summary>
    /// When hard is true, Scene1 is reloaded from any scene. Otherwise, inside Scene1 the Pause or
    /// Dead state shows the closing prompt and any other state shows the main menu; from any other
    /// scene the logo is shown and Scene1 is loaded synchronously without touching PreviousScene.
    /// </summary>
    public void GoToScene1(bool hard)
    {
        if(hard)
        {
            SceneState.Instance.PreviousScene = SceneManager.GetActiveScene().name;
            System.GC.Collect();
            starting = false;
            SceneManager.LoadScene("Scene1");

        }
        else
        {

            if (SceneManager.GetActiveScene().name.Equals("Scene1"))
            {
                if (FSM.Instance.CurrentState == GameState.Pause || FSM.Instance.CurrentState == GameState.Dead)
                {
                    if (!starting && mClosingPrompt)
                    {
                        mClosingPrompt.SetActive(true);
                    }
                }
                else
                {
                    FindObjectOfType<MainMenuScript>().ShowMainMenu();
                }
            }
            else
            {
                if (mLogo)
                {
                    mLogo.enabled = true;
                }


                System.GC.Collect();
                SceneManager.LoadScene("Scene1");

            }
        }
    }
    /// <summary>
    /// Synchronous load that always records Shop as PreviousScene.
    /// </summary>
    public void GoToScene1WithOutLoadingScreen()
    {
 
        if (mLogo)
        {
            mLogo.enabled = true;
        }

        SceneState.Instance.PreviousScene = "Shop";
        System.GC.Collect();
        starting = false;
        SceneManager.LoadScene("Scene1");
    }
    public void GoToScene1WithLoadingScreen()
    {
       
        if (mLogo)
        {
            mLogo.enabled = true;
        }



        GoToScene1();
    }
    /// <summary>
    /// Waits one frame, then loads with scene activation held back. While activation is held,
    /// progress stops at 0.9, so dividing by 0.9 maps it to a 0–1 fill (0.45 gives 0.5). At exactly
    /// 0.9, activation is allowed and the loop runs until the load is done.
    /// </summary>
    IEnumerator AsynchronousLoad(string scene)
    {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // [0, 0.9] > [0, 1]
            float progress = Mathf.Clamp01(ao.progress / 0.9f);

            // Loading progress bar
            if (mLoadingbar)
            {
                mLoadingbar.fillAmount = progress;
            }

            // When Finish loading
            if (ao.progress == 0.9f)
            {
                ao.allowSceneActivation = true;

            }

            yield return null;
        }

    }
    /// <summary>
    /// Makes the same choice as GoToScene1(false), but loads asynchronously with the loading bar,
    /// and only Pause, not Dead, shows the closing prompt.
    /// </summary>
    public void GoToScene1()
    {
        Scene scene = SceneManager.GetActiveScene();
        if (!scene.name.Equals("Scene1"))
        {
            SceneState.Instance.PreviousScene = SceneManager.GetActiveScene().name;
            System.GC.Collect();
            starting = false;
            StartCoroutine(AsynchronousLoad("Scene1"));
        }
        else
        {
            if (FSM.Instance.CurrentState == GameState.Pause)
            {
                if (!starting && mClosingPrompt)
                {
                    mClosingPrompt.SetActive(true);
                }
            }
            else
            {
                FindObjectOfType<MainMenuScript>().ShowMainMenu();
            }
        }
    }
    public void CloseApp()
    {
        Application.Quit();
    }
    public void CloseClosePrompt()
    {
        if (mClosingPrompt)
        {
            mClosingPrompt.SetActive(false);
        }
    }
    /// <summary>
    /// Each of these methods records the current scene as PreviousScene and then loads its target
    /// synchronously.
    /// </summary>
    public void GoToSettings()
    {
        SceneState.Instance.PreviousScene = SceneManager.GetActiveScene().name;
        starting = false;
        SceneManager.LoadScene("Settings");
    }
    public void GoToGachapon()
    {
        starting = false;
        SceneState.Instance.PreviousScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Gachapon");
    }
    public void GoToFreeGift()
    {
        starting = false;
        SceneState.Instance.PreviousScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("FreeGift");
    }
    public void GoToShop()
    {
        starting = false;
        SceneState.Instance.PreviousScene = SceneManager.GetActiveScene().name;
        SceneManager.LoadScene("Shop");
    }

}
