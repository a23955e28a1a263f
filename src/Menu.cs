using UnityEngine;

/// <summary>
/// class Controler Menu
/// </summary>
public class Menu : MonoBehaviour {
	// Use this for initialization
	void Start () {
        string TrackingId_Google = string.Empty;

        // The tracker is started with an empty tracker ID.
        SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
        SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SetTrackerID(TrackingId_Google);

        // Time.time is seconds since startup, cut to a whole number.
        SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendTiming("Time Open App:", (long)Time.time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void ClickPlay(){
        Application.LoadLevelAsync("SelectMap");
    }
}
