/*
 * A one-shot trigger for a spike wall. The first Ninja to enter starts the SpikeWallTrap on a
 * parent, turns the handle to -30 degrees over half a second and shows the icon; later entries do
 * nothing.
 */
using UnityEngine;
using DG.Tweening;
public class ColliderStartTrapWallSpike : MonoBehaviour
{
    bool isTrap;
    public GameObject Icon;
    public GameObject Handle;
	// Use this for initialization
	void Start () 
    {
        isTrap = true;
        Icon.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.tag == "Ninja" && isTrap)
        {
            SpikeWallTrap SpikeTrap = GetComponentInParent<SpikeWallTrap>();
            SpikeTrap.StartTrap();
            Handle.transform.DORotate(new Vector3(this.transform.rotation.x, this.transform.rotation.y, -30), 0.5f);
            Icon.SetActive(true);
            isTrap = false;
        }
    }
}
