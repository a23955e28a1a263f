/*
 * At Start the Make object is set to -90 degrees about z. A Ninja entering the trigger rotates it
 * to 0 in 0.1 s, unless the player's SkillSpeedCollider is active.
 */
using UnityEngine;
using DG.Tweening;
public class TrapMake2 : MonoBehaviour
{
    public GameObject Make;
    ControlPlayer player;
	// Use this for initialization
	void Start () 
    {
        Make.transform.eulerAngles = new Vector3(0, 0, -90);
        player = ControlPlayer.Instance;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.tag == "Ninja" && !player.SkillSpeedCollider.activeInHierarchy)
        {
            StartTrap();
        }
    }

    void StartTrap() 
    {
        
            Make.transform.DOLocalRotate(new Vector3(0, 0, 0), 0.1f).Play().SetEase(Ease.InOutSine);

    }
}
