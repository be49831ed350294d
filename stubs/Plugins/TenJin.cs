// Stand-in for the Tenjin attribution SDK wrapper (TenJin, a MonoSingleton): nothing is sent; each event is
// logged and kept in SentEvents.
using System.Collections.Generic;
using MyFramework;
using UnityEngine;

public class TenJin : MonoSingleton<TenJin>
{
    public static readonly List<(int eventType, int value)> SentEvents = new List<(int eventType, int value)>();

    public void SendEvent(int eventType, int value)
    {
        SentEvents.Add((eventType, value));
        Debug.Log("TenJin SendEvent " + eventType + " " + value);
    }
}
