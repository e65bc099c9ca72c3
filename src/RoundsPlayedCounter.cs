/// <summary>
/// Rounds and hops since the last rewarded video; the ad hint shows once either limit is reached.
/// </summary>
public static class RoundsPlayedCounter
{
	public static int mRoundsPlayed;
	public static int mRoundsToPlay = 5;
	public static int mCurrentHops;
	public static int mMaxHops = 500;

	/// <summary>
	/// The next hint comes five rounds from now.
	/// </summary>
	public static void SetRoundsToPlay()
	{
		mRoundsToPlay = mRoundsPlayed + 5;
		mCurrentHops = 0;
	}
}
