using UnityEngine;

/// <summary>
/// The project's logging entry, handed on to Debug.
/// </summary>
public static class CDebug
{
    public static void Log(object message, Object context = null)
    {
        Debug.Log(message, context);
    }

    public static void LogError(object message, Object context = null)
    {
        Debug.LogError(message, context);
    }
}
