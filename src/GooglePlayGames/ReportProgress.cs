/*
 * Delegate that reports progress for an id and answers through a boolean callback.
 */
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress,
		Action<bool> callback);
}
