using UnityEngine;

/// <summary>
/// Writes the game's messages to the engine's log.
/// </summary>
public class Logger
{
    public static void Log(object message)
    {
        Debug.Log(message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
    }
}
