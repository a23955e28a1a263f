/*
 * A dropped bonus item that an object tagged "Ninja" destroys on touch. If its type is Bomb, each
 * enable starts a 1.5-second timer. When the timer ends, the item spawns the explosion prefab at
 * its position and returns to the pool.
 */
using System;
using System.Collections;
using UnityEngine;
using Dev90Lib.Observer;
using Random = UnityEngine.Random;

public class ItemInBomb : MonoBehaviour
{
    public TypeBonues type;
    public GameObject EfectBomb;
    public GameObject Coin;
    public GameObject Mana;

    // Use this for initialization
    void Start()
    {
        if (type == TypeBonues.Bomb)
        {

        }
    }
    void OnEnable()
    {
       
        if (type == TypeBonues.Bomb)
        {
            StartCoroutine(Bomm(1.5f));
        }
    }
    // Update is called once per frame
    void Update()
    {


    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            Destroy(gameObject);
        }
    }
    IEnumerator Bomm(float _time)
    {
        
        yield return new WaitForSeconds(_time);
        Instantiate(EfectBomb, transform.position, Quaternion.identity);
        PoolSpawn.Instance.DeSpawn(PoolType.BonuesBomb, gameObject);

    }
}
