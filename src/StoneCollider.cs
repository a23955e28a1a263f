/*
 * A burning stone on a joint. Each DartNinja that hits it is destroyed through its MoveDart, and
 * the hit pushes the stone away from the player with a horizontal force of 300. ColliderWithWater
 * puts out the fire and darkens the stone without releasing it.
 */
using UnityEngine;
using DG.Tweening;
public class StoneCollider : MonoBehaviour
{
    ControlPlayer player;
    SpriteRenderer spriteRender;
    private Rigidbody2D Rib;
    public GameObject Fire;
    public bool LStone;
    int numDart;
	// Use this for initialization
	void Start () 
    {
        Rib = GetComponent<Rigidbody2D>();
        spriteRender = GetComponent<SpriteRenderer>();
        player = ControlPlayer.Instance;
        numDart = 1;
        Fire.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.tag == "DartNinja") 
        {
            MoveDart MD = other.gameObject.GetComponent<MoveDart>();
            MD.DestroyDart();
            if (player.transform.position.x < transform.position.x)
            {
                Rib.AddForce(new Vector2(300, 0));
                Debug.Log("vso day");

            }
            else 
            {
                Rib.AddForce(new Vector2(-300, 0));
                Debug.Log("vseeo day");
            }

            // numDart starts at 1, so the first hit leaves 0. Only the second hit, at -1, disables
            // the hinge, puts out the fire and fades the stone to black. A stone without a
            // HingeJoint2D is never released.
            numDart--;
                
            if (gameObject.GetComponent<HingeJoint2D>() != null && numDart < 0)
            {
                gameObject.GetComponent<HingeJoint2D>().enabled = false;
                Fire.SetActive(false);
                spriteRender.DOColor(Color.black, 1);
                
            }
        }
    }

    

    public void ColliderWithWater() {
        Fire.SetActive(false);
        spriteRender.DOColor(Color.black, 1);

        }
    
}
