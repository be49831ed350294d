/*
 * Holds one static list shared by all instances. Each enabled TimerCenter calls Update on every
 * registered Timer once per frame, in the order the Timers were added.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerCenter : MonoBehaviour
{
    private static List<Timer> timers = new List<Timer>();
    public static void AddTimer(Timer timer)
    {
        timers.Add(timer);
    }

    public static void RemoveTimer(Timer timer)
    {
        timers.Remove(timer);
    }
    private void Update()
    {
        if (timers.Count > 0)
            {
                for (int i = 0; i < timers.Count; i++)
                {
                    timers[i].Update();
                }
            }
    }
}
