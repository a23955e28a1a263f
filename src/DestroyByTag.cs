using UnityEngine;

public class DestroyByTag : MonoBehaviour {
	public string TagName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D _Coll)
	{
		// Only objects tagged TagName are removed; other overlaps are ignored.
		if (_Coll.gameObject.tag == TagName) {
			Destroy(_Coll.gameObject);
		}
	}
}
