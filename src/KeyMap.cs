/*
 * Collectible key: the first Ninja touch calls AddKeyStar on the player, spawns a KeyFx effect
 * here and destroys this object.
 */
using UnityEngine;

public class KeyMap : MonoBehaviour {
	// Use this for initialization

    private bool isCollider = true;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other){

        if (isCollider && other.tag == "Ninja")
        {
            // Destroy is deferred to frame end; the flag blocks a second count before then.
            isCollider = false;
            ControlPlayer Player = ControlPlayer.Instance;
            Player.AddKeyStar();
            PoolSpawn.Instance.Spawn(PoolType.KeyFx, this.gameObject.transform.position);
            Destroy(this.gameObject);
        }
    }
}
