/*
 * Opens a door tween when a "DartNinja" or "Ninja" collider enters, then after a delay slides it
 * back to local Y 0 and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ActiveAndCloseDoor : MonoBehaviour
{
	public DOTweenAnimation _Door;
	private Sequence MyTween;

	private Transform DoorObject;
	bool IsOpen = true;
	//  Use this for initialization
	void Start ()
	{
		IsOpen = true;
	}
	//  Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter2D (Collider2D _Coll)
	{
		if (_Coll.gameObject.tag == "DartNinja" || _Coll.gameObject.tag == "Ninja") {
			// While false, further entries are ignored until CloseDone resets it.
			if (IsOpen) {
				_Door.DOPlay ();
				AudioController.Play ("DoorOpen");
				IsOpen = false;
				StartCoroutine (WaitAndClose (3.0f));
			}

		}
	}

	IEnumerator WaitAndClose (float TimeClose)
	{
		yield return new WaitForSeconds (TimeClose);
		DoorObject = _Door.gameObject.transform;
		MyTween = DOTween.Sequence ();
		// Moves to local Y 0 over one second.
		MyTween.Append (DoorObject.DOLocalMoveY (0f, 1f));
		MyTween.OnComplete (CloseDone);
	}

	public void CloseDone ()
	{
		Debug.Log ("xong");
		IsOpen = true;
		// Rewinding lets the next DOPlay replay the opening.
		_Door.DORewind ();
	}

}
