/*
 * Pooled dart: each time it is enabled it resets to speed 20, stops, and starts a TimeDestroy
 * timer that returns it to the pool; ShootDart then sets direction and starts it moving. Touching
 * a MapCollider or Trap tag spawns a ground effect at its position and returns it early.
 */
using UnityEngine;
using System.Collections;

public class MoveDart : MonoBehaviour {
    public float DartSpeed;
    private bool doMove;
    private bool isMoveRight;
    public float TimeDestroy;
	// Use this for initialization
	void Start () {

	}

    void OnEnable()
    {
        this.gameObject.SetActive(true);
        // This replaces any DartSpeed set in the inspector on every enable.
        DartSpeed = 20;
        doMove = false;
        StartCoroutine(AutoDestroyDart(TimeDestroy));
    }

    public void ShootDart(bool _ismoveRight){
        this.gameObject.SetActive(true);
        isMoveRight = _ismoveRight;
        doMove = true;
        
    }
	
	// Update is called once per frame
	void Update () {
        if (doMove)
        {
            if (isMoveRight)
            {
                // Translate is in local space, so the dart's rotation changes its path.
                this.transform.Translate(Vector3.right * DartSpeed * Time.deltaTime);
            }
            else
            {
                this.transform.Translate(Vector3.left * DartSpeed * Time.deltaTime);
            }
           
        }
	}

    IEnumerator AutoDestroyDart(float _time)
    {
        yield return new WaitForSeconds(_time);
        DestroyDart();
    }

    public void DestroyDart()
    {
        PoolSpawn.Instance.DeSpawn(PoolType.Dart, this.gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.tag == "MapCollider" || other.tag == "Trap")
        {
            GameObject fx = PoolSpawn.Instance.Spawn(PoolType.EfGroundMap);
            fx.transform.position = this.transform.position;
            DestroyDart();
        }
    }
}
