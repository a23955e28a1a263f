/*
 * Each frame casts a ray 2 units straight down from this object against groundLayer, hiding the
 * ColliderTrap object while ground is hit and showing it while nothing is.
 */
using UnityEngine;

public class AxisControl : MonoBehaviour
{
    public LayerMask groundLayer;
    public GameObject ColliderTrap;
	// Use this for initialization
	void Start ()
    {
	
	}

	// Update is called once per frame
	void Update () {
        RaycastHit2D Ray = Physics2D.Raycast(transform.position, Vector2.down, 2f, groundLayer);
        if(Ray.collider !=null)
        {
            Debug.DrawLine(transform.position, Ray.point, Color.blue);
            // activeInHierarchy is checked first so SetActive runs only when the state changes.
            if (ColliderTrap.activeInHierarchy)
            {
                ColliderTrap.SetActive(false);
            }
        }
        else
        {
            if (!ColliderTrap.activeInHierarchy)
            {
                ColliderTrap.SetActive(true);
            }
        }

    }

    void CloseTrap()
    {
    }

    void OpenTrap()
    {
    }
}
