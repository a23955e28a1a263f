using UnityEngine;
using DG.Tweening;

/// <summary>
/// Copies TargetPos every frame, so this object follows that transform exactly and cannot move on
/// its own.
/// </summary>
public class ElevatorRound : MonoBehaviour{

    // Use this for initialization 
    public Transform TargetPos;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = TargetPos.position;
	}

    void OnTriggerEnter2D(Collider2D other){

    }

    void OnTriggerExit2D(Collider2D other)
    {
     
    }
}
