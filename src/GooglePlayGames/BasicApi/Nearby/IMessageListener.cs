using GooglePlayGames;
using GooglePlayGames.BasicApi.Nearby;

namespace GooglePlayGames.BasicApi.Nearby
{
	/// <summary>
	/// Callback interface invoked when a message event occurs.
	/// </summary>
	public interface IMessageListener
	{
		/// <summary>
		/// Message was received from the specified remote endpoint.
		/// </summary>
		/// <param name="remoteEndpointId">The remote endpoint identifier the message was sent from.</param>
		/// <param name="data">The data that was sent from the remote endpoint.</param>
		/// <param name="isReliableMessage">Will be true when the message is a reliable message.  
		/// Is false if the message was sent as an unreliable message</param>
		void OnMessageReceived(string remoteEndpointId, byte[] data,
			bool isReliableMessage);

		/// <summary>
		/// Called when a remote endpoint is disconnected.
		/// </summary>
		/// <param name="remoteEndpointId">The remote endpoint identifier that was disconnected.</param>
		void OnRemoteEndpointDisconnected(string remoteEndpointId);
	}
}
