using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Ad helper singleton. It takes results both from the Unity Ads listener and from OnKJADCallBack,
/// which the external ad interface calls with string ids and results.
/// </summary>
public class UnityAdsManager : MonoBehaviour, IUnityAdsListener
{
    #region Variables
        public static UnityAdsManager instance;
        public string gameId = "YOUR_UNITY_GAME_ID";
        public string Interstitial = "Interstitial_Android";
        public string Rewarded = "Rewarded_Android";
        public string Banner = "Banner_Android";
        public bool testMode;
        public bool _spinWheel;
        public bool spinAdShowedOnce;
        public int _spawnPoints,_coins, _buildIndex;
        public GameObject _rewardPanel;
        string tempClickTarget;
        //读取广告后的回调
        //vs:"System"引用了之前添加的"System.Action",System.Action适用于没有传入参数的泛型委托,参数返回void
        System.Action InterstitialCallBack = null;
        System.Action RewardCallBack = null;
    #endregion


    public void DetectSpin()
    {
        // Maps the stored 0 or 1 to spinAdShowedOnce. Any other stored value leaves the field as
        // it was.
        int havePlayed = PlayerPrefs.GetInt("SpinShowed");
        if(havePlayed == 1)
        {
            spinAdShowedOnce = true;
        }
        else if(havePlayed == 0)
        {
            spinAdShowedOnce = false;
        }
    }
    public void SetSpin()
    {
        // The key is seeded only when absent, so a stored 1 survives restarts.
        if(!PlayerPrefs.HasKey("SpinShowed"))
        {
            PlayerPrefs.SetInt("SpinShowed",0);
        }
    }
    public void WheelSpinAd()
    {
        // Marks the next rewarded completion as a wheel spin, so it enables the wheel button and
        // persists SpinShowed.
        _spinWheel = true;
        ShowRewardedVideo();
    }
    #region Initialization left to right
    void Awake()
    {
        // The first instance wins. A later duplicate destroys its own GameObject.
        if(instance != null)
        {
            if(instance != this)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        // The listener is added before Initialize so SDK callbacks reach this object. It is
        // removed again in OnDestroy.
        Advertisement.AddListener(this);
        Advertisement.Initialize(gameId, testMode);
        StartCoroutine(ShowBannerWhenInitialized());
        SetSpin();
        DetectSpin();
        DetectScene();
        // These fixed amounts replace any inspector values. The 200 _spawnPoints is added to
        // GameManager._spawnPoints on each paid completion.
        _coins = 100;
        _spawnPoints = 200;
    }
    void DetectScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        // The index is captured only in Start, so later scene loads do not change it.
        _buildIndex = scene.buildIndex;
    }
    void Update()
    {
        // Runs every frame in scene 1. Once the spin ad has been watched, the watch-ad button is
        // kept hidden.
        if(_buildIndex == 1)
        {
            if(spinAdShowedOnce == true)
            {
                LuckWheelTimer.Instance._watchAds.gameObject.SetActive(false);
            }
        } 
    }
    #endregion

    #region Inter
    //展示广告
    public void ShowInterstitialAd(System.Action action = null, string clickTarget = null)
    {
        // One field serves both ad kinds. A newer request overwrites it before an older callback
        // arrives.
        tempClickTarget = clickTarget;
        //传入回调方法
        InterstitialCallBack = action;
        
        //调用外部广告接口
        receiveObj.Instance.showInterstitialAd();
    }
    //广告是否显示
    public bool CheckAdIsReady()
    {
        // IsReady() without an argument checks the default placement.
        if(Advertisement.IsReady())
        {
            return true;
        }else
        {
            return false;
        }
    }

    #endregion

