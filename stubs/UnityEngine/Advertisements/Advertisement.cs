// Stand-in for the Unity Ads service: initialising only says so; no ad is ever shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string appId, bool testMode)
        {
            Console.WriteLine("Ads: initialise " + appId);
        }
    }
}
