/*
 * When an object tagged "Ninja" touches this gift, it plays a key effect and returns the gift to
 * the pool. It then spawns a gold coin labelled with a random amount from 1 to 4, flings it upward
 * and credits that amount to the player.
 */
using UnityEngine;

public class ItemGift : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            float VectorX = Random.Range(-50, 50);
            int Value = Random.Range(1, 5);
            PoolSpawn.Instance.Spawn(PoolType.KeyFx, gameObject.transform.position);
            PoolSpawn.Instance.DeSpawn(PoolType.BonuesGift, gameObject);
            GameObject Coin = PoolSpawn.Instance.Spawn(PoolType.BonuesGold);
            Coin.transform.position = transform.position;
            SetTextGO Txt = Coin.GetComponent<SetTextGO>();
            Txt.SetInforText(Value.ToString());
            Rigidbody2D rigid = Coin.GetComponent<Rigidbody2D>();
            rigid.AddForce(new Vector2(VectorX, 200));
            ControlPlayer.Instance.BonuesGold(Value);

        }
    }
}