    #region Video
    //展示广告
    public void ShowRewardedVideo(System.Action successAction = null, string clickTarget = null)
    {
        tempClickTarget = clickTarget;
        //传入回调方法
        RewardCallBack = successAction;
        //调用外部广告接口
        receiveObj.Instance.ShowRewardVideoAd();
    }
    //广告同意后，产生的接口回调
    public void OnKJADCallBack(string surfacingId, string showResult)
    { 
        //完整播放
        if (showResult == "VideoComplete")
        {
            //激励视频
            if (surfacingId.Equals("Reward"))
            {
                //执行奖励回调
                RewardCallBack?.Invoke();
                // Wheel reward: re-enable the spin and persist SpinShowed as 1, so DetectSpin
                // reports it after a restart. The flag is cleared so later rewards pay only their own.
                if(_spinWheel == true)
                {
                    _spinWheel = false;
                    LuckWheelTimer.Instance.enableButton();
                    spinAdShowedOnce = true;
                    PlayerPrefs.SetInt("SpinShowed",1);
                    LuckWheelTimer.Instance._watchAds.gameObject.SetActive(false);
                }
                if(GameManager.boo_WatchAd == true)
                {
                    // Paid in scene 2 only. The flag is cleared before adding, so one completion
                    // pays once.
                    if(_buildIndex == 2)
                    {
                        GameManager.boo_WatchAd = false;
                        GameManager.Instance._spawnPoints += _spawnPoints;
                    }
                }
            }
            //插屏回调得方法
            else if (surfacingId.Equals("Interstitial"))
            {
                //执行插屏回调方法
              InterstitialCallBack?.Invoke();
            }

            if(tempClickTarget != null)
            {
                 //设置成功信息
                PanelReward.Instance.SetMsgInfo("温馨提醒", tempClickTarget);
            }

        }
        else if(showResult == "Skipped")
        {   
           //提前终止，中断
           if(surfacingId.Equals("Interstitial"))
           {
                // A skipped interstitial still runs its callback and returns early. Only other
                // skipped ads show the failure message.
                InterstitialCallBack?.Invoke();
                return;
           }
           PanelReward.Instance.SetMsgInfo("温馨提醒","未完成视频观看，获取奖励失败。","确定");
        }
        else if(showResult == "Failed")
        {
           //设置失败
           PanelReward.Instance.SetMsgInfo("温馨提醒", "广告获取失败，请稍后获取");

        }
    }


      // Implement IUnityAdsListener interface methods:
    public void OnUnityAdsDidFinish(string surfacingId, ShowResult showResult)
    {
        // Define conditional logic for each ad completion status:

         // Reward the user for watching the ad to completion
        if (showResult == ShowResult.Finished) {
            // This message is shown for any finished placement, rewarded or not.
            if (tempClickTarget != null)
            {
                //设置成功信息
                PanelReward.Instance.SetMsgInfo("温馨提醒", tempClickTarget);
            }
             // Reward the user for watching the ad to completion
            if (_buildIndex != 0 || _spinWheel == true)
            {
                // Scene 0 grants only the wheel reward. Scene 1 adds _spawnPoints, e.g. 350 + 200
                // = 550. Other scenes grant nothing here.
                if(_buildIndex == 0)
                {
                    if(_spinWheel == true)
                    {
                        _spinWheel = false;
                        LuckWheelTimer.Instance.enableButton(); 
                        spinAdShowedOnce = true;
                        PlayerPrefs.SetInt("SpinShowed",1);
                        LuckWheelTimer.Instance._watchAds.gameObject.SetActive(false);
                    }
                }
                else if(_buildIndex == 1)
                {
                    Debug.Log("广告结束了吗？"+_spawnPoints.ToString());
                    GameManager.Instance._spawnPoints =GameManager.Instance._spawnPoints + _spawnPoints;
                }
            }
            
        } else if (showResult == ShowResult.Skipped) {
               
            
            // Do not reward the user for skipping the ad

                
        } else if (showResult == ShowResult.Failed) {
            Debug.LogWarning("The ad did not finish due to an error.");

        }
    }

    public void OnUnityAdsReady(string surfacingId) {
        // If the ready Placement is rewarded, show the ad:
        if (surfacingId == Rewarded) {
            // Optional actions to take when the placement becomes ready(For example, enable the rewarded ads button)
        }
    }

    public void OnUnityAdsDidError(string message) {
    }
    public void OnUnityAdsDidStart(string surfacingId) {
        // Optional actions to take when the end-users triggers an ad.
    }

    #endregion
    /// <summary>
    /// Make sure the add is removed when the game stops
    /// </summary>
  public void OnDestroy()
  {
      // Unregisters so the SDK no longer calls into a destroyed object.
      Advertisement.RemoveListener(this);
  }
  #region  Banner    
   IEnumerator ShowBannerWhenInitialized ()
    {
        // Polls every 0.5 s until the SDK is initialized, then shows the banner at top centre.
        while (!Advertisement.isInitialized) {
            yield return new WaitForSeconds(0.5f);
        }
        Advertisement.Banner.Show(Banner);
        Advertisement.Banner.SetPosition(BannerPosition.TOP_CENTER);
    }
    #endregion
}
