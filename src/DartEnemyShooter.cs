/*
 * A pooled enemy dart. After each enable it waits until SetInforDart sets its side and speed, then
 * moves horizontally every frame. One second after the enable it goes back to the DartEnemyShoot
 * pool, whether or not it was launched.
 */
using UnityEngine;
using System.Collections;

public class DartEnemyShooter : MonoBehaviour {
    public bool ismove;
    public bool ismoveleft;
    public float speed;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable() 
    {
        ismove = false;
        StartCoroutine(AutoDestroyDart());
    }
	
	// Update is called once per frame
	void Update () {
        if (ismove) {
            if (ismoveleft) {
                transform.Translate(Vector3.left * speed * Time.deltaTime);
            } else
                transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
	}

    public void SetInforDart(bool _ismoveLeft, float _speed) 
    {
        speed = _speed;
        if (_ismoveLeft)
        {
            ismoveleft = true;
            ismove = true;
            // The sign of the x scale flips the sprite to face its travel direction: 0.1 for left,
            // -0.1 for right.
            transform.localScale = new Vector3(0.1f, 0.1f, 1);
        }
        else{
            ismoveleft = false;
            ismove = true;
            transform.localScale = new Vector3(-0.1f, 0.1f, 1);
        }
        
    }

    IEnumerator AutoDestroyDart() {
        yield return new WaitForSeconds(1f);
        PoolSpawn.Instance.DeSpawn(PoolType.DartEnemyShoot, this.gameObject);
    }
}
