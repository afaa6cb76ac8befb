// Stand-in for the native ad SDK's bridge (the external ad interface), an ad service that is not
// rebuilt. It answers every ad with the result the host sets, "Failed" until a caller changes it,
// through UnityAdsManager.instance.OnKJADCallBack. It calls the scripts, so it builds with them.
public class receiveObj
{
    public static receiveObj Instance = new receiveObj();
    public string result = "Failed";

    public void showInterstitialAd()
    {
        UnityAdsManager.instance.OnKJADCallBack("Interstitial", result);
    }

    public void ShowRewardVideoAd()
    {
        UnityAdsManager.instance.OnKJADCallBack("Reward", result);
    }
}
