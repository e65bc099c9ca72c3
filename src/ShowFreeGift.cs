/*
 * Shows a countdown to the next free gift and enables the gift button once that moment arrives.
 * The moment is stored in PlayerPrefs under a key that SpawnFreeGifts overwrites when a gift is
 * redeemed. It is read only in Start, so a new time takes effect the next time this component
 * starts. The button is hidden entirely while the options, test-play or social media panel is
 * open.
 */
using SmartLocalization;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class ShowFreeGift : MonoBehaviour {

    public GameObject mFreeGiftButton;
    public Image mFreeGiftPanelImage;

    public GameObject mOptions;
    public GameObject mTestPlay;
    public GameObject mSocialMediaPanel;

    public Text mTimeText;

    public string mNextFreeGift;
    public DateTime mTime;
    [Range(0, 1)]
    public float mAlpha=0.8f;

    // Use this for initialization
    void Start () {

        // The notification manager is initialized here, before the first-run reminder below is
        // scheduled.
        UTNotifications.Manager.Instance.Initialize(false, 0, false);
        if (null == mTimeText)
        {
            mTimeText = mFreeGiftButton.GetComponentInChildren<Text>();
        }
        
        // The key is missing only before any next-gift time has been saved, which is the first
        // run. In that case a repeating reminder with id 2 is scheduled for 600 seconds from now,
        // matching the 10-minute default below, and repeats every 3600 seconds.
        if (!PlayerPrefs.HasKey("mNextFreeGift"))
        {
            UTNotifications.Manager.Instance.ScheduleNotificationRepeating(
            600, (3600),
            LanguageManager.Instance.GetTextValue("Notification.FreeGiftTitle"),
            LanguageManager.Instance.GetTextValue("Notification.FreeGiftText"),
             2, null, "freegift");
        }

        // The value is read with a default and written straight back, so the first-run default of
        // now plus 10 minutes is persisted and later launches count toward the same moment.
        mNextFreeGift = PlayerPrefs.GetString("mNextFreeGift",DateTime.Now.AddMinutes(10).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("mNextFreeGift",mNextFreeGift);
        // The stored string is written and parsed in the invariant culture's DateTime format.
        mTime = DateTime.Parse(mNextFreeGift, CultureInfo.InvariantCulture);
    
	}
	
	// Update is called once per frame
	void LateUpdate () {

        if (!mOptions.activeInHierarchy&&!mTestPlay.activeInHierarchy&&!mSocialMediaPanel.activeInHierarchy)
        {
            mFreeGiftButton.SetActive(true);
            if (((mTime - DateTime.Now).TotalSeconds <= 1))
            {
                // The interactable check makes the alpha change happen once per transition. With
                // mAlpha 0.8, dimming takes alpha 1.0 to 0.8, and dividing here brings 0.8 back to
                // 1.0.
                if (!mFreeGiftButton.GetComponent<Button>().interactable)
                {
                    mFreeGiftButton.GetComponent<Button>().interactable = true;
                    mFreeGiftPanelImage.color = new Color(mFreeGiftPanelImage.color.r, mFreeGiftPanelImage.color.g, mFreeGiftPanelImage.color.b, mFreeGiftPanelImage.color.a * (1/mAlpha));
                }

                mTimeText.text = String.Empty;
            }
            else
            {
                if (mFreeGiftButton.GetComponent<Button>().interactable)
                {
                    mFreeGiftButton.GetComponent<Button>().interactable = false;
                    mFreeGiftPanelImage.color = new Color(mFreeGiftPanelImage.color.r, mFreeGiftPanelImage.color.g, mFreeGiftPanelImage.color.b, mFreeGiftPanelImage.color.a * mAlpha);
                }
                var diff = mTime - DateTime.Now;
                // Each field is zero-padded to two digits, so 1 h 5 min 3 s shows as 01:05:03.
                // Only the Hours component is used, so whole days are not shown.
                var hours = diff.Hours < 10 ? "0" + diff.Hours : diff.Hours.ToString();
                var minutes = diff.Minutes >= 10 ? diff.Minutes.ToString() : "0" + diff.Minutes;
                var seconds = diff.Seconds >= 10 ? diff.Seconds.ToString() : "0" + diff.Seconds;
                mTimeText.text = hours + ":" + minutes + ":" + seconds;
            }
        }
        else
        {
            mFreeGiftButton.SetActive(false);
        } 
	}
}
