using UnityEngine;
using UnityEngine.Advertisements;
using SA.Common.Pattern;

/// <summary>
/// Shows the game's ads through the ad services, and only while "KeyAds" is saved true: buying
/// remove_ads saves it false.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public static AdsManager _Instance;

    void Awake()
    {
        _Instance = this;
    }

    bool IsAdsOn()
    {
        return ES2.Load<bool>(keyEs2.KeyAds);
    }

    public void LoadFullAds()
    {
        if (IsAdsOn())
        {
            Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
        }
    }

    public void ShowAdmobBanner()
    {
        if (IsAdsOn())
        {
            Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
        }
    }

    public void ShowUnityAds()
    {
        if (IsAdsOn() && Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
