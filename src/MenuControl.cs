/*
 * Menu button handlers that route scene changes through the Loading scene: each first sets
 * LoadingControl._LevelName, then adds Loading additively.
 */
using UnityEngine;
using MadLevelManager;
using es2enums;

public class MenuControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
    #region Load Level
    public void Goto( string NameLevel)
    {
        // From the Shop scene, NameLevel is ignored and Start loads directly.
        if (MadLevel.currentLevelName == "Shop")
        {
            MadLevel.LoadLevelByNameAsync("Start");
        }
        else
        {
            LoadingControl._LevelName = NameLevel;
            Application.LoadLevelAdditiveAsync("Loading");
        }
    }
    public void Goto22(string NameLevel)
    {
        // NameLevel is ignored, and a LoadingControl must already be awake.
        LoadingControl.Instance.LoadLevelByName("Start");
    }
	public void RestartGame()
	{
        // In dead mode a restart resets lives to 3 and the current level to 1, then begins again
        // from Level 01.
        if (ES2.Load<bool>("KeyDeadMode"))
        {
            ES2.Save(3, "KeyDeadModeLive");
            ES2.Save(1, "KeyCurrentLevel");
            LoadingControl._LevelName = "Level 01";
            Application.LoadLevelAdditiveAsync("Loading");
        }
        else
        {
            LoadingControl._LevelName = MadLevel.currentLevelName;
            Application.LoadLevelAdditiveAsync("Loading");
        }
	}

	public void LoadNext()
	{
        if (MadLevel.GetNextLevelName() != null)
        {
            LoadingControl._LevelName = MadLevel.GetNextLevelName();
        }
        else
        {
            // After the last level, goes to LevelSelect.
            LoadingControl._LevelName = "LevelSelect";
        }
		Application.LoadLevelAdditiveAsync("Loading");
	}
	public void LoadLevelSelect()
	{
        // Loads the Start scene, not LevelSelect.
        LoadingControl._LevelName = "Start";
        Application.LoadLevelAdditiveAsync("Loading");
	}

    public void Loadfree()
    {
        Application.LoadLevelAsync("Level Spin");
    }
    #endregion
}
