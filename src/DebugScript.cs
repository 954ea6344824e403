/*
 * Thin static wrapper that passes a message on to Unity's Debug.Log.
 */
using UnityEngine;

public static class DebugScript
{
    public static void Log(string s)
    {
        Debug.Log(s);
    }
}
