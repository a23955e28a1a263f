/*
 * Spawns a pooled object of type _type once this object sits exactly on the end point given to
 * StartCheck. Each enable clears the check until StartCheck is called again.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class BamBooMatrix : MonoBehaviour {

    public PoolType _type;
    private Vector3 EndPos;
    private bool isCheckEF = false;
	// Use this for initialization

    void OnEnable()
    {
        isCheckEF = false;
    }
	void Start () {
	
	}
    void Update()
    {
        if (isCheckEF)
        {
            // Vector3.Equals compares components exactly, so the spawn needs the position to land
            // precisely on EndPos.
            if (transform.position.Equals(EndPos))
            {
                isCheckEF = false;
                PoolSpawn.Instance.Spawn(_type, EndPos);
            }
        }
    }

    public void StartCheck(Vector3 _EndPos)
    {
        EndPos = _EndPos;
        isCheckEF = true;
    }
}
