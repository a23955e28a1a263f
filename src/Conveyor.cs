/*
 * Makes a belt that carries the ninja: while a Ninja-tagged collider is inside the trigger, the
 * ControlPlayer singleton is moved left or right at speed each frame, and the IMMove visual
 * scrolls right at 2 units per second, looping back to StarPos once it passes EndPos.
 */
using UnityEngine;

public class Conveyor : MonoBehaviour {
    public GameObject IMMove;
    public Transform StarPos;
    public Transform EndPos;

    public bool IsMoveLeft;

    private bool isMove;
    private ControlPlayer player;

    public float speed;
	// Use this for initialization
	void Start () {
        player = ControlPlayer.Instance;
        IMMove.transform.position = StarPos.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // isMove is set only by trigger enter and exit, so the push stops as soon as the ninja
        // leaves.
        if (isMove)
        {
            if (IsMoveLeft)
            {
                player.transform.Translate(Vector3.left * speed * Time.deltaTime);
            }
            else
            {
                player.transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
        }

        IMMove.transform.Translate(Vector3.right * 2 * Time.deltaTime);

        // Only x is compared, so the wrap expects StarPos to the left of EndPos.
        if (IMMove.transform.position.x > EndPos.position.x)
        {
            IMMove.transform.position = StarPos.transform.position;
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Ninja"){
            isMove = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            isMove = false;
        }
    }

}
