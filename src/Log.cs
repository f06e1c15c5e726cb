using UnityEngine;

/// <summary>
/// Debug output of the chat library.
/// </summary>
public class Log
{
    public static void debug(string text)
    {
        Debug.Log(text);
    }
}
