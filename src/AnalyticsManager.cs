using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Persistent singleton with the round's figures and the player's totals, average and highscore.
/// </summary>
public class AnalyticsManager : MonoBehaviour {

	public static AnalyticsManager Instance;

	public int mRoundHops;
	public int mRoundCoins;
	public float mRoundPlayTimeStart;
	public float mRoundPlayTime;
	public float mTimeInMenuStart;
	public float mTimeSpentInMenu;
	public string mKilledBy;

	public int mTotalHops;
	public int mAverageHops;
	public int mPersonalHighscoreHops;
	/// <summary>
	/// The highscore from before the round that is playing or ending, so a beaten one can be told apart.
	/// </summary>
	public int mOldPersonalHighscore;
	private int mRoundsCounted;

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

			mTotalHops = PlayerPrefs.GetInt("TotalHops", 0);
			mRoundsCounted = PlayerPrefs.GetInt("RoundsCounted", 0);
			mPersonalHighscoreHops = PlayerPrefs.GetInt("PersonalHighscoreHops", 0);
			mAverageHops = mRoundsCounted > 0 ? mTotalHops / mRoundsCounted : 0;
		}
	}

	// While a round is played the highscore is the one it may beat: kept until the round is counted.
	void Update()
	{
		if (FSM.Instance.CurrentState == GameState.Playing)
		{
			mOldPersonalHighscore = mPersonalHighscoreHops;
		}
	}

	/// <summary>
	/// Counts a finished round into the totals, average and highscore, saves them and sends the
	/// round's event.
	/// </summary>
	public void AddHops(int hops)
	{
		mTotalHops += hops;
		mRoundsCounted++;
		mAverageHops = mTotalHops / mRoundsCounted;
		mOldPersonalHighscore = mPersonalHighscoreHops;
		if (hops > mPersonalHighscoreHops)
		{
			mPersonalHighscoreHops = hops;
		}

		PlayerPrefs.SetInt("TotalHops", mTotalHops);
		PlayerPrefs.SetInt("RoundsCounted", mRoundsCounted);
		PlayerPrefs.SetInt("PersonalHighscoreHops", mPersonalHighscoreHops);
		PlayerPrefs.Save();

		Analytics.CustomEvent("RoundEnded", new Dictionary<string, object>
		{
			{ "Hops", hops },
			{ "KilledBy", mKilledBy },
			{ "RoundPlayTime", mRoundPlayTime },
			{ "TimeSpentInMenu", mTimeSpentInMenu }
		});
	}
}
