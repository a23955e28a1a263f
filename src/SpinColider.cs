/*
 * Runs a reward spin. SpinBtn, pressed or set off by a DartNinja hit, starts a 3.9 second
 * countdown in Update; when it ends, a random roll awards coins or gems and shows the matching
 * sprite. Spins start only while internetStatus is true, and every third finished spin shows an
 * ad.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;
using UnityEngine.UI;
using MadLevelManager;
using es2enums;
using SA.Common.Pattern;

public class SpinColider : MonoBehaviour {
	public static SpinColider _instance;
	public Sprite[] _Sprite;
	public ParticleSystem _ParCoin; 
	/// <summary>
	/// Seconds left in the current spin; reset to 3.9 when a spin ends.
	/// </summary>
	private float _SpinTime = 3.9f;
	private bool SpinStart;
	public GameObject SpinFx;
	public GameObject Candy;
	public int SpinAds;
	private int _Candy;
	private DOTweenAnimation DoAnim;
	private int KetQua;
	private SpriteRenderer ChangeSkin;
	public Text CheckInternet;

	public bool internetStatus = true;
	void Awake()
	{
		StartCoroutine(CheckConnectionToMasterServer());
		_instance = this; 
	}
	// Use this for initialization
	void Start () {
		AdsManager._Instance.LoadFullAds();
		DoAnim = gameObject.GetComponent<DOTweenAnimation>();
		internetStatus = false;
		_ParCoin.GetComponent<ParticleSystem> ();
		ChangeSkin = Candy.GetComponent<SpriteRenderer> ();
		SpinFx.SetActive (false);
	}

	#region Network
	IEnumerator CheckConnectionToMasterServer()
	{
		Ping pingMasterServer = new Ping("8.8.8.8");
		{
			float startTime = Time.time;
			while(!pingMasterServer.isDone && Time.time < startTime + 5.0f)
			{
				// Waits the full 5 seconds in one step, so the ping result is read about 5 seconds
				// after Awake.
				yield return new WaitForSeconds(5.0f);
			}
		}
		if(pingMasterServer.isDone && pingMasterServer.time > 2)
		{
			Debug.Log("IntenetON"); 
			CheckInternet.text = "Internet Ready!!";
			internetStatus = true;
		}
		else
		{
			CheckInternet .text = "Opps! Please check internet connect!";
			Debug.Log("IntenetOFF");
			internetStatus = false;
			
		}
		pingMasterServer.DestroyPing();
	}
	#endregion

	// Update is called once per frame
	void Update () {
		if (SpinStart) {
			SpinFx.SetActive (true);
			_SpinTime -= Time.deltaTime;
			if(_SpinTime < 0)
			{
				// SpinAds counts spins started in SpinBtn; on reaching 3 it resets and an ad
				// plays, giving one ad per three spins.
				if (SpinAds >= 3) {
					SpinAds = 0;
					ShowBanner ();
				}
				_SpinTime = 3.9f;
				SpinStart = false;
				SpinFx.SetActive (false);
				Candy.SetActive (true);
				// Integer roll from 0 to 999: 0-300 gives 5 coins (301 of 1000), 301-700 gives 10
				// coins (400), 701-970 gives 25 coins (270), and 971 or more gives 2 gems (29);
				// for example, 850 gives 25 coins with the coin particles.
				KetQua = Random.Range (0, 1000);
				if (KetQua >= 0 && KetQua <= 300) {
					// _Sprite needs at least six entries, since indices up to 5 are used.
					ChangeSkin.sprite = _Sprite [1];
					SIS.DBManager.IncreaseFunds("coins", 5);

					Debug.Log("Add 5 coins");
				}

				if (KetQua >= 301 && KetQua <= 700) {
					ChangeSkin.sprite = _Sprite [2];
					SIS.DBManager.IncreaseFunds("coins", 10);
					Debug.Log("Add 10 coins");
				}

				if (KetQua >= 701 && KetQua <= 970) {
					_ParCoin.Play();
					ChangeSkin.sprite = _Sprite [3];
					SIS.DBManager.IncreaseFunds("coins", 25);
					Debug.Log("Add 25 coins");
				}
				if (KetQua >= 971 && KetQua <= 1000) {
					_ParCoin.Play();
					ChangeSkin.sprite = _Sprite [5];
					SIS.DBManager.IncreaseFunds ("gems", 2);
					Debug.Log("Add 2 Gem");
				}
			}
		}
	}

	public void SpinBtn()
	{
		if (internetStatus) {
			// Presses during a running spin are ignored, so SpinAds and the animation restart only
			// once per spin.
			if (SpinStart == false) {
				AudioController.Play ("SlotManineSfx");
				DoAnim.DORestart();
				DoAnim.DOPlay ();
				SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
				SpinAds += 1;
				SpinStart = true;
				Candy.SetActive (false);
			}
		}
	}
	#region Ads
	public void ShowBanner()
	{
        AdsManager._Instance.ShowUnityAds();
    }
	#endregion
	public void EscapeBtn()
	{
        MadLevel.LoadLevelByName("Start");
	}
	void OnTriggerEnter2D( Collider2D coll2d)
	{
		if (coll2d.gameObject.tag == "DartNinja") {
			SpinBtn ();
		}
	}
	public void rateFc()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.app");
	}
}
