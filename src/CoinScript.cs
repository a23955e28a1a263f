using UnityEngine;

public class CoinScript : MonoBehaviour {
	private bool isCollider = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if ( isCollider &&  other.tag == "Ninja") {
			// Cleared before paying out so a second overlap before Destroy takes effect cannot
			// grant the coin twice.
			isCollider = false;
			ControlPlayer.Instance.BonuesGold (1);
			PoolSpawn.Instance.Spawn (PoolType.KeyFx, this.gameObject.transform.position);
			Destroy (this.gameObject);
		}
	}
}
