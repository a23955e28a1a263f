/*
 * Drops a row of walls one after another once StartTrap is called. After a one-second delay, a
 * DOTween sequence shakes each wall in list order for timeShakeStart seconds and then lowers it
 * over timeEfect seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class SpikeWallTrap : MonoBehaviour
{
    private DG.Tweening.Sequence mysequence;
    public List<GameObject> ListWall = new List<GameObject>();
    public float DeltaY;
    public float timeEfect;
    public float timeShakeStart;
    public float timeShakeEnd;

    private float EndPosY;
    // Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetInforTrap() 
    {
        mysequence = DOTween.Sequence();
        // The target is taken from the first wall alone, DeltaY below it, so every wall ends at
        // the same y. An empty list throws here.
        EndPosY = ListWall[0].transform.position.y - DeltaY;
        for (int i = 0; i < ListWall.Count; ++i) 
        {
            
            mysequence.Append(ShakeTransform(ListWall[i].transform, timeShakeStart));
            mysequence.Append(MoveYTransForm(ListWall[i].transform, EndPosY, timeEfect));
        }
    }
    DG.Tweening.Tweener MoveYTransForm(Transform _Trans, float _EndPY, float _time) 
    {
        return _Trans.DOMoveY(_EndPY, _time);
    }

    DG.Tweening.Tweener ShakeTransform(Transform _Trans, float _time) 
    {
        // Shakes with strength 0.3, vibrato 10 and randomness 10, with no snapping and fading out.
        return _Trans.DOShakePosition(_time, 0.3f, 10, 10, false, true);
    }

    IEnumerator Delaytime(float _timedelay) 
    {
        yield return new WaitForSeconds(_timedelay);
        SetInforTrap();
    }

    public void StartTrap() 
    {
        StartCoroutine(Delaytime(1));
    }
}
