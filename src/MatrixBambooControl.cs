/*
 * On the first "Ninja" trigger entry, tilts each bamboo along its path and chains tweens that send
 * the bamboos one by one to matching end points. Each move is followed by a pause of
 * ListTimeDelay[i]. Each BamBooMatrix is given its end point so it spawns on arrival. ListEndPos
 * and ListTimeDelay are indexed like ListBamboo.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
public class MatrixBambooControl : MonoBehaviour {
    public List<GameObject> ListBamboo = new List<GameObject>();
    public List<GameObject> ListEndPos = new List<GameObject>();
    public List<float> ListTimeDelay = new List<float>();
    private Sequence mySequence;
    public float _timeMove;
    private bool IsStartMatrix = true;
	// Use this for initialization
	void Start () {
	
	}

    public void StartMatrixBanboo()
    {
        if (IsStartMatrix)
        {
            mySequence = DOTween.Sequence();
            for (int i = 0; i < ListBamboo.Count; i++)
            {
                BamBooMatrix mymatrix = ListBamboo[i].GetComponent<BamBooMatrix>();
                mymatrix.StartCheck(ListEndPos[i].transform.position);
                Debug.Log("Goc Quay Bamboo " + i + ":");
                swivelAngle(ListBamboo[i].gameObject,ListEndPos[i].transform,ListBamboo[i].transform);
                mySequence.Append(ListBamboo[i].transform.DOMove(ListEndPos[i].transform.position, _timeMove, false));
                // Tweening to the position just reached serves as the pause.
                mySequence.Append(ListBamboo[i].transform.DOMove(ListEndPos[i].transform.position, ListTimeDelay[i], false));

            }
            IsStartMatrix = false;
        }
       
   }
    void swivelAngle(GameObject _Bamboo,Transform _EndPos,Transform _StartPos)
    {
        Vector3 Offset = _StartPos.position - _EndPos.position;
        

        // Takes the atan of x over y in radians and converts it to degrees with 3.14 as pi. An
        // offset of (1, 1) gives about 45.0, which is applied as -45.0 on z.
        float AlphaAngle = Mathf.Atan(Offset.x / Offset.y);
        AlphaAngle = (AlphaAngle * 180) / 3.14f;
        Debug.Log("Alpha:"+AlphaAngle);
        _Bamboo.transform.eulerAngles = new Vector3(0, 0, -AlphaAngle);
     }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            StartMatrixBanboo();
        }
    }
}
