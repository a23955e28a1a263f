/*
 * Runs the level's in-game panels and time scale for pause, resume, restart and the main menu. On
 * a win it fills the star text, saves the earned stars and sends the player running right. It then
 * fades a black overlay, shows the complete panel, saves coins and reports the win. A death with
 * no lives left first offers a revive, bought with gold or a rewarded video; deaths after a revive
 * go to game over.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Dev90Lib.Observer;
using SIS;
using MadLevelManager;

public class UIControl : MonoBehaviour
{
		public int StarUnLock;
		/// <summary>
		/// Holds the last total from GetAllStarMap.
		/// </summary>
		int getStar = 0;
		public GameObject PanelPauseGame, PanelViewADS, PanelComplete, PanelGameOver;
		public Image black;
		public Text txtStarEndGame;
		ControlPlayer player;
		Sequence mySequence;
		public Text LevelText;
		/// <summary>
		/// Set false by the first revive; after that, GetEventDie shows game over directly.
		/// </summary>
		bool isShowVideoADS = true;
		string UnityVideoId="YOUR_UNITY_ADS_GAME_ID";
		void Start ()
		{
				Advertisement.Initialize (UnityVideoId);
				txtStarEndGame.text = string.Empty;
				PanelPauseGame.SetActive (false);
				PanelViewADS.SetActive (false);
				PanelGameOver.SetActive (false);
				PanelComplete.SetActive (false);
				black.gameObject.SetActive (false);
				// GetEventWin and GetEventDie run when these events are posted.
				this.RegisterListener (EventID.MissionComplete, GetEventWin);
				this.RegisterListener (EventID.PlayerDie, GetEventDie);

				//==Ẩn hiện Chế độ LiveOnly= nếu ở chế độ này
				if (ES2.Load<bool> ("KeyDeadMode")) {
						LevelText.text = "Dead Mode\n" + MadLevelManager.MadLevel.currentLevelName;
				} else {
						LevelText.text = MadLevelManager.MadLevel.currentLevelName;
				}

				player = ControlPlayer.Instance;
    
				player.BonuesGold (0);
                
		
		}

		void Update ()
		{
	
		}

        public void ShowRewardedAd()
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                ControlPlayer._adsNum = 0;
                // Only a Finished result grants the revive, through WatchVideoADS; skipped or
                // failed ads only log.
                var options = new ShowOptions { resultCallback = HandleShowResult3 };
                Advertisement.Show("rewardedVideo", options);
            }
        }

        void HandleShowResult3(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");
                    WatchVideoADS();
                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }

        void GetEventWin (Component component, object data)
		{
				if (player.numStar <= 0) {
						txtStarEndGame.text = "0/3";
				}
		
				// The text caps at three: numStar 5 shows "3/3" and numStar 2 shows "2/3".
				if (player.numStar >= 3) {
						txtStarEndGame.text = "3/3";
				} else {
						txtStarEndGame.text = player.numStar + "/3";
				}
				// Stars are saved cumulatively as booleans on the current level, so two stars set
				// star_1 and star_2.
				if (player.numStar == 1) {
						EarnStar ("star_1");
				}
				if (player.numStar == 2) {
						EarnStar ("star_1");
						EarnStar ("star_2");
				}
				if (player.numStar >= 3) {
						EarnStar ("star_1");
						EarnStar ("star_2");
						EarnStar ("star_3");
				}
				player.isControl = false;
				player.isControl = true;
				player.StatusMove = TypeMove.MoveRight;
				player.ClickMoveRight = true;
				if (player.OldTypeAnim == "ClingToTheWall" && !player.isRayRight) {
						player.SetAnim ("AnimJump");
				}
				if (player.OldTypeAnim == "AnimIdle") {
						player.SetAnim ("AnimRun");
				
				}
				// A player clinging to the wall keeps its move vector; otherwise the vector is
				// turned to the right.
				if (player.OldTypeAnim != "ClingToTheWall") {
						player.ChangeVectorMove (TypeMove.MoveRight);
				}
		
				// Waits 1 second, fades the overlay, then ShowPanelWin runs.
				StartCoroutine (DelayPanelWin ());

				// The count runs after EarnStar, so it includes this level's stars; with
				// StarUnLock 10 and a total of 9, the level stays uncompleted.
				int p = GetAllStarMap ();
				if (p >= StarUnLock) {
						MarkLevelCompleted ();
				}
		}

		public void PauseGame ()
		{
				PanelPauseGame.SetActive (true);
				// A time scale of 0 freezes scaled-time movement and coroutine waits while paused.
				Time.timeScale = 0f;
		}


		public void ResumeGame ()
		{
		// Resume and restart run the game at 1.6 times speed; MainMenu sets it back to 1.
		Time.timeScale = 1.6f;
				PanelPauseGame.SetActive (false);
		}


		public void RestartGame ()
		{
				Time.timeScale = 1.6f;
				string Level = Application.loadedLevelName;
				Application.LoadLevel (Level);
		}


		public void Setting ()
		{
		}


		Tweener AlphaImage (Image _img, float _alpha, float _time)
		{
				return _img.DOFade (_alpha, _time);
		}




		IEnumerator DelayPanelWin ()
		{
		
				yield return new WaitForSeconds (1);
				black.gameObject.SetActive (true);
				mySequence = DOTween.Sequence ();
				// Fades the overlay to alpha 0.8 over 0.8 seconds, and the sequence's completion
				// shows the win panel.
				mySequence.Append (AlphaImage (black, 0.8f, 0.8f));
				mySequence.OnComplete (ShowPanelWin);
		}

		void ShowPanelWin ()
		{
				PanelComplete.SetActive (true);
				black.gameObject.SetActive (false);
        // The player's gold becomes the stored coin balance.
        DBManager.SetFunds("coins", player.numGold);
        postEventWin();
    }

		void GetEventDie (Component component, object data)
		{

		
				// Before any revive, the panel opens only when no lives remain; a death with lives
				// left shows nothing here.
				if (isShowVideoADS) {
						if (player.numLife <= 0) {
								Debug.LogWarning ("Ao Dieu @@");
								PanelViewADS.SetActive (true);
						}
				
				} else {
				
						// Game over in dead mode resets the saved current level to 0 and dead-mode
						// lives to 3.
						if (ES2.Load<bool> ("KeyDeadMode")) {
								ES2.Save<int> (0, "KeyCurrentLevel");
								ES2.Save<int> (3, "KeyDeadModeLive");
						}
						PanelViewADS.SetActive (false);
						PanelGameOver.SetActive (true);
			string Level = Application.loadedLevelName;
        DBManager.SetFunds("coins", player.numGold);
            Debug.Log ("MapName :" + Level);
      }
		}

		public void buyLiveWithMoney ()
		{

				// Needs strictly more than 300 gold, so exactly 300 is refused. The revive adds 2
				// lives and runs CheckDie with TypeNull. It ends the revive offer and then saves
				// the reduced gold.
				if (player.numGold > 300) {
						ES2.Save<int> (1, "KeyDeadModeLive");
						player.numLife += 2;
						PanelViewADS.SetActive (false);
						player.isCheckDie = true;
						player.CheckDie (TypeDie.TypeNull);
						isShowVideoADS = false;

            player.BonuesGold(-300);
            DBManager.SetFunds("coins", player.numGold);

        }
		}

		public void WatchVideoADS ()
		{
				// Same revive as buyLiveWithMoney, without the gold cost.
				ControlPlayer._adsNum = 0;
				ES2.Save<int> (1, "KeyDeadModeLive");
				player.numLife += 2;
				PanelViewADS.SetActive (false);
				player.isCheckDie = true;
				player.CheckDie (TypeDie.TypeNull);
				isShowVideoADS = false;
		}

		public void ClosePanelADS ()
		{
				// Declining the revive goes straight to game over, with the same dead-mode reset
				// as GetEventDie.
				PanelViewADS.SetActive (false);
				PanelGameOver.SetActive (true);
				if (ES2.Load<bool> ("KeyDeadMode")) {
						ES2.Save<int> (0, "KeyCurrentLevel");
						ES2.Save<int> (3, "KeyDeadModeLive");
				}
		}

		public void MainMenu ()
		{
				// The menus run at normal time, also when left from the pause panel.
				Time.timeScale = 1;
				Application.LoadLevel ("SelectMap");
		}

		void EarnStar (string name)
		{
				MadLevelManager.MadLevelProfile.SetLevelBoolean (MadLevelManager.MadLevel.currentLevelName, name, true);
		}
		void EarnMedal (string name)
		{
				MadLevelManager.MadLevelProfile.SetLevelString (MadLevelManager.MadLevel.currentLevelName, "medal", name);
		}

		void MarkLevelCompleted ()
		{
				MadLevelManager.MadLevelProfile.SetCompleted (MadLevelManager.MadLevel.currentLevelName, true);
		}

		int GetAllStarMap ()
		{
				// Counts enabled star properties over every level in the AllMapNinja group; levels
				// with 3 and 1 stars give 4.
				getStar = new MadLevelQuery ().
			ForGroup ("AllMapNinja")
						.OfLevelType (MadLevel.Type.Level)
						.SelectProperty ("star_1", "star_2", "star_3")
						.CountEnabled ();
				
				Debug.Log ("AllStar:" + getStar);
				return getStar;
			

		}



		public  void postEventWin(){
        
        string Level = Application.loadedLevelName;

        Debug.Log ("MapName :" + Level);
        // Reports a Win event with the scene name and the player's star count.
        AndroidGoogleAnalytics.Instance.SendEvent ("Win","Map:"+ Level,"Star:"+player.numStar);
  
		}
}
