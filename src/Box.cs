/*
 * A breakable box. A hit from an object tagged DartNinja, SkillSpeed or Trap destroys it and
 * spawns a pooled break effect at its position. It then drops the bonus chosen by _type, and a
 * dart that hit it goes back to the pool. Dropped items are pooled and flung upward with a random
 * sideways force.
 */
using System;
using UnityEngine;
using Dev90Lib.Observer;
using Random = UnityEngine.Random;

public class Box : MonoBehaviour
{
    public TypeBonues _type;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "DartNinja" || other.tag == "SkillSpeed" || other.tag == "Trap")
        {

            // Destroy takes effect after the current frame's updates, so the steps below can still
            // read this box's position.
            Destroy(gameObject);
            GameObject Dead = PoolSpawn.Instance.Spawn(PoolType.EfectDestroyBox);
            Dead.transform.position = transform.position;
            AddItem();
            if (other.tag == "DartNinja")
            {
                PoolSpawn.Instance.DeSpawn(PoolType.Dart, other.gameObject);
            }
        }
    }
    public void AddItem() {
       AudioController.Play("BoxSfx");
        // With int arguments Random.Range excludes the maximum, so the sideways force is a whole
        // number from -50 to 49.
        float VectorX = Random.Range(-50, 50);
        if (_type == TypeBonues.Bomb)
        {
            GameObject Item = PoolSpawn.Instance.Spawn(PoolType.BonuesBomb);
            Item.transform.position = transform.position;
            Rigidbody2D rigid = Item.GetComponent<Rigidbody2D>();
            rigid.AddForce(new Vector2(VectorX, 200));
        }
        // Null drops nothing but still plays the sound above.
        if (_type == TypeBonues.Null)
        {
        }
        if (_type == TypeBonues.Gift)
        {

            GameObject Item = PoolSpawn.Instance.Spawn(PoolType.BonuesGift);
            Item.transform.position = transform.position;
            Rigidbody2D rigid = Item.GetComponent<Rigidbody2D>();
            rigid.AddForce(new Vector2(VectorX, 200));
        }
        if (_type == TypeBonues.Random)
        {
            // valueRandom runs from 0 to 99. A roll of 1–25 or 76–99 drops nothing, 26–50 drops a
            // gift and 51–75 drops a bomb. A roll of 0 matches no branch and also drops nothing.
            int valueRandom = Random.Range(0, 100);
            if (valueRandom > 0 && valueRandom <= 25)
            {
                Debug.Log("null1");
            }
            if (valueRandom > 25 && valueRandom <= 50)
            {
                GameObject Item = PoolSpawn.Instance.Spawn(PoolType.BonuesGift);
                Item.transform.position = transform.position;
                Rigidbody2D rigid = Item.GetComponent<Rigidbody2D>();
                rigid.AddForce(new Vector2(VectorX, 200));
                Debug.Log("money");
            }
            if (valueRandom > 50 && valueRandom <= 75)
            {
                GameObject Item = PoolSpawn.Instance.Spawn(PoolType.BonuesBomb);
                Item.transform.position = transform.position;
                Rigidbody2D rigid = Item.GetComponent<Rigidbody2D>();
                rigid.AddForce(new Vector2(VectorX, 200));
                Debug.Log("bomb");
            }
            if (valueRandom > 75 && valueRandom <= 100)
            {
                Debug.Log("null2");
            }

        }
    }

}
