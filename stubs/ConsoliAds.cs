// Stand-in for the ConsoliAds ad SDK, not the SDK: it shows no ad and says which interstitial was asked for.
public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int index) => UnityEngine.EngineHost.log.Add($"ad: interstitial {index} asked for (no ad shown)");
}
