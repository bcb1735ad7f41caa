/*
 * Pausing sets Time.timeScale to 0; unpausing and SetTimeNormal set it back to 1.
 */
using UnityEngine;

public static class TimeScale
{
    public static void SetPause(bool isPause)
    {
        Time.timeScale = isPause ? 0 : 1;
    }

    public static void SetTimeNormal()
    {
        Time.timeScale = 1;
    }
}
