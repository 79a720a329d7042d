using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	///  The visibility of the event.
	/// </summary>
	public enum EventVisibility
	{
		/// <summary>
		/// Starts at 1, so default(EventVisibility) is neither Hidden nor Revealed.
		/// </summary>
		Hidden = 1,

		Revealed = 2
	}
}
