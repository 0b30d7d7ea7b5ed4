// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network here; Show only says so.
using System;

namespace UnityEngine.Advertisements;

public static class Advertisement {
    // An ad is loaded unless a test's own call sets this to false.
    public static bool adLoaded = true;

    public static bool IsReady() { return adLoaded; }

    public static void Show() { Console.WriteLine("Advertisement shows an ad"); }
}
