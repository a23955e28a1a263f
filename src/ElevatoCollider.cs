/*
 * While a Ninja-tagged object touches this trigger it is parented to this object's parent so it
 * rides along, and unparented to the scene root on exit; unless IsRotate is set, rotation is reset
 * to zero every frame.
 */
using UnityEngine;

public class ElevatoCollider : MonoBehaviour {
    // Use this for initialization
    public bool IsRotate;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (!IsRotate)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
	}

    void OnTriggerEnter2D(Collider2D other){
        if(other.gameObject.tag == "Ninja"){

            other.gameObject.transform.SetParent(this.gameObject.transform.parent);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Ninja")
        {
           
            other.gameObject.transform.SetParent(null);
        }
    }
}
