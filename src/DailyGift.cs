/*
 * Runs a daily reward, keeping the last claim time, the current day index and flags for a pending
 * first gift and a backwards clock in ES2 storage. Start hides every button if the clock flag is
 * set and enables only the button for the stored day. It shows the notification when a full day
 * has passed or the first gift is pending. BtnGift advances the day, stamps the claim time and
 * grants currency by button index.
 */
using UnityEngine;
using SIS;
using UnityEngine.UI;
using System;

public class DailyGift : MonoBehaviour
{

    public long systemTime;
    public long lastTime;
    public long SubTime;

    public GameObject GiftNotification;
    public UnityEngine.UI.Button[] _GiftBtn;

    private DateTime _LastDay;
    private DateTime _NowDay;


    // Use this for initialization
    void Start ()
    {
        CheckHack();
        CheckBtnActive();

        if (CheckLastDay() == true || ES2.Load<bool>("KeyFirstGift") == true)
        {
            GiftNotification.SetActive(true);
        }
        else
        {
            GiftNotification.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    /// <summary>
    /// Takes the pressed button's index and does nothing unless a whole day has passed or the first
    /// gift is pending.
    /// </summary>
    public void BtnGift(int NumBtn)
    {
        if (CheckLastDay() == true || ES2.Load<bool>("KeyFirstGift") == true)
        {
            int Numday = ES2.Load<int>("KeyDayGift");
            Debug.Log("ngoaisadasd");
            // The day index cycles through 0 to 6: a claim at day 5 stores 6, and a claim at day 6
            // stores 0.
            if (Numday < 6)
            {
                Debug.Log("eedfdf");
                int i = ES2.Load<int>("KeyDayGift");
                i++;
                ES2.Save(i, "KeyDayGift");
                Debug.Log(ES2.Load<int>("KeyDayGift"));
                Debug.Log(i + "dfdf");
            }
            else
            {
                ES2.Save(0, "KeyDayGift");
            }
            // Once this stamp is saved, CheckLastDay returns false until another full day passes.
            ES2.Save(DateTime.Now, "KeyLastDay");
            ES2.Save(false, "KeyFirstGift");
            CheckBtnActive();
            GiftNotification.SetActive(false);
            switch (NumBtn)
            {
                case 0:
                    DBManager.IncreaseFunds("coins", 400);
                    break;
                case 1:
                    DBManager.IncreaseFunds("coins", 400);
                    break;
                case 2:
                    DBManager.IncreaseFunds("coins", 500);
                    break;
                case 3:
                    DBManager.IncreaseFunds("gems", 50);
                    break;
                case 4:
                    DBManager.IncreaseFunds("coins", 500);
                    break;
                case 5:
                    DBManager.IncreaseFunds("coins", 500);
                    break;
                case 6:
                    DBManager.IncreaseFunds("gems", 100);
                    break;
            }
        }
      
    }

    public bool CheckLastDay()
    {
        _LastDay = ES2.Load<DateTime>("KeyLastDay");
        _NowDay = DateTime.Now;
        double _TotalDay = (_NowDay - _LastDay).TotalDays;
        // The cast truncates toward zero: 1.5 days gives 1, a new day; -0.3 gives 0 and goes
        // unflagged; -1.2 gives -1 and sets the clock flag.
        int _TotalIntDay = (int)_TotalDay;
        if (_TotalIntDay >=1)
        {           
            return true;
        }
        else if(_TotalIntDay < 0)
        {
            ES2.Save(true, "KeyHackTime");
        }
        return false;
    }

    private void CheckBtnActive()
    {
        int _Day = ES2.Load<int>("KeyDayGift");
        Debug.Log(_Day);
        // Only the button whose index equals the stored day stays clickable.
        for (int i = 0; i < _GiftBtn.Length; i++)
        {
            if(i == _Day)
            {
                _GiftBtn[i].interactable = true;
            }
            else
            {
                _GiftBtn[i].interactable = false;
            }
        }
    }

    private void CheckHack()
    {
        if(ES2.Load<bool>("KeyHackTime") == true)
        {
            for (int i = 0; i < _GiftBtn.Length; i++)
            {
                _GiftBtn[i].gameObject.SetActive(false);
            }
        }
    }
}
