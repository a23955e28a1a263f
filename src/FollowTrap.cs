/*
 * Starts a moving trap when the ninja touches it: the object then moves right at 4 units per
 * second while Trap is shown and shaken for timeTrap seconds, after which DestroyTrap hides it and
 * puts it back at StartPos. Whenever the player is to the left of it, it resets at once.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class FollowTrap : MonoBehaviour {

    public GameObject Trap;
    public Vector3 StartPos;

    private ControlPlayer player;

    public float timeTrap;
    private bool isOnTrap;

    private Sequence mySequence;
    private Tweener tweener;

	// Use this for initialization
	void Start () {
        Trap.SetActive(false);
        isOnTrap = false;
        StartPos = this.transform.position;
        player = ControlPlayer.Instance;
	}
	
	// Update is called once per frame
	void Update () {

        if (isOnTrap)
        {
            this.transform.Translate(Vector3.right * 4 * Time.deltaTime);
        }

        // This check also runs while idle; StopAllCoroutines cancels a pending DestroyTrap so it
        // cannot hide a later run early.
        if (player.transform.position.x < this.transform.position.x)
        {
            isOnTrap = false;
            this.transform.position = StartPos;
            Trap.SetActive(false);
            StopAllCoroutines();
        }
	}

    void OnTriggerEnter2D(Collider2D other){
        // Touches while the trap runs change nothing: it runs its full time from the first one.
        if(other.tag == "Ninja" && !isOnTrap){
            isOnTrap = true;
            StartTrap();
        }
    }

    void StartTrap(){

        if (isOnTrap)
        {
            Trap.SetActive(true);
            isOnTrap = true;
            StartCoroutine(DestroyTrap());
            tweener = Trap.transform.DOShakePosition(timeTrap, new Vector3(0.1f,0.1f,0f ), 12, 12f, false, false);
        }
    }

    IEnumerator DestroyTrap(){
        yield return new WaitForSeconds(timeTrap);
        isOnTrap = false;
        this.transform.position = StartPos;
        Trap.SetActive(false);

    }
}
