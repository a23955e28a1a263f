/*
 * Spawns the typeEfect pooled effect once, on the first frame the object is found away from where
 * it stood at Start.
 */
using UnityEngine;

public class BamboTrap : MonoBehaviour {
    public PoolType typeEfect;

    private bool isAddEf;

    private bool checkMove;

    private Vector3 startPos;

    void OnEnable()
    {
        isAddEf = false;
        checkMove = true;
    }
	
	void Start () 
    {
        // Set only by the first Start, so a re-enabled object is compared against that first
        // position, using exact equality.
        startPos = transform.position;
	}
	
	
	void Update () 
    {
	    
        if(!startPos.Equals(transform.position)&&checkMove)
        {
            isAddEf=true;
            checkMove =false;
        }
        if (isAddEf)
        {
            isAddEf=false;
            PoolSpawn.Instance.Spawn(typeEfect, transform.position);
        }
	}
}
