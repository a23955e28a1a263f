/*
 * The first time an object tagged "Ninja" enters the trigger, one DOTween sequence raises each
 * listed bamboo by deltaY, one after another. ListTimeDelay is read by the same index as
 * ListBamboo, so it needs at least as many entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
public class BambooTrapControl : MonoBehaviour
{
    public List<GameObject> ListBamboo = new List<GameObject>();
    public List<float> ListTimeDelay = new List<float>();
    private Sequence mysequence;
    public float deltaY;
    public float SpeedTrap;
    private bool isTrap = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}


    void CheckTrapBamboo()
    {
       
    }
    void StartTrapBamboo()
    {
       
        mysequence = DOTween.Sequence();
        if (ListBamboo.Count > 0&&isTrap)
        {
            for (int i = 0; i < ListBamboo.Count; i++)
            {
                Vector3 mytempPos = ListBamboo[i].transform.position;
                mytempPos.y += deltaY;
                mysequence.Append(AddEfectBamBoo(ListBamboo[i].transform,ListTimeDelay[i]));
                mysequence.Append(ListBamboo[i].transform.DOMove(mytempPos, SpeedTrap, false));
                
            }
            // Cleared after the first run, so later entries build an empty sequence.
            isTrap = false;
        }
    }
    Tweener AddEfectBamBoo(Transform _Pos,float _TimeDelay)
    {
        // A tween of this trap to its own current position acts as a wait of _TimeDelay seconds
        // before the next bamboo rises.
        return transform.DOMove(transform.position, _TimeDelay);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            StartTrapBamboo();
        }
    }
}
