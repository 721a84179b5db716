/*
 * A plain stand-in of the ad network: it shows nothing, prints what would be shown, and reports
 * the reward of a rewarded video at once to whoever listens.
 */
public class Ads
{
    public event System.Action rewarded;

    public void showInterstitial()
    {
        System.Console.WriteLine("ad: interstitial");
    }

    public void showRewardedVideo()
    {
        System.Console.WriteLine("ad: rewarded video");

        rewarded?.Invoke();
    }
}
