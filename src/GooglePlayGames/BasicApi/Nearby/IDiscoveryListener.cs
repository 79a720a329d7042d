using GooglePlayGames;
using GooglePlayGames.BasicApi.Nearby;

namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Discovery listener for discovering advertising instances.
	/// </summary>
	public interface IDiscoveryListener
	{
		/// <summary>
		/// Raised when an endpoint is discovered.
		/// </summary>
		/// <param name="discoveredEndpoint">The details of the discovered endpoint</param>
		void OnEndpointFound(EndpointDetails discoveredEndpoint);

		/// <summary>
		/// Raises when a previously discovered endpoint is lost.
		/// </summary>
		/// <param name="lostEndpointId">The endpoint identifier of the
		/// endpoint that was lost</param>
		void OnEndpointLost(string lostEndpointId);
	}
}
