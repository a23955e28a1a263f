using UnityEngine;

/// <summary>
/// Water that, when a StoneFire collider enters, puts out the stone and hides its own particles.
/// </summary>
public class TrapWaterControl : MonoBehaviour
{
    public GameObject ParticleWater;
    StoneCollider stone;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.tag == "StoneFire")
        {
            // The StoneFire collider must sit on or under a StoneCollider.
            stone = other.GetComponentInParent<StoneCollider>();
            stone.ColliderWithWater();
            ParticleWater.SetActive(false);
        }
    }
}
