/*
 * Passes a message straight to Unity's Debug.Log.
 */
using UnityEngine;

public static class MPHelper
{
    public static void DebugLog(string msg)
    {
        Debug.Log(msg);
    }
}
