/*
 * Msg joins its parts with no separator, and LogError passes the text to Unity's error log.
 */
using UnityEngine;

public static class ZGLog
{
	public static string Msg( params string[] parts )
	{
		return string.Concat(parts);
	}

	public static void LogError( string message )
	{
		Debug.LogError(message);
	}
}
