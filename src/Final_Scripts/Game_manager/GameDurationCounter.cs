/*
 * Measures the time since the most recent Awake of any instance, using a static start time.
 */
using UnityEngine;
using System;

public class GameDurationCounter : MonoBehaviour
{
    private static DateTime started;
    
    private void Awake()
    {
        started = DateTime.Now;
    }

    public static TimeSpan Duration()
    {
        return DateTime.Now.Subtract(started);
    }
}
