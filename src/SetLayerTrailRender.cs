using UnityEngine;

/// <summary>
/// Sets the sorting order of the TrailRenderer on this object so the trail draws at the wanted
/// depth.
/// </summary>
public class SetLayerTrailRender : MonoBehaviour
{
    public int idLayer;
	// Use this for initialization
	void Start () 
    {
        // A TrailRenderer must be on the same object; there is no null check.
        TrailRenderer Trail = GetComponent<TrailRenderer>();
        Trail.sortingOrder = idLayer;
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
