// Stand-in for the ad service's plug-in (not the service): it shows no ad, but says that an
// interstitial ad is shown and counts them.
public static class AdmobVNTIS_Interstitial
{
    public static int shown;

    public static void _showInterstitial()
    {
        shown++;
        System.Console.WriteLine("ad: an interstitial ad is shown");
    }
}
