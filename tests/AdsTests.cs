/*
 * Checks the ad manager's callbacks, panel messages and rewards in two ways: through the stubbed
 * bridge, whose answer each test sets in receiveObj.Instance.result, and through the single Unity
 * Ads listener the manager registers. Ads loads a scene, builds a reward panel, a luck wheel and a
 * manager with their UI parts, and runs a frame so they start. The tests then read the outcome
 * from the panel's text, the wheel's buttons, PlayerPrefs and GameManager's spawn points.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests : EngineTest
{
    /// <summary>The reward popup, the luck wheel and the ad manager, started in the given scene.</summary>
    static UnityAdsManager Ads(int scene, string result)
    {
        SceneManager.LoadScene(scene);
        // A load only takes effect as the frame ends, when root objects not kept by
        // DontDestroyOnLoad are destroyed. This frame therefore has to run before anything is
        // built here, or the new objects would go with the old scene.
        Engine.Frame();
        receiveObj.Instance.result = result;
        PanelReward panel = Make<PanelReward>();
        panel._panelReward = panel.gameObject;
        panel.txt_title = Make<Text>();
        panel.txt_com = Make<Text>();
        panel.txt_btnTxt = Make<Text>();
        LuckWheelTimer wheel = Make<LuckWheelTimer>();
        wheel._spinButton = Make<Button>();
        // Starts off so that a watched wheel ad can be seen turning it on.
        wheel._spinButton.interactable = false;
        wheel._watchAds = Make<Button>();
        UnityAdsManager ads = Make<UnityAdsManager>();
        Engine.Frame();
        return ads;
    }

    [Fact]
    public void AdResultsRunCallbacksAndShowMessages()
    {
        UnityAdsManager ads = Ads(1, "VideoComplete");
        int rewards = 0, interstitials = 0;
        ads.ShowRewardedVideo(() => rewards++, "reward given");
        Assert.Equal("reward given", PanelReward.Instance.txt_com.text);
        ads.ShowInterstitialAd(() => interstitials++);
        receiveObj.Instance.result = "Skipped";
        ads.ShowInterstitialAd(() => interstitials++);
        // A skipped interstitial still runs its callback, so interstitials ends at 2. Of the three
        // rewarded videos, only the first, answered VideoComplete, runs its callback, so rewards
        // ends at 1.
        ads.ShowRewardedVideo(() => rewards++);
        Assert.Equal("未完成视频观看，获取奖励失败。", PanelReward.Instance.txt_com.text);
        receiveObj.Instance.result = "Failed";
        ads.ShowRewardedVideo(() => rewards++);
        Assert.Equal("广告获取失败，请稍后获取", PanelReward.Instance.txt_com.text);
        Assert.Equal(1, rewards);
        Assert.Equal(2, interstitials);
    }

    [Fact]
    public void AWatchedWheelAdEnablesTheSpinOnceAndIsRememberedLater()
    {
        UnityAdsManager ads = Ads(1, "VideoComplete");
        Assert.True(LuckWheelTimer.Instance._watchAds.gameObject.activeSelf);
        ads.WheelSpinAd();
        Assert.True(LuckWheelTimer.Instance._spinButton.interactable);
        Assert.False(LuckWheelTimer.Instance._watchAds.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SpinShowed"));
        LuckWheelTimer.Instance._spinButton.interactable = false;
        // A plain rewarded video, not started from the wheel, must leave the spin button off even
        // when the ad is watched.
        ads.ShowRewardedVideo();
        Assert.False(LuckWheelTimer.Instance._spinButton.interactable);
        // PlayerPrefs lives in memory and a scene load does not clear it, so the SpinShowed mark
        // keeps the new wheel's watch button hidden although ads now fail.
        Ads(1, "Failed");
        Assert.False(LuckWheelTimer.Instance._watchAds.gameObject.activeSelf);
    }

    [Fact]
    public void TheBattlesWatchAdButtonPaysSpawnPointsOnceInSceneTwoOnly()
    {
        Ads(2, "VideoComplete");
        GameManager game = Make<GameManager>();
        game._spawnPointsText = Make<Text>();
        game._spawnPoints = 50;
        game.WatchAd();
        // A second rewarded video without WatchAd pays nothing: 50 plus the 200 from the one
        // WatchAd leaves 250.
        UnityAdsManager.instance.ShowRewardedVideo();
        Assert.Equal(250, game._spawnPoints);
        // The text shows the new total only after a frame has run.
        Engine.Frame();
        Assert.Equal("250", game._spawnPointsText.text);
        Ads(1, "VideoComplete");
        game = Make<GameManager>();
        game.WatchAd();
        Assert.Equal(0, game._spawnPoints);
    }

    [Fact]
    public void ASecondManagerDestroysItselfAndTheBannerShowsOnceInitialized()
    {
        UnityAdsManager first = Ads(1, "Failed");
        UnityAdsManager second = Make<UnityAdsManager>();
        // Destroy only queues the object, so a frame must end before the duplicate compares equal
        // to null.
        Engine.Frame();
        Assert.True(second == null);
        Assert.Same(first, UnityAdsManager.instance);
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(first.Banner, Advertisement.Banner.shownPlacement);
        Assert.Equal(BannerPosition.TOP_CENTER, Advertisement.Banner.position);
    }

    [Fact]
    public void UnityAdsListenerRewardsOnlyFinishedAds()
    {
        UnityAdsManager ads = Ads(1, "Failed");
        GameManager game = Make<GameManager>();
        // The message given here is what the panel shows later, once the listener reports the
        // rewarded placement as finished.
        ads.ShowInterstitialAd(null, "finished");
        IUnityAdsListener listener = Assert.Single(Advertisement.listeners);
        listener.OnUnityAdsDidFinish(ads.Rewarded, ShowResult.Skipped);
        listener.OnUnityAdsDidFinish(ads.Rewarded, ShowResult.Failed);
        Assert.Equal(0, game._spawnPoints);
        listener.OnUnityAdsDidFinish(ads.Rewarded, ShowResult.Finished);
        Assert.Equal(200, game._spawnPoints);
        Assert.Equal("finished", PanelReward.Instance.txt_com.text);
        ads = Ads(0, "Failed");
        // With _spinWheel set, a finished rewarded ad enables the spin button; the second finish
        // below leaves it off, so the flag covers one ad only.
        ads._spinWheel = true;
        Advertisement.listeners[0].OnUnityAdsDidFinish(ads.Rewarded, ShowResult.Finished);
        Assert.True(LuckWheelTimer.Instance._spinButton.interactable);
        LuckWheelTimer.Instance._spinButton.interactable = false;
        Advertisement.listeners[0].OnUnityAdsDidFinish(ads.Rewarded, ShowResult.Finished);
        Assert.False(LuckWheelTimer.Instance._spinButton.interactable);
    }
}
