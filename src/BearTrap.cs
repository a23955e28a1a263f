/*
 * The trap sways until an object tagged "Ninja" enters it. If the player's speed-skill collider is
 * active, the trap destroys itself. Otherwise it snaps beside the player, stuns them and closes
 * its two jaws, then counts timeTrap down. When the count ends it hands control back and destroys
 * itself. Player state is changed through ControlPlayer.Instance fields.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Facebook.Unity;
using Dev90Lib.Observer;
using Random = UnityEngine.Random;

public class BearTrap : MonoBehaviour
{
    public float alphaRotate;
    public GameObject TrapLeft;
    public GameObject TrapRight;
    Sequence mySequence;
    private ControlPlayer player;
    bool isRuntrap=true;
    public float timeTrap;
    // Use this for initialization
    void Start()
    {
        player = ControlPlayer.Instance;
        StartShake();
        isRuntrap = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isRuntrap)
        {
            timeTrap -= Time.deltaTime;

        }
        // This check runs even while the countdown is paused, so a timeTrap of zero or below
        // destroys the trap on the next frame.
        if (timeTrap <= 0)
        {
            DestroyTrap();
            timeTrap = 10;
            isRuntrap = false;
        }
    }

    void StartShake()
    {
        // Starting tilted to +alphaRotate lets the endless sequence swing to -alphaRotate and
        // back, one second each way.
        transform.eulerAngles = new Vector3(0, 0, alphaRotate);
        mySequence = DOTween.Sequence();
        mySequence.Append(Shake(-alphaRotate));
        mySequence.Append(Shake(alphaRotate));
        mySequence.SetLoops(-1);

    }
    Tweener Shake(float _alpha)
    {
        return transform.DORotate(new Vector3(0, 0, _alpha),1f);
    }
    void FallTrap()
    {
        TrapLeft.transform.DORotate(new Vector3(0, 0, -43), 0.2f).Play();
        TrapRight.transform.DORotate(new Vector3(0, 0, 43), 0.2f).Play();
        mySequence.Kill();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Ninja")
        {
            if (player.SkillSpeedCollider.activeInHierarchy)
            {
                DestroyTrap();
            }
            else
            {
                StartTrap();
            }
        }
    }

    void StartTrap() {

        // Places the trap 0.3 units from the player on the side it was already on, and 0.2 units
        // below the player.
        if (player.transform.position.x < transform.position.x)
        {
            transform.position = new Vector3(player.transform.position.x - 0.3f,player.transform.position.y -0.2f,0);
        }
        else {
            transform.position = new Vector3(player.transform.position.x + 0.3f, player.transform.position.y - 0.2f, 0);
        }
        player.isControl = false;
        player.SetAnim("AnimStune");
        player.OldTypeAnim = "AnimIdle";
        player.StatusMove = TypeMove.Idle;
        isRuntrap = true;
        FallTrap();
    }
    void DestroyTrap()
    {
        // Control and idle movement are restored only when player.isCollider is true; the trap is
        // destroyed either way.
        if (player.isCollider == true)
        {
            player.SetAnim("AnimIdle");
            player.StatusMove = TypeMove.Idle;
            player.ClickMoveRight = false;
            player.ClickMoveLeft = false;
            player.ChangeVectorMove(TypeMove.Idle);
            player.isControl = true;
        }
        Destroy(gameObject);
    }
}
