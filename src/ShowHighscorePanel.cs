/*
 * While the game is in the Dead state, opens a highscore panel when the run's steps beat the
 * previous personal best. The panel is registered with the shared dialog tracker, so closing it
 * goes through one path. A button can instead close the panel and start play with the tutorial.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class ShowHighscorePanel : MonoBehaviour {

    public GameObject mHighscorePanel;
    public Text mHighscoreText;
    public int mMinScore;
    public bool mPanelShown;
	
	// Update is called once per frame
	public void Update () {

	    if(FSM.Instance.CurrentState==GameState.Dead&&!mHighscorePanel.activeInHierarchy)
        {
            CheckForShowingHighscorepanel();
        }
	}

    public void CloseHighscorePanel()
    {
        CurrentOpenDialog.Instance.CloseOpenDialog(mHighscorePanel);  
    }

    public void CheckForShowingHighscorepanel()
    {

        // All four conditions must hold. With an old best of 40, a min score of 50 and 55 steps,
        // the panel opens. An old best of 0 never triggers it, and mPanelShown limits it to one
        // showing per component.
        if (Points.Instance.Steps > AnalyticsManager.Instance.mOldPersonalHighscore && AnalyticsManager.Instance.mOldPersonalHighscore > 0 && Points.Instance.Steps>mMinScore && !mPanelShown)
        {
            CurrentOpenDialog.Instance.SetOpenDialog(
                mHighscorePanel,
                () => mHighscorePanel.SetActive(false));
            mHighscorePanel.SetActive(true);
            mPanelShown = true;
            mHighscoreText.text = string.Format(LanguageManager.Instance.GetTextValue("Text.Highscore2"), Points.Instance.Steps);
           
        }
        
    }

    public void ClosePanelAndPlay()
    {
        CloseHighscorePanel();
        Object.FindObjectOfType<MainMenuScript>().StartPlayingWithTutorial();
    }
}
