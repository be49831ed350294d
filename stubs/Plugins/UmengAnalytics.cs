// Stand-in for the Umeng analytics SDK (Umeng.Analytics): nothing is sent; each call is logged.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void Start()
        {
            Debug.Log("Umeng.Analytics.Start");
        }

        public static void SetLogEnabled(bool value)
        {
            Debug.Log("Umeng.Analytics.SetLogEnabled " + value);
        }
    }
}
