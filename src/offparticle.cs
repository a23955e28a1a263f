using UnityEngine;
using System.Collections;

/// <summary>
/// Flashes the Partt object for 0.5 s when a Trap-tagged collider is entered.
/// </summary>
public class offparticle : MonoBehaviour {
    public GameObject Partt;
	// Use this for initialization
	void Start () {
	
	}
    void OnEnable()
    {
        
    }
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D coll)
    {
        Debug.Log("ddsds");
        if(coll.gameObject.tag =="Trap")
        {
            Debug.Log("dsds");
            Partt.gameObject.SetActive(true);
            // A new touch starts the half second again.
            StopAllCoroutines();
            StartCoroutine(OffPar());
        }
    }
    IEnumerator OffPar()
    {
        yield return new WaitForSeconds(0.5f);
        Partt.SetActive(false);
    }
}
