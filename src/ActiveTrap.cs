using UnityEngine;
using DG.Tweening;

public class ActiveTrap : MonoBehaviour
{
	public DOTweenAnimation[] DoAnim;
	bool IsOpen = true;
	//  Use this for initialization
	void Start ()
	{

	}
	//  Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter2D (Collider2D _Coll)
	{
		if (_Coll.gameObject.tag == "DartNinja" || _Coll.gameObject.tag == "Ninja") {
			if (IsOpen) {
				AudioController.Play ("DoorOpen");
				// Never reset, so the sound plays only on the first touch.
				IsOpen = false;
			}
			
			// Animations replay on every touch.
			for (int a=0; a<DoAnim.Length; a++)
				DoAnim [a].DOPlay ();

		}
	}

}
