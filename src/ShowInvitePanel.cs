/*
 * Opens an invite panel after death once a saved show time has passed, then pushes that time a
 * year ahead. The time lives in PlayerPrefs, and Start persists a default of 12 minutes from first
 * launch. The check runs every frame while the game is in the Dead state and the panel is closed,
 * but only when no overlay panel is open.
 */
using SmartLocalization;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class ShowInvitePanel : MonoBehaviour
{

    public GameObject mInvitePanel;
    public Text mInviteText;
    public Text mInviteText2;
    DateTime mShowTime;
    public GameObject mOptions;
    public GameObject mTestPlay;
    public GameObject mSocialMediaPanel;
    // Use this for initialization

    public void Start()
    {
        // The value is read with a default and written straight back, so the 12-minute default is
        // stored once and survives restarts.
        string timerString = PlayerPrefs.GetString("showInvitePanel", DateTime.Now.AddMinutes(12).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("showInvitePanel", timerString);
        mShowTime = DateTime.Parse(timerString, CultureInfo.InvariantCulture);
    }

    // Update is called once per frame
    public void Update()
    {
        if (FSM.Instance.CurrentState == GameState.Dead && !mInvitePanel.activeInHierarchy)
        {
            CheckForShowingInvitepanel();
        }

    }

    public void CloseInvitePanel()
    {
        CurrentOpenDialog.Instance.CloseOpenDialog(mInvitePanel);
    }


    public void CheckForShowingInvitepanel()
    {
        if (!mOptions.activeInHierarchy && !mTestPlay.activeInHierarchy && !mSocialMediaPanel.activeInHierarchy)
        {
            if (((mShowTime - DateTime.Now).TotalSeconds <= 1))
            {
                CurrentOpenDialog.Instance.SetOpenDialog(
                    mInvitePanel,
                    () => mInvitePanel.SetActive(false));

                mInvitePanel.SetActive(true);
                mInviteText.text = LanguageManager.Instance.GetTextValue("Share.YouLike");
                mInviteText2.text = LanguageManager.Instance.GetTextValue("Share.Invite");
                // Both the in-memory time and the stored string move a year ahead. This keeps both
                // the per-frame check in this session and a later Start from reopening the panel
                // before then.
                mShowTime = DateTime.Now.AddYears(1);
                PlayerPrefs.SetString("showInvitePanel", DateTime.Now.AddYears(1).ToString(CultureInfo.InvariantCulture));
            }
        }
    }

    public void ClosePanelAndPlay()
    {
        CloseInvitePanel();
        FindObjectOfType<MainMenuScript>().StartPlayingWithTutorial();
    }
}
