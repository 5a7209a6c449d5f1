using UnityEngine;

/// <summary>
/// The game's log switch: with EnableLog set, messages go to Unity's log.
/// </summary>
public static class Debuger
{
    public static bool EnableLog = true;

    public static void Log(string message)
    {
        if (EnableLog)
        {
            Debug.Log(message);
        }
    }

    public static void LogError(string message)
    {
        if (EnableLog)
        {
            Debug.LogError(message);
        }
    }
}
