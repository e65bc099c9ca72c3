/*
 * Keeps one scene-persistent score holder for round steps and coins, with coins saved in
 * PlayerPrefs under "Coins", which starts at 48.
 */
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

public class Points : MonoBehaviour {

	public static Points Instance;

	private int mSteps;
	public int Steps {
		get{
			return mSteps;
		}
	}

	public int mCoins;
	public int Coins {
		get{
			return mCoins;
		}
	}

	private int mRoundCoins;
	public int RoundCoins {
		get{
			return mRoundCoins;
		}
		set{
			mRoundCoins = value;
		}
	}

	public int mGachaponCost;

	public LeaderboardScoreData mHighscoreData;

	void Awake()
	{
		if (Instance)
		{
			// A later duplicate destroys itself, so the first instance and its counts survive
			// scene loads.
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;

			mSteps = 0;
			mCoins = PlayerPrefs.GetInt("Coins", 48);
		}
	}

	public void Reset()
	{



		mSteps = 0;
		AnalyticsManager.Instance.mRoundHops = 0;
	}

	public void IncreaseStep()
	{
		mSteps++;
		AnalyticsManager.Instance.mRoundHops++;

	}

	public void AddCoins(int amount)
	{
		// The animation fires only when the total crosses 60 upward. For example, 55 + 10 triggers
		// it, but 60 + 5 does not.
		if (mCoins < 60 && mCoins + amount >= 60 && FindObjectOfType<PointImageAnimator>() != null) {
			FindObjectOfType<PointImageAnimator>().Play();
		}
		mCoins = mCoins + amount;
		// Only sets the value, without calling PlayerPrefs.Save.
		PlayerPrefs.SetInt("Coins", Coins);

		// Only positive amounts reach ToUInt32 and the Play Games event.
		if (amount > 0) {
			if (Social.localUser.authenticated)
			{
				GooglePlayGames.PlayGamesPlatform.Instance.Events.IncrementEvent(
					"GPGS_EVENT_COINS_ID", Convert.ToUInt32(amount));
			}
		}
	}

}
