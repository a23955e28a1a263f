using UnityEngine;
using System.Collections;
using es2enums;
using UnityEngine.UI;

public class StartNinja : MonoBehaviour {

    public Spine.Unity.SkeletonGraphic NinjaAnim;
    public GameObject  NinjaDrop;
    public ParticleSystem _Particle;
    public float JumpTime;
    public static StartNinja startNinjaInstant;

    public string NextScreenName;
	// Use this for initialization
    void Awake()
    {
        startNinjaInstant = this;
    }
	
	// Update is called once per frame
	void Update () {
            
            }
#region start game
    /// <summary>
    /// Jump, wait JumpTime, show the drop, then after 0.6 s load NextScreenName through the Loading
    /// scene.
    /// </summary>
    public void StartButton()
    {
        NinjaAnim.AnimationState.SetAnimation(0, "Jump", false);
        // The particle is optional; emission stops only when one is assigned.
        if(_Particle)
        _Particle.enableEmission = false;
        // A press again before the load starts the wait again, so Loading loads once.
        StopAllCoroutines();
        StartCoroutine(JumpFc());
       
    }
    IEnumerator JumpFc()
    {
        yield return new WaitForSeconds(JumpTime);
        NinjaDrop.SetActive(true);
        StartCoroutine(StartFc());
    }
    IEnumerator StartFc()
    {
        // Saved before the load so the next level starts in normal mode.
        ES2.Save(false, "KeyDeadMode");
        yield return new WaitForSeconds(0.6f);
        LoadingControl._LevelName = NextScreenName;
        Application.LoadLevelAdditiveAsync("Loading");

    }
    #endregion
  
#region start dead mode
    /// <summary>
    /// Same sequence as StartButton, but KeyDeadMode is saved true and the given level loads.
    /// </summary>
    public void StartDeadMode(string LevelName)
    {
        NinjaAnim.AnimationState.SetAnimation(0, "Jump", false);
        if(_Particle)
        _Particle.enableEmission = false;
        StopAllCoroutines();
        StartCoroutine(JumpFcDead(LevelName));
    }
    IEnumerator JumpFcDead(string LevelName)
    {
        yield return new WaitForSeconds(JumpTime);
        NinjaDrop.SetActive(true);
        StartCoroutine(StartFcDead(LevelName));
    }
    IEnumerator StartFcDead(string LevelName)
    {
        ES2.Save(true, "KeyDeadMode");
        yield return new WaitForSeconds(0.6f);
        LoadingControl._LevelName = LevelName;
        Application.LoadLevelAdditiveAsync("Loading");

    }
    #endregion
}
