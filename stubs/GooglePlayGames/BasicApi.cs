// Sign-in service stand-in for GooglePlayGames: the configuration builder and the BasicApi types
// that src/ names.
namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}

	// Only named by a field (Points.mHighscoreData); no call loads one.
	public class LeaderboardScoreData
	{
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	// Only a using names this namespace.
	internal class SavedGamePlaceholder
	{
	}
}
