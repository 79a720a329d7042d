/*
 * Lists video capture modes, file or stream, with -1 for unknown.
 */
using UnityEngine;


namespace GooglePlayGames.BasicApi
{
	public enum VideoCaptureMode
	{
		Unknown = -1,
		
		File = 0,
		
		Stream = 1,
	}
}
