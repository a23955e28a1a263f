/*
 * Enables each direct child within RankCheck horizontal units of the player and disables the rest.
 * This runs at start, every timeCheck seconds and on each PlayerDie event.
 */
using System.Collections.Generic;
using UnityEngine;
using Dev90Lib.Observer;
public class CheckMap : MonoBehaviour
{
    public float timeCheck;
    public float RankCheck;
    float tempTimeCheck;
    private ControlPlayer player;
    void Start() {
        this.RegisterListener(EventID.PlayerDie, (sender, param) =>
        {
            Debug.LogWarning("Nhan Event thanh cong");
            CheckGameObjectMap();
        });
        // This first call comes before player is assigned here, which is why CheckGameObjectMap
        // fetches ControlPlayer.Instance itself.
        CheckGameObjectMap();
        player = ControlPlayer.Instance;
        tempTimeCheck = timeCheck;
    }
    void Update() {
        tempTimeCheck -= Time.deltaTime;
        if (tempTimeCheck < 0) {
            CheckGameObjectMap();
            tempTimeCheck = timeCheck;

        }
    }
    void CheckGameObjectMap() {
        player = ControlPlayer.Instance;
       for(int i=0; i< gameObject.transform.childCount; i++)
        {
            GameObject child = gameObject.transform.GetChild(i).gameObject;
            // With RankCheck 10, a child 13 units from the player along x is hidden; one exactly
            // 10 away stays active.
            if (Mathf.Abs(child.transform.position.x - player.transform.position.x) > RankCheck) {
                child.SetActive(false);
            }
            else
            {
                child.SetActive(true);
            }
       }
    }
}
