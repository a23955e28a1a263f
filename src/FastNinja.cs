/*
 * Controls an enemy ninja that waits at its start position and dashes at the player. Each frame
 * Update checks whether the player is within rankAttack horizontally and 0.3 vertically; if so and
 * the player can be hit, it plays the skill animation, turns on ColliderTrap and runs a sequence
 * moving it 2 local units toward the player's side. OnSkillComplete then puts it back at StartPos
 * with a smoke effect, and a hit by a dart or speed skill plays the die animation, after which the
 * object is destroyed.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class FastNinja : MonoBehaviour {

    public GameObject ColliderTrap;

    /// spine anim
    [SpineAnimation]
    public string AnimIdle = "Choice Anim Idle";
    [SpineAnimation]
    public string AnimRun = "Choice Anim Run";
    [SpineAnimation]
    public string AnimSkill1 = "Choice Anim Skill 1";
    [SpineAnimation]
    public string AnimDie = "Choice Anim Die";

    [SpineEvent]
    public string EventAtack = "Choice Event Attack";
    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// isView is the per-frame sight result, isAttack stays false from a dash's start until
    /// OnSkillComplete, and IsControl turns false on death.
    /// </summary>
    private bool isView;
    private bool isAttack;
    private bool IsControl;
    public float rankAttack;
    public LayerMask LayerRayCast;
    public Transform startPointRaycast;

    private Vector3 StartPos;

    private ControlPlayer player;

    private float PosLeftX;
    private float PosRightX;

    private Sequence mySequence;

	// Use this for initialization
	void Start () {
        IsControl = true;
        isAttack = true;
        ColliderTrap.SetActive(false);
        player = ControlPlayer.Instance;
        SetAnim(AnimIdle);
        CastEvent();
        StartPos = this.transform.position;
        // Dash targets are fixed from the local x at start: local x 5 gives 3 and 7. StartPos, by
        // contrast, is the world position the ninja is snapped back to.
        PosLeftX = this.transform.localPosition.x - 2;
        PosRightX = this.transform.localPosition.x + 2;
	}
	
	// Update is called once per frame
	void Update () {
        if (IsControl)
        {


            // Both axes must be close at once: with rankAttack 3, a player 2 units away
            // horizontally but 0.5 above is not seen.
            if ((Mathf.Abs(player.transform.position.x - this.transform.position.x) < rankAttack))
            {
                if (Mathf.Abs(player.transform.position.y - this.transform.position.y) < 0.3f)
                {

                    isView = true;
                }
                else
                {
                    isView = false;
                }
            }
            else
            {
                isView = false;
            }


            // No attack starts while the player's isControl is false, the player is a dummy, its
            // speed skill collider is active, or a previous dash is still running.
            if (player.isControl && isAttack == true && isView && !player.IsDummy && !player.SkillSpeedCollider.activeInHierarchy)
            {
                mySequence = DOTween.Sequence();
                // PosLeftX and PosRightX are local x. Each side gets two tweens to the same x, so
                // the second one only holds for 0.5 seconds.
                if (this.transform.position.x > player.transform.position.x)
                {
                    mySequence.Append(MoveNinja(this.transform, PosLeftX, 0.3f));
                    mySequence.Append(MoveNinja(this.transform, PosLeftX, 0.5f));

                }
                else
                {
                    mySequence.Append(MoveNinja(this.transform, PosRightX, 0.3f));
                    mySequence.Append(MoveNinja(this.transform, PosRightX, 0.5f));
                }
                mySequence.OnComplete(() => OnSkillComplete());

                SetAnim(AnimSkill1);
                ColliderTrap.SetActive(true);
                isAttack = false;
            }

            // Facing changes only when the ninja is exactly at StartPos, so it holds during a
            // dash: localScale x 1 when the player is to the left, -1 otherwise.
            if (this.transform.position == StartPos)
            {
                if (player.transform.position.x < this.transform.position.x)
                {
                    ChangeVectorView(true);
                }
            }

            if ((this.transform.position == StartPos))
            {
                if (player.transform.position.x >= this.transform.position.x)
                {
                    ChangeVectorView(false);
                }
            }
        }
       
	}

    void CastEvent(){
        // The event handler only logs; the completion handler turns off ColliderTrap after the
        // skill and destroys the object after the die animation.
        skeletonAnimation.state.Event += CheckEventSpine;
        skeletonAnimation.AnimationState.Complete += CheckEndAnimation;
    }

    void CheckEventSpine(Spine.TrackEntry trackEntry, Spine.Event e)
    {
        if (e.data.Name == EventAtack)
        {
			Debug.Log ("ShowTrap");
        }
    }


    void CheckEndAnimation(Spine.TrackEntry trackEntry)
    {
        if (trackEntry.Animation.Name == this.AnimSkill1)
        {
           
            ColliderTrap.SetActive(false);
        }

        if (trackEntry.Animation.Name == this.AnimDie)
        {
            Destroy(this.gameObject);
        }

    }

    /// <summary>
    /// Each known name sets track 0 and only AnimRun loops; an unknown name changes nothing. Idle
    /// also turns off ColliderTrap.
    /// </summary>
    void SetAnim(string _aNim)
    {
        if (_aNim == this.AnimRun)
        {
            this.skeletonAnimation.AnimationState.SetAnimation(0, AnimRun, true);
        }

        if (_aNim == this.AnimDie)
        {
            this.skeletonAnimation.AnimationState.SetAnimation(0, this.AnimDie, false);
        }

        if (_aNim == this.AnimSkill1)
        {
            this.skeletonAnimation.AnimationState.SetAnimation(0, AnimSkill1, false);
        }

        if (_aNim == this.AnimIdle)
        {
            this.skeletonAnimation.AnimationState.SetAnimation(0, this.AnimIdle, false);
            ColliderTrap.SetActive(false);
        }
    }

    
	private Tweener MoveNinja(Transform _trans, float _endPos, float _time)
	{
        return _trans.DOLocalMoveX(_endPos, _time, false);
	}

    void Alphaninja()
    {
        this.skeletonAnimation.skeleton.A = 0f;
    }

    void OnSkillComplete()
    {
        Debug.Log("Skill Complete");
        GameObject EfSmokeHide = PoolSpawn.Instance.Spawn(PoolType.EfSmokeHide);
        // The smoke is placed 0.3 above where the dash ended, before the ninja is moved back.
        EfSmokeHide.transform.position = new Vector3(this.transform.position.x,this.transform.position.y + 0.3f);
        this.transform.position = StartPos;
        SetAnim(AnimIdle);
        isAttack = true;
    }

    void ChangeVectorView(bool _isViewLeft){
        if(_isViewLeft){
            this.transform.localScale = new Vector3(1, 1, 1);
        }else{
            this.transform.localScale = new Vector3(-1, 1, 1);

        }
    }

   
	void OnTriggerEnter2D(Collider2D other){

		if (other.tag == "DartNinja" || other.tag == "SkillSpeed") {
            // IsControl makes the first hit count once. After that it also stops all further
            // updates while the die animation plays; a dash under way stops where it is.
            if (IsControl)
            {
                mySequence.Kill();
                SetAnim(AnimDie);
                IsControl = false;
            }

		}
	}
}
