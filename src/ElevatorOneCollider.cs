using UnityEngine;
using DG.Tweening;

/// <summary>
/// Falling platform: on the first ninja contact it shakes, drops, stays down, then comes back. It
/// ignores contacts until that sequence is over.
/// </summary>
public class ElevatorOneCollider : MonoBehaviour {
	// Use this for initialization
    public bool isCollider;
    private Sequence mySequence;
    public Vector3 StartPos;
	void Start () {
        isCollider = true;
        StartPos = this.transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other){

        Debug.Log("Collider ...");

        if (other.tag == "Ninja" && isCollider)
        {
            isCollider = false;
            mySequence = DOTween.Sequence();
            Tweener shake = this.transform.DOShakePosition(1.5f, 0.1f,10,180,false);
            // The drop and the hold both target StartPos.y - 15 in local space. The second tween
            // only waits for 3 seconds.
            Tweener drop = this.transform.DOLocalMoveY(StartPos.y - 15.0f, 1f);
            Tweener hold = this.transform.DOLocalMoveY(StartPos.y - 15.0f, 3f);
            Tweener rise = this.transform.DOLocalMoveY(StartPos.y, 1f);

            mySequence.Append(shake);
            mySequence.Append(drop);
            mySequence.Append(hold);
            mySequence.Append(rise);
            mySequence.OnComplete(() => ResetElevato());
        }

    }

    void ResetElevato(){
        isCollider = true;
    }
}
