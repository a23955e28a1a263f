/*
 * Drives a map selection screen: left and right buttons step an index through ListMap, tween
 * CameraMap to the chosen map's position over one second and show that map's name. At start the
 * same text field shows level, unlock and star totals for the "AllMapNinja" group, and the star
 * total can mark two level names completed in the profile.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using MadLevelManager;
using UnityEngine.UI;

public class ControlSelectMap : MonoBehaviour {

	public Text txtInforMap;
	public Text txtStar;
	public Text txtGold;

	public Transform CameraMap;
	public Transform Pos1;
	public Transform Pos2;
	public int idMap;
	public List<Transform> ListMap = new List<Transform> ();

	void Awake () {
		
	}

	// Use this for initialization

	void Start () {
		idMap = 0;
		ShowInforMap ("AllMapNinja");
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void ClickButtonLeft(){
		Debug.Log ("ClickButtonLeft");
		// The index is clamped to 0 and ListMap.Count - 1; pressing past either end leaves the
		// camera and text as they are.
		if (idMap <= 0) {
			idMap = 0;
		} else {
			idMap--;
            // update GUI
            Sequence mySequenc = DOTween.Sequence();
            mySequenc.Append( MoveCamera(CameraMap.transform, ListMap[idMap].transform.position, 1f));
			// The name is written at once, before the camera tween ends, and replaces the totals
			// shown by ShowInforMap.
			txtInforMap.text = "" + ListMap [idMap].name;
		}
	}

	public void ClickButtonRight(){
		Debug.Log ("ClickButtonRight");
		if (idMap >= ListMap.Count - 1) {
			idMap = ListMap.Count - 1;
		} else {
			idMap++;
			// update GUI
            Sequence mySequenc = DOTween.Sequence();
            mySequenc.Append(MoveCamera(CameraMap.transform, ListMap[idMap].transform.position, 1f));
			
						txtInforMap.text = "" + ListMap [idMap].name;
		}
	}

	/// <summary>
	/// Shows the infor map.
	/// </summary>
	/// <param name="_GroupMap">Group map.</param>
	public void ShowInforMap(string _GroupMap){

		int numLevel = new MadLevelQuery ().ForGroup (_GroupMap).OfLevelType (MadLevelManager.MadLevel.Type.Level).CountLevels ();
		int numUnlocked = new MadLevelQuery ().ForGroup (_GroupMap).OfLevelType (MadLevelManager.MadLevel.Type.Level).CountUnlocked ();

        // numStars counts the star_1 to star_3 properties across the group's levels, while _Star
        // counts how many of them are enabled.
        int numStars = new MadLevelManager.MadLevelQuery ()
			.ForGroup (_GroupMap)
			.OfLevelType (MadLevelManager.MadLevel.Type.Level)
			.SelectProperty (new string[] { "star_1", "star_2", "star_3"})
			.CountProperties ();
        int _Star = new MadLevelManager.MadLevelQuery ()
			.ForGroup (_GroupMap)
			.OfLevelType (MadLevelManager.MadLevel.Type.Level)
			.SelectProperty (new string[] { "star_1", "star_2", "star_3"})
			.CountEnabled ();
		
		// Update GUI
		txtInforMap.text = "Levels: " + numLevel + ", Unlocked: " + numUnlocked + "\n Stars: " + numStars + ", Acquired: " + _Star;

        Debug.Log("CurrenrGroupNam :" + MadLevel.currentGroupName + "stt Level:" + MadLevel.Type.Level);
		// Both thresholds are strict: 7 enabled stars marks only "Level6", 13 marks both, and
		// exactly 6 or 12 is not enough.
		if (_Star > 6) {
			MadLevelProfile.SetCompleted ("Level6",true);
		}

		if (_Star > 12) {
			MadLevelProfile.SetCompleted ("Level12",true);
		}

	}

    private Tween MoveCamera(Transform _trans,Vector3 _EndPos,float _time){

        return _trans.DOMove(_EndPos, _time);
    }
}
