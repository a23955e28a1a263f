/*
 * Throws a stone when a Ninja enters the trigger. The stone, hidden at Start, is shown, and the
 * Rigidbody2D found at Start is pushed sideways by addForce: leftward when isAddForceLeft is set,
 * otherwise rightward.
 */
using UnityEngine;

public class ColliderStoneTrap : MonoBehaviour
{
    private Rigidbody2D Rib;
    public bool isAddForceLeft = false;
    public float addForce;
    public GameObject Stone;

    void OnEnable() 
    {
      
    }
	// Use this for initialization
	void Start () 
    { 
        Rib = GetComponentInChildren<Rigidbody2D>();
        Stone.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.tag == "Ninja") 
        {
            Stone.SetActive(true);
            if (isAddForceLeft)
            {
                Rib.AddForce(new Vector3(-addForce, 0, 0));
            }
            else
                Rib.AddForce(new Vector3(addForce, 0, 0));
        }
    }

}
