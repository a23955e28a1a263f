/*
 * A Spine-animated enemy behind a door that watches the ControlPlayer singleton. When the player
 * stands before it, under 10 units away horizontally and under 1 vertically, and is in control, it
 * fades out the black backdrop and slides the door 1.5 units aside. Once the door reaches its end
 * it loops the shoot animation, whose attack event spawns a pooled dart. Otherwise it slides the
 * door back, fades the backdrop in and returns to idle. A DartNinja or SkillSpeed hit switches it
 * to the die animation, after which it never opens or starts shooting again.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;
using DG.Tweening;
public class Shooter : MonoBehaviour
{
    public GameObject Door;
    public GameObject BGRBlack;
    private SpriteRenderer sprt;
    private DG.Tweening.Sequence mysequence;
    private ControlPlayer player;
    public Vector3 StartPos;
    public Vector3 EndPos;
    /// <summary>
    /// This is the last animation set through SetAnim. Update compares against it so the same
    /// animation is not restarted each frame, and a value of AnimDie blocks both opening and
    /// shooting.
    /// </summary>
    public string OldAnim;
    public bool shooterLeft;
    public SkeletonAnimation skeletonanimation;
    /// <summary>
    /// These are edge flags: isOpen lets OpenTrap run once per entry into view, and isClose lets
    /// CloseTrap run once per exit, each run swapping the two. Both start true, so the first frame
    /// out of view also runs CloseTrap.
    /// </summary>
    public bool isOpen;
    public bool isClose;
    public bool isView;
    private BoxCollider2D boxCol;

    #region Anims
    [SpineAnimation()]
    public string AnimShoot = "Choice AnimShot";
    [SpineAnimation()]
    public string AnimIdle = "Choice AnimIdle";
    [SpineAnimation()]
    public string AnimDie = "Choice AnimDie";
    #endregion

    #region Events
    [SpineEvent()]
    public string EventAttack = "Choice Event Attack";

    #endregion

    // Use this for initialization
    void Start()
    {
        mysequence = DOTween.Sequence();
        SetAnim(AnimIdle);
        OldAnim = AnimIdle;
        isOpen = true;
        isClose = true;
        BGRBlack.SetActive(true);
        sprt = BGRBlack.GetComponent<SpriteRenderer>();
        player = ControlPlayer.Instance;
        // The door's position at Start is the closed position, and EndPos is measured from it.
        StartPos = Door.transform.position;
		CastEvent ();
        boxCol = GetComponent<BoxCollider2D>();
        if (shooterLeft)
        {
            // Example: a door at x = 4 opens to x = 5.5 for a left shooter, or to x = 2.5
            // otherwise. The scale faces the sprite the matching way.
            EndPos = new Vector3(StartPos.x + 1.5f, StartPos.y, 0);
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            EndPos = new Vector3(StartPos.x - 1.5f, StartPos.y, 0);
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    void CastEvent() {
		// The attack event from any animation on this skeleton reaches CheckEvent and then
		// AddDart.
		skeletonanimation.state.Event+= CheckEvent;
}

	void CheckEvent(TrackEntry trackEntry, Spine.Event e) {
			if (e.data.name == EventAttack)
		{
			Debug.LogWarning ("ADD Dart");
			AddDart();
		}
	}
	
	// Update is called once per frame
    void Update()
    {
        if (shooterLeft)
        {
            // For a left shooter the player must be to its left and closer than 10 units. For
            // example, with the shooter at x = 20, a player at 12 (gap 8) is in view and a player
            // at 8 (gap 12) is not.
            if (OldAnim != AnimDie && !player.IsDummy)
            {
                if (Mathf.Abs(transform.position.y - player.transform.position.y) < 1)
                {
                    if (transform.position.x - player.transform.position.x < 10)
                    {
                        if (transform.position.x > player.transform.position.x && player.isControl)
                        {
                            isView = true;
                            if (isOpen)
                            {
                                boxCol.enabled = true;
                                OpenTrap();
                                isOpen = false;
                                isClose = true;
                            }
                            if (OldAnim != AnimDie && OldAnim != AnimShoot)
                            {
                                // Shooting waits until the open tween has placed the door exactly
                                // at EndPos.x, at least 0.7 s after opening starts.
                                if (Door.transform.position.x == EndPos.x)
                                {
                                    SetAnim(AnimShoot);
                                }
                            }
                            return;
                        }
                    }
                }
            }
        
            // Reached whenever any view check fails, including after death.
            isView = false;
            if (isClose) 
            {
                CloseTrap();
                isClose = false;
                isOpen = true;
            }
            
            if (OldAnim != AnimIdle && OldAnim != AnimDie)
            {
                SetAnim(AnimIdle);
            }
            return;
        }
        else
        {
            // This mirrors the left branch: the player must be to the right and closer than 10
            // units.
            if (OldAnim != AnimDie)
            {
                if (Mathf.Abs(transform.position.y - player.transform.position.y) < 1)
                {
                    if (player.transform.position.x - transform.position.x < 10)
                    {
                        if (transform.position.x < player.transform.position.x && !player.IsDummy && player.isControl)
                        {
                            isView = true;
                            if (isOpen)
                            {
                                boxCol.enabled = true;
                                OpenTrap();
                                isOpen = false;
                                isClose = true;
                            }
                            if (OldAnim != AnimDie && OldAnim != AnimShoot)
                            {
                                if (Door.transform.position.x == EndPos.x)
                                {
                                    SetAnim(AnimShoot);
                                }
                            }
                            return;
                        }
                    }
                }
            }

            isView = false;
            if (isClose) 
            {
                CloseTrap();
                isClose = false;
                isOpen = true;
            }
            if (OldAnim != AnimIdle && OldAnim != AnimDie)
            {
                SetAnim(AnimIdle);
            }
        }

    }

    public DG.Tweening.Tweener MoveGameObject(Transform _trans, Vector3 _endPos, float _time)
    {

        return _trans.DOMove(_endPos, _time);
    }

    public DG.Tweening.Tweener AlphaImage(SpriteRenderer _sprite, float _endValue, float _time)
    {
        return _sprite.DOFade(_endValue, _time);
    }

    void OpenTrap() {
        Debug.Log("OpenTrap");

        // The close sequence is stopped where it is, and the door opens from there.
        mysequence.Kill();
        mysequence = DOTween.Sequence();
        
        // The backdrop fades out over 0.2 s first, and then the door slides to EndPos over 0.5 s.
        mysequence.Append(AlphaImage(sprt, 0f, 0.2f));
        mysequence.Append(MoveGameObject(Door.transform, EndPos, 0.5f));


    }

    void CloseTrap() {
        Debug.Log("Close Trap");
        // A new sequence is made for every close; the earlier one is stopped where it is.
        mysequence.Kill();
        mysequence = DOTween.Sequence();
        mysequence.Restart(true);

        // Closing runs in the reverse order: the door returns first and then the backdrop fades
        // back in.
        mysequence.Append(MoveGameObject(Door.transform, StartPos, 0.5f));
        mysequence.Append(AlphaImage(sprt, 1f, 0.2f));
    }

    void SetAnim(string _st) {
        // Only the three known names have any effect; any other string leaves OldAnim unchanged.
        if (_st == AnimShoot)
        {
            skeletonanimation.AnimationState.SetAnimation(0, AnimShoot, true);
            OldAnim = AnimShoot;
        }

        if (_st == AnimIdle) 
        {
            skeletonanimation.AnimationState.SetAnimation(0, AnimIdle, true);
            OldAnim = AnimIdle;
        }

        if (_st == AnimDie)
        {
            // The die animation plays once and disables the box collider, which only OpenTrap
            // enables again, and OpenTrap never runs after death.
            skeletonanimation.AnimationState.SetAnimation(0, AnimDie, false);
            OldAnim = AnimDie;
            StartCoroutine(HideDead());
            boxCol.enabled = false;
        }
    }

    IEnumerator HideDead() {
        yield return new WaitForSeconds(2);
        
    }

    void AddDart() 
    {
        // No dart is spawned while the player is not in control, even if the attack event fires.
        if (player.isControl) { 
            GameObject gb = PoolSpawn.Instance.Spawn(PoolType.DartEnemyShoot);
            // The dart appears 0.8 units above the shooter and flies at speed 20, leftward for a
            // left shooter.
            gb.transform.position = new Vector3(transform.position.x, transform.position.y + 0.8f, 0);
            DartEnemyShooter ds = gb.GetComponent<DartEnemyShooter>();
            if (shooterLeft)
            {
                ds.SetInforDart(true, 20);
            }
            else
                ds.SetInforDart(false, 20);
        
        }
    }
    
    void OnTriggerEnter2D(Collider2D other) {
        // Either hit kills the shooter and puts a blood effect one unit above it.
        if (other.tag == "DartNinja" || other.tag == "SkillSpeed")
        {
            SetAnim(AnimDie);
            GameObject gb = PoolSpawn.Instance.Spawn(PoolType.EfBlood);
            gb.transform.position = new Vector3(transform.position.x, transform.position.y + 1, 0);
        }
    }
}
