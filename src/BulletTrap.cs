/*
 * A pooled trap projectile. After each enable it stays still until SetInforBullet gives it a speed
 * and a direction toward a target, and then Update moves it along that line. It goes back to the
 * PoolSpawn pool when it hits a Ninja or MapCollider tag, or two seconds after it was enabled.
 */
using UnityEngine;
using System.Collections;

public class BulletTrap : MonoBehaviour {
    private bool isMove;
    private Vector3 vectormove;
    private float speed;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable() 
    {
        isMove = false;
        StartCoroutine(AutoDestroyBullet());
    }
	
	// Update is called once per frame
	void Update () {
        if (isMove)
        {
            MoveBullet();
        }
	}

    public void SetInforBullet(float _speed, Transform _EndPos) 
    {
        speed = _speed;
        // The direction is taken once, from where the bullet is at call time, so it does not
        // follow a moving target. Normalizing keeps the speed the same whatever the distance.
        vectormove = (_EndPos.position - transform.position).normalized;
        isMove = true;
    }

    void MoveBullet() 
    {
        transform.position += vectormove * speed * Time.deltaTime;
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.tag == "Ninja" || other.tag == "MapCollider") 
        {
            PoolSpawn.Instance.DeSpawn(PoolType.BulletTrap, gameObject);
            if (other.tag == "MapCollider") 
            {
                GameObject gb = PoolSpawn.Instance.Spawn(PoolType.EfGroundMap);
                gb.transform.position = transform.position;
            }
        }
    }

    IEnumerator AutoDestroyBullet() 
    {
        yield return new WaitForSeconds(2f);
        PoolSpawn.Instance.DeSpawn(PoolType.BulletTrap, this.gameObject);
        
            GameObject gb = PoolSpawn.Instance.Spawn(PoolType.EfGroundMap);
            gb.transform.position = this.transform.position;
        
    }
}
