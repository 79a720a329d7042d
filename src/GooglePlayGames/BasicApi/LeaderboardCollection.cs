using GooglePlayGames;
using GooglePlayGames.BasicApi;


namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Possible collection types to retrieve
	/// </summary>
	public enum LeaderboardCollection
	{
		/// <summary>
		/// Values start at 1, so default(LeaderboardCollection) names no member.
		/// </summary>
		Public = 1,
		Social = 2
	}
}
