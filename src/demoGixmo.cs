using UnityEngine;

public class demoGixmo : MonoBehaviour {
    public Transform PointA;
    public Transform PointB;
	// Use this for initialization
    void Start()
    {

    }

	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Draws a grey editor line between PointA and PointB. Only PointA is checked for null.
    /// </summary>
    void OnDrawGizmos()
    {
        if (PointA != null)
        { 
            Gizmos.color = Color.gray;
         
            Gizmos.DrawLine(PointA.position, PointB.position);
        }
    }
}
