/*
 * Logging bridge: the game's trace lines go to the log.
 */
using UnityEngine;

public static class AndroidAgent
{
    public static void log(string message)
    {
        Debug.Log(message);
    }
}
