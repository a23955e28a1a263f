using UnityEngine;

public class OffTraps : MonoBehaviour {

	public GameObject ColliderWater;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D( Collider2D Coll)
	{
		// An OffStone touching this trigger disables the water collider.
		if (Coll.gameObject.tag=="OffStone") {
			ColliderWater.gameObject.SetActive(false);
		}
	}
}
