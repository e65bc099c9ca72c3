/*
 * Copies the total hops, average hops and personal best from the analytics manager into three
 * labels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowPlayerStats : MonoBehaviour {

    public Text mTotalHopsText;
    public Text mAverageHopsText;
    public Text mPersonalHighscoreText;
	
	// Update is called once per frame
	void Update () {
        mTotalHopsText.text = AnalyticsManager.Instance.mTotalHops.ToString();
        mAverageHopsText.text = AnalyticsManager.Instance.mAverageHops.ToString();
        mPersonalHighscoreText.text = AnalyticsManager.Instance.mPersonalHighscoreHops.ToString();
	}
}
