// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: it prints what it is asked
// and reports every shown ad as finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string appId) => Debug.Log("Ads: initialize " + appId);
        public static bool IsReady(string placementId = null) => true;

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            Debug.Log("Ads: show " + (placementId ?? "video"));
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
