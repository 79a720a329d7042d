using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	///  A client to interact with event interfaces on Google play Games.
	/// </summary>
	public interface IEventsClient
	{
		/// <summary>
		/// Fetches metadata about all events defined for this game
		/// </summary>
		/// <param name="source">The source of data (cache, network, etc).</param>
		/// <param name="callback">The callback to invoke when the
		/// result is complete.</param>
		void FetchAllEvents(DataSource source,
			Action<ResponseStatus, List<IEvent>> callback);

		/// <summary>
		/// Retrieves the metadata about the event with the given ID.
		/// </summary>
		/// <param name="eventId">Identifier for the event whose data
		/// is being requested.</param>
		/// <param name="callback">Called when the operation completes.</param>
		void FetchEvent(DataSource source, string eventId,
			Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Increments the event with the given ID by the specified
		/// amount.
		/// </summary>
		/// <param name="eventId">The event identifier.</param>
		/// <param name="stepsToIncrement">Steps to increment.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
