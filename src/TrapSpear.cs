/*
 * Drops and raises two spear groups in turn, forever. One sequence lowers the even group by
 * distanceMoveY over 0.3 s, holds it, raises it back and holds again, and then does the same with
 * the odd group.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class TrapSpear : MonoBehaviour
{
    private DG.Tweening.Sequence mySequence;
    public float distanceMoveY;
    public float timeDelay;
    public Transform IdEvenTransform;
    public Transform IdOddTransform;
    
    
	// Use this for initialization
    List<GameObject> ListSpear = new List<GameObject>();
	void Start () 
    {
        Vector3 OldPosId = IdEvenTransform.position;
        Vector3 OldPosId2 = IdOddTransform.position;

        mySequence = DOTween.Sequence();
        mySequence.Append(MoveTransform(IdEvenTransform, OldPosId.y - distanceMoveY, 0.3f));
        // Tweening to the height it already holds works as a pause of timeDelay seconds, because
        // appended tweens run one after another.
        mySequence.Append(MoveTransform(IdEvenTransform, OldPosId.y - distanceMoveY, timeDelay));
        mySequence.Append(MoveTransform(IdEvenTransform, OldPosId.y, 0.3f));
        mySequence.Append(MoveTransform(IdEvenTransform, OldPosId.y, timeDelay));

        mySequence.Append(MoveTransform(IdOddTransform, OldPosId2.y - distanceMoveY, 0.3f));
        mySequence.Append(MoveTransform(IdOddTransform, OldPosId2.y - distanceMoveY, timeDelay));
        mySequence.Append(MoveTransform(IdOddTransform, OldPosId2.y, 0.3f));
        mySequence.Append(MoveTransform(IdOddTransform, OldPosId2.y, timeDelay));
        // For example, with timeDelay 1 one full cycle takes 2 × (0.3 + 1 + 0.3 + 1) = 5.2 s. The
        // target heights are fixed from the positions at Start.
        mySequence.SetLoops(-1);
	}

    DG.Tweening.Tweener MoveTransform(Transform _Trans, float _EndPosY, float _time) 
    {
        return _Trans.DOMoveY(_EndPosY, _time);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
