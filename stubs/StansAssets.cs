// Stand-in for Stan's Assets: the Singleton pattern (SA.Common.Pattern), Google Analytics and
// AdMob for Android, both services: they print what they are asked.
using UnityEngine;

namespace SA.Common.Pattern
{
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        /// <summary>The one in the scene, or a new object that holds it.</summary>
        public static T Instance => FindObjectOfType<T>() ?? (T)new GameObject(typeof(T).Name).AddComponent(typeof(T));
    }
}

public class AndroidGoogleAnalytics : SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking() => Debug.Log("Analytics: start tracking");
    public void SetTrackerID(string trackingId) => Debug.Log("Analytics: tracker id '" + trackingId + "'");
    public void SendTiming(string category, long intervalInMilliseconds) => Debug.Log("Analytics: timing " + category + " " + intervalInMilliseconds);
    public void SendEvent(string category, string action, string label) => Debug.Log("Analytics: event " + category + " " + action + " " + label);
}

public class AndroidAdMobController : SA.Common.Pattern.Singleton<AndroidAdMobController>
{
    public void LoadInterstitialAd() => Debug.Log("AdMob: load interstitial");
    public void ShowInterstitialAd() => Debug.Log("AdMob: show interstitial");
}
