/*
 * Spawns a pooled ground effect, offset by deltaX and deltaY from this object, when a trigger
 * enters or leaves an object tagged MapCollider. typeCol chooses which of the two events spawn it,
 * and AllCollider allows both.
 */
using UnityEngine;

public class AddEfectGround : MonoBehaviour {
    
    public TypeCollider typeCol;

    public float deltaX;

    public float deltaY;
	
	void Start () {
	
	}
	
	
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (typeCol == TypeCollider.AllCollider || typeCol == TypeCollider.ColTriggerEnter)
        {
            if (other.tag == "MapCollider")
            {
                GameObject fxGround = PoolSpawn.Instance.Spawn(PoolType.EfGroundMap);
                // z is set to 0 whatever this object's z is.
                fxGround.transform.position = new Vector3(transform.position.x + deltaX, transform.position.y + deltaY, 0);
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (typeCol == TypeCollider.AllCollider || typeCol == TypeCollider.ColTriggerExit)
        {
            if (other.tag == "MapCollider")
            {
                GameObject fxGround = PoolSpawn.Instance.Spawn(PoolType.EfGroundMap);
                fxGround.transform.position = new Vector3(transform.position.x + deltaX, transform.position.y + deltaY, 0);
            }
        }
    }
}
