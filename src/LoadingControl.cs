/*
 * Runs in the Loading scene: callers set the static _LevelName before adding this scene, and Start
 * resets the time scale, then after 0.2 seconds loads that level asynchronously.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using MadLevelManager;

public class LoadingControl : MonoBehaviour
{
    public static string _LevelName;
    public static LoadingControl Instance;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Time.timeScale = 1;
        StartCoroutine( load(_LevelName));
    }
    IEnumerator load( string LVname)
    {
        yield return new WaitForSeconds(0.2f);
        MadLevel.LoadLevelByNameAsync(LVname);
    }
    public void LoadLevelByName( string _Lv)
    {
        MadLevelManager.MadLevel.LoadLevelByNameAsync(_Lv);
    }
}
