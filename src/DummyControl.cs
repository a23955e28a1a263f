using UnityEngine;
using System.Collections;

public class DummyControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// The timer belongs to this object, so destroying or disabling the object first stops the
    /// pending destroy.
    /// </summary>
    IEnumerator DestroyDummy(float _time)
    {
        yield return new WaitForSeconds(_time);
        Destroy(this.gameObject);
    }

    public void AutoDestroyDummy(float _time)
    {
        StartCoroutine(DestroyDummy(_time));
    }
}
