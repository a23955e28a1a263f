/*
 * Level-select handlers: picking an icon stores its level name and shows the start button, and the
 * start button clears dead mode and loads that level through the Loading scene.
 */
using UnityEngine;
using MadLevelManager;

public class Playbutton : MonoBehaviour {

    public GameObject _BtnStart;
    public string NameLevel;
    public string NameLevel2;
    // Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public  void OnIconActivate(MadLevelIcon icon)
    {
        // Sets the target level directly, without showing the start button.
        LoadingControl._LevelName = icon.level.name;
    
    }
   
    public void GetMessage( MadLevelManager.MadLevelIcon iconName)
    {
        NameLevel = iconName.level.name;
        NameLevel2 = iconName.level.name;
        Debug.Log (NameLevel);
        _BtnStart.SetActive (true);
    }           

    public void StartBtn(){
		ES2.Save (false, "KeyDeadMode");
		LoadingControl._LevelName = NameLevel2;
		Application.LoadLevelAdditiveAsync("Loading");
	}
}
