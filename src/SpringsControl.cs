/*
 * A spring pad. A Ninja entering the trigger is pushed toward EndPos, the player switches to
 * AnimJump, and the Animator's Status becomes 1.
 */
using UnityEngine;

public class SpringsControl : MonoBehaviour
{
    public float MaxForce;
    public Transform EndPos;
    Animator anim;
    ControlPlayer player;
	// Use this for initialization
	void Start () 
    {
        anim = GetComponent<Animator>();
        player = ControlPlayer.Instance;
	}
	
	// Update is called once per frame
	void Update () {
        Debug.DrawLine(this.transform.position, EndPos.transform.position);
	}

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.gameObject.tag == "Ninja")
        {
            Debug.Log("collision ...");
            // direct is not normalized, so the force grows with the distance to EndPos. For
            // example, EndPos 2 units up with MaxForce 300 gives a force of (0, 600).
            Vector3 direct = EndPos.position - transform.position;
            Rigidbody2D rb = other.gameObject.GetComponent<Rigidbody2D>();
            rb.AddForce(new Vector2(direct.x * MaxForce, direct.y * MaxForce));
            Debug.Log("Them Luc TU Lo Xo");

            player.SetAnim("AnimJump");
            player.OldTypeAnim = "AnimJump";
            ChangeStatus(1);
        }
    }

    public void ChangeStatus(int _stt) 
    {
        anim.SetInteger("Status", _stt);
    }


   
}
