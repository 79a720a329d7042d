using GooglePlayGames;
using GooglePlayGames.BasicApi;


namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Score start presentation type.  Top or Player-centric
	/// </summary>
	public enum LeaderboardStart
	{
		/// <summary>
		/// No member is 0, so an unset LeaderboardStart matches neither.
		/// </summary>
		TopScores = 1,
	    PlayerCentered = 2,
	}
}
