// Stand-in for the Chartboost ad service: a singleton whose calls only say what ad was asked for.
using System;

public class UniversalChartboostManager
{
    public static readonly UniversalChartboostManager instance = new UniversalChartboostManager();

    public void ShowInterstitial(string location)
    {
        Console.WriteLine("Ads: interstitial at " + location);
    }

    public void ShowMoreApps(string location)
    {
        Console.WriteLine("Ads: more apps at " + location);
    }
}
