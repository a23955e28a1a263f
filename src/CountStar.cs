/*
 * Fills the currency and star labels once at Start: coin and gem funds come from the shop
 * database, and the star count covers every level in the AllMapNinja group.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountStar : MonoBehaviour {
    public Text TextStar;
    public Text TextGold;
    public Text TextGem;

    string GroupName = "AllMapNinja";
	// Use this for initialization
	void Start () {
        TextGold.text = SIS.DBManager.GetFunds("coins").ToString();
        TextStar.text = "x" + CountAcquiredStars(GroupName).ToString();
        TextGem.text = SIS.DBManager.GetFunds ("gems").ToString ();
	}
	
	// Update is called once per frame
	void Update () {

	}
    public static int CountAvailableStars(string groupName) {
        string[] levels = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);

        // Each level can give three stars, so 12 levels give 36.
        return levels.Length * 3;
    }

    public static int CountAcquiredStars(string groupName) {
        string[] levels = MadLevelManager.MadLevel.GetAllLevelNames(MadLevelManager.MadLevel.Type.Level, groupName);

        // Counts the star_1, star_2 and star_3 flags of each level separately, so a level with
        // star_1 and star_3 set adds 2, not just its best star.
        int count = 0;
        for (int i = 0; i < levels.Length; i++) {
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(levels[i], "star_1")) {
                count += 1;
            }
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(levels[i], "star_2")) {
                count += 1;
            }
            if (MadLevelManager.MadLevelProfile.GetLevelBoolean(levels[i], "star_3")) {
                count += 1;
            }
        }
        return count;
    }

}
