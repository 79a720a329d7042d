using GooglePlayGames;
using GooglePlayGames.BasicApi;


namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The time span of interest to get scores.
	/// </summary>
	public enum LeaderboardTimeSpan
	{
		/// <summary>
		/// Starts at 1; a zero value is not a valid time span.
		/// </summary>
		Daily = 1,
		Weekly = 2,
		AllTime = 3
	}
}
