/*
 * Cycles a water particle trap on and off through coroutines that start each other, and collider
 * ColliderS follows the water after TimeDelay.
 */
using UnityEngine;
using System.Collections;

public class TrapWaterH : MonoBehaviour {

	public ParticleSystem MainWater;
	public float TimeFire =2f; 
	public float TimeDelay =0.3f;
	public GameObject ColliderS;
	public bool offFire;
	// Use this for initialization
	void OnEnable() {
		// Matches the collider to the current emission before the cycle starts; with offFire set,
		// the cycle then begins in the off phase.
		if (MainWater.emissionRate == 0) {
			ColliderS.SetActive(false);
			Debug.Log("000");
		}else{
			ColliderS.SetActive(true);
			Debug.Log("111");
		}
		if (offFire) {
			ColliderS.SetActive(false);
			MainWater.emissionRate = 0;
			StartCoroutine(OnFire());
		}else if(!offFire){
			StartCoroutine(OffFire());
		}
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// The off phase lasts TimeFire and the on phase TimeFire+2. With TimeFire 2 and TimeDelay 0.3,
	/// water runs for 4 s and stops for 2 s, and the collider turns on 0.3 s after the water
	/// starts.
	/// </summary>
	IEnumerator OnFire()
	{
		yield return new WaitForSeconds(TimeFire);
		MainWater.emissionRate = 30;
		StartCoroutine(OffFire());
		StartCoroutine(DelayOn());
	}
	IEnumerator OffFire()
	{
		yield return new WaitForSeconds(TimeFire+2);
		MainWater.emissionRate = 0;
		StartCoroutine(OnFire());
		StartCoroutine(DelayOff());
	}

	IEnumerator DelayOff()
	{
		yield return new WaitForSeconds(TimeDelay);
		ColliderS.SetActive (false);

	}
	IEnumerator DelayOn()
	{
		yield return new WaitForSeconds(TimeDelay);
		if (MainWater.emissionRate > 0) {
			ColliderS.SetActive(true);
		}else if(MainWater.emissionRate == 0){
			ColliderS.SetActive(false);
		}
	}
}
