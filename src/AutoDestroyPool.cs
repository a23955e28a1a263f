/*
 * Returns its object to pool _pool after time seconds, so each reuse from the pool restarts the
 * timer.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyPool : MonoBehaviour {

    public float time;
    public PoolType _pool;

	void Start () {
	
	}
	
	
	void Update () {
	
	}
    IEnumerator AutoDestroy( float _time)
    {
        yield return new WaitForSeconds(_time);
        PoolSpawn.Instance.DeSpawn(_pool,this.gameObject);
    }
    void OnEnable()
    {
        StartCoroutine(AutoDestroy(time));
    }
}
