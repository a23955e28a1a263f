/*
 * Sets up the start screen. On first launch it saves every stored setting with its default value;
 * on Start it fixes the frame rate and time scale and shows the starter pack button only while
 * KeyStartedPack is false.
 */
using UnityEngine;
using es2enums;
using MadLevelManager;

public class StartScript : MonoBehaviour {
    public GameObject StartPackBtn;
    public static StartScript Instant;
	// Use this for initialization

    void Awake()
    {
        Instant = this;
        // KeyAds marks that the defaults were written. All keys below are saved only when it is
        // missing, so a key added here later never reaches an install that already has KeyAds.
        if (ES2.Exists("KeyAds"))
        {
            Debug.Log("trog");
        }
        else
        {
            Debug.Log("ngoai");
            ES2.Save(true, "KeyAds");
            ES2.Save(1, "KeyAudio");
            ES2.Save(false, "KeyRate");
            ES2.Save(0, "KeyCharacter");
            ES2.Save(0, "KeyTrail");
            ES2.Save(3, "KeyLive");
            ES2.Save(false, "KeyDeadMode");
            ES2.Save(3, "KeyDeadModeLive");
            ES2.Save(0, "KeyCurrentLevel");
            ES2.Save(true, "KeyTutorial");
            ES2.Save(0, "KeyGem");
            ES2.Save(0, "KeyGold");
            ES2.Save(string.Empty, "KeyLastScreen");

            ES2.Save(20f, "KeyInvi");
            ES2.Save(0.75f, "keyNemTieu");
            ES2.Save(16f, "KeyDash");
            ES2.Save(0, "KeyNumPlay");
            ES2.Save(false,"KeyCollectGift");
            ES2.Save(0, "KeyDayGift");
            ES2.Save(false, "KeyStartedPack");
            // Both dates record local time at first launch.
            ES2.Save(System.DateTime.Now, "KeyLastDay");
            ES2.Save(System.DateTime.Now, "KeyStartDay");
            ES2.Save(true, "KeyFirstGift");
            ES2.Save(false, "KeyHackTime");
        }
    }

    void Start()
    {
        Application.targetFrameRate = 60;
        Time.timeScale = 1;
        if (ES2.Load<bool>("KeyStartedPack") == true)
        {
            StartPackBtn.SetActive(false);
        }
        else
        {
            StartPackBtn.SetActive(true);
        }
    }
    #region
    void CheckStartTime()
    {
        // Logs the time since KeyLastDay: day holds seconds, time holds minutes and timeHr holds
        // days, so 90 seconds elapsed logs 0, 1 and 90.
        System.DateTime StartTimed = ES2.Load<System.DateTime>("KeyLastDay");
        System.DateTime CrrTimed = System.DateTime.Now;
        Debug.Log("start time " + ES2.Load<System.DateTime>("KeyLastDay"));
        double day = (CrrTimed - StartTimed).TotalSeconds;
        double time = (CrrTimed - StartTimed).TotalMinutes;
        double timeHr = (CrrTimed - StartTimed).TotalDays;
        Debug.Log((int)timeHr + " ngay " + (int)time + " phut - " + (int)day + " Giay"); 
    }
    #endregion
	// Update is called once per frame
	void Update () {
	
	}
    public void HideStartpackBtn()
    {
        StartPackBtn.SetActive(false);
    }
}
