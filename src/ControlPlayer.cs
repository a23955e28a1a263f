/*
 * Runs the player character in a 2D side-scroller. Button handlers set movement flags, and Update
 * moves the transform. Update also fires short left, right and down raycasts to handle wall
 * sliding, jump refills and the choice of Spine animation. Further rays aim a dash skill that
 * DOTween moves along. OldTypeAnim is the shared state: SetAnim records the key it started, and
 * the input handlers and ray branches compare against it so an animation is not restarted every
 * frame. Trigger contacts lead to CheckDie, which locks control, spends a life and, if lives
 * remain, runs PlayAgain, AddEfectRevival and DelayIsControl in a chain to respawn at the latest
 * checkpoint.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Spine.Unity;
using Spine;
using Dev90Lib.Observer;
using UnityEngine.UI;
using MadLevelManager;

/// <summary>
/// Awake stores the most recently woken instance in the static Instance, so other scripts reach the
/// player through it.
/// </summary>
public class ControlPlayer : MonoBehaviour
{
	/// <summary>
	/// Initial x scale, read in Start before the first flip. ChangeLocalScaleX mirrors by its sign,
	/// so a value of 0.3 gives a scale of (-0.3, 0.3, 1) when facing right. Update also uses it to
	/// scale the bone offset.
	/// </summary>
	private float startScaleX;
    /// <summary>
    /// Holds the key last passed to SetAnim, not the Spine animation name. Two keys differ from
    /// their fields: "ClingToTheWall" plays AnimClingToTheWall, and "AnimDieThunder" plays
    /// AnimDieElectri.
    /// </summary>
    public string OldTypeAnim = "AnimRun";
	/// <summary>
	/// Each of these strings is the Spine animation name that SetAnim hands to the AnimationState.
	/// The attribute lets it be picked from the skeleton in the inspector.
	/// </summary>
	[SpineAnimation ("", "")]
	public string AnimRun = "Choice Animation Run";
	[SpineAnimation ("", "")]
	public string AnimIdle = "Choice Animation Idle";
	[SpineAnimation ("", "")]
	public string AnimJump = "Choice Animation Jump";
	[SpineAnimation ("", "")]
	public string AnimDie = "Choice Anim Die";
	[SpineAnimation ("", "")]
	public string AnimAttack = "Choice Anim Attack";
	[SpineAnimation ("", "")]
	public string AnimSkillSpeed = "Choice Anim SkillSpeed";
	[SpineAnimation ("", "")]
	public string AnimClingToTheWall = "Choice Anim ClickTo The Wall";
    [SpineAnimation ("", "")]
    public string AnimClingDart = "Choice Anim Cling Dart";
    [SpineAnimation ("", "")]
    public string AnimRunDart = "Choice Anim Run Dart";
    [SpineAnimation ("", "")]
    public string AnimIdleDart = "Choice Anim Idle Dart";
    [SpineAnimation ("", "")]
    public string AnimJumpDart = "Choice Anim Jump Dart";
    [SpineAnimation ("", "")]
    public string AnimDieElectri = "Choice Anim Die Thunder";
    [SpineAnimation ("", "")]
    public string AnimDieFire = "Choice Anim Die Fire";
    [SpineAnimation ("", "")]
    public string AnimDieAxis = "Choice Anim Die Water Axis";
    [SpineAnimation ("", "")]
    public string AnimFalling = "Choice Anim Falling";
    [SpineAnimation ("", "")]
    public string AnimStune = "Choice Anim Stune";
    /// <summary>
    /// Start looks this bone up with FindBone and uses the result at once, so the name must exist
    /// in the skeleton.
    /// </summary>
    [SpineBone ("", "")]
    public string BoneHead = "Choice Bone Add Trailrender";
	[Header ("Spine")]
	public SkeletonAnimation skeletonAnimation;
    private Bone boneTraiRender;

	[Header ("TraiRender")]
    public Transform trailRender;
    public GameObject SkillSpeedCollider;
    public GameObject efDummy;
    public GameObject efRevival;
    public GameObject efDead;
    public GameObject redScarf;

	[Header ("Check Raycast")]
	public Transform StartpoinRaycast;
	/// <summary>
	/// True while a wall lies within 0.48 units on that side. MoveNinja will not translate toward a
	/// side whose flag is set.
	/// </summary>
	public bool isRayLeft;
	public bool isRayRight;
	/// <summary>
	/// True while ground lies within 1 unit below the ray origin.
	/// </summary>
	public bool isRayDown;
	/// <summary>
	/// Set by the long dash rays, which reach MaxDistanceSkill.
	/// </summary>
	public bool isRaySkillLeft;
	public bool isRaySkillRight;
    /// <summary>
    /// True while the left button is held. MoveLeftUp, CheckDie and PlayAgain clear it.
    /// </summary>
    public bool ClickMoveLeft;
    public bool ClickMoveRight;
    /// <summary>
    /// Dash targets, recomputed every frame in Update and read by SkillSpeed.
    /// </summary>
    private Vector3 PosSkillRight;
    private Vector3 PosSkillLeft;

    /// <summary>
    /// Tween duration for a dash of the full MaxDistanceSkill. Shorter dashes get a proportionally
    /// shorter time.
    /// </summary>
    public float timeSkillSpeed;
	public float MaxDistanceSkill;

    /// <summary>
    /// The active dash tween. CheckDie kills it so a dying player is not carried on.
    /// </summary>
    private Tweener _tweener;

    public static ControlPlayer Instance = null;
	public LayerMask groundLayer;
    /// <summary>
    /// Respawn point. It starts as the object named StartPospoin and is replaced only by a
    /// checkpoint with a larger x.
    /// </summary>
    private GameObject CheckPoin;
    public int numGold ;
    public int numStar;
    public Text txtNumLife;
    public Text txtGold;
    public Text txtStar;
    public GameObject Dart;
    /// <summary>
    /// Gates movement, the wall and ground probes and the decoy timer. It is false from a death
    /// until DelayIsControl runs.
    /// </summary>
    public bool isControl = true;
    /// <summary>
    /// Makes the death bookkeeping in CheckDie run once per life.
    /// </summary>
    public bool isCheckDie = true;
    /// <summary>
    /// Gates all trigger handling and the short probes. It is cleared on death.
    /// </summary>
    public bool isCollider = true;
    /// <summary>
    /// Written only by ChangeLocalScaleX.
    /// </summary>
    public bool ViewRight;

    [Header ("Skill Dummy")]
    public float timeDummy;
    /// <summary>
    /// Countdown for the decoy skill, refilled from timeDummy.
    /// </summary>
    private float tempTimeDummy;
    public bool IsDummy;
    public GameObject Dummy;

    [Header ("Other")]
    public int canJump;
    public int numLife;
    public float Thrust;
    /// <summary>
    /// Read each frame by MoveNinja.
    /// </summary>
    public TypeMove StatusMove;
    private bool isMove ;

    /// <summary>
    /// Static, so it keeps counting deaths across scene reloads from ResetGame.
    /// </summary>
    public static int _adsNum;
	public float ninjaSpeed;
	/// <summary>
	/// Run speed to restore, since an Idle ChangeVectorMove sets ninjaSpeed to 0.
	/// </summary>
	private float tempSpeed;
    private Rigidbody2D Rib;

	/// <summary>
	/// Sets process-wide settings before anything else runs. A time scale of 1.6 also speeds up
	/// Time.deltaTime movement and every WaitForSeconds delay in this class.
	/// </summary>
	void Awake ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // With this scale, WaitForSeconds(1f) lasts about 0.625 real seconds (1 / 1.6).
        Time.timeScale = 1.6f;
        Application.targetFrameRate = 30;
        QualitySettings.vSyncCount = 0;
         // Removes an object tagged AudioOff if one exists in the scene.
         var myAudioSource = GameObject.FindGameObjectWithTag("AudioOff");
         if (myAudioSource){
             Destroy(myAudioSource);
         }
         

		Instance = this;
 	}
 	// Use this for initialization
 	void Start ()
 	{
        // Needs every inspector reference set. The three particle effects are stopped here so they
        // only play when triggered later.
        AdsManager._Instance.LoadFullAds();
        efDummy.GetComponent<ParticleSystem>().Stop();
        efRevival.GetComponent<ParticleSystem>().Stop();
        efDead.GetComponent<ParticleSystem>().Stop();
         redScarf.SetActive(true);
         // The object found by name becomes the first respawn point and the baseline for
         // checkpoint x comparisons.
         CheckPoin = GameObject.Find("StartPospoin");

        SkillSpeedCollider.SetActive (false);
        ClickMoveLeft = false;
        ClickMoveRight = false;
		// Must be read before ChangeLocalScaleX(false) negates the x scale, or startScaleX would
		// carry the mirrored sign.
		startScaleX = this.transform.localScale.x;
        ChangeLocalScaleX(false);
		
        SetAnim ("AnimIdle");
        OldTypeAnim = "AnimIdle";
        txtStar.text = "x" + numStar ;

         // In dead mode, lives come from their own key, and the current level number is stored. It
         // is parsed from the level name after its first six characters, so "Level 12" gives 12. A
         // non-numeric remainder makes int.Parse throw.
         if(ES2.Load<bool>("KeyDeadMode")){
             numLife = ES2.Load<int>("KeyDeadModeLive");
             txtNumLife.text = "x" + numLife ;
             string nameLevel = MadLevel.currentLevelName;
             string stringLevel = nameLevel.Substring(6);
             int  numLvDead = int.Parse(stringLevel);
             ES2.Save<int>(numLvDead,"KeyCurrentLevel");
         } else {
             numLife = ES2.Load<int>("KeyLive");
             txtNumLife.text = "x" + numLife ;
         }


             // The gold count starts from the "coins" funds reported by SIS.DBManager.
             numGold = SIS.DBManager.GetFunds("coins");
             txtGold.text = numGold.ToString();
          
         // Ray hexa
         isRayDown = isRayLeft = isRayRight = false;
         isMove = true;
         ViewRight = true;
         // Chay binh thuong
         ninjaSpeed = 5 ;
         canJump = 2;
         tempSpeed = ninjaSpeed;
         StatusMove = TypeMove.Idle;

         Rib = GetComponent<Rigidbody2D>();
         IsDummy = false;
         boneTraiRender = skeletonAnimation.skeleton.FindBone(BoneHead); 

         // Places the trail from the bone's skeleton-space position scaled by 0.2, mirrored by
         // facing. With the bone at (1, 2) and the player at the origin facing right, the trail
         // goes to (-0.2, 0.4).
         Vector3 vectorBone = boneTraiRender.GetSkeletonSpacePosition();
         if (ViewRight){
            trailRender.position = new Vector3(transform.position.x - vectorBone.x * 0.2f , transform.position.y + vectorBone.y * 0.2f , 0f); 
         } else {
            trailRender.position = new Vector3(transform.position.x + vectorBone.x* 0.2f , transform.position.y + vectorBone.y * 0.2f , 0f); 
         }


         // Subscribes the Complete handler. Start runs once, so the handler is added once.
         CastEvent();
 	}
     /// <summary>
     /// Called when a track-0 animation finishes. The run and idle dart throws play once, so they
     /// hand back to the looping run or idle. Any die animation finishing plays the efDead
     /// particles.
     /// </summary>
     void OnEndAnimationEvent (Spine.TrackEntry trackEntry) {
         if (trackEntry.Animation.Name == AnimClingDart) {

         }
         if (trackEntry.Animation.Name == AnimRunDart) {
             SetAnim("AnimRun");
         }
         if (trackEntry.Animation.Name == AnimIdleDart) {
             SetAnim("AnimIdle");

         }
         if (trackEntry.Animation.Name == AnimJumpDart) {
             
         }
         if (trackEntry.Animation.Name == AnimDie ||trackEntry.Animation.Name == AnimDieAxis ||trackEntry.Animation.Name == AnimDieElectri||trackEntry.Animation.Name == AnimDieFire) {
            efDead.GetComponent<ParticleSystem>().Play();
         }
     }


     void CastEvent (){
        skeletonAnimation.AnimationState.Complete += OnEndAnimationEvent;   
    }

     void CheckIventSpine(TrackEntry trackEntry, Spine.Event e){
     }
 	
 	// Update is called once per frame
     void Update()
     {
        // Movement uses the wall flags from the previous frame, because the rays below refresh
        // them only after MoveNinja has run.
        MoveNinja();
        DummyControl();
         // Bone add trailrender
         Vector3 vectorBone = boneTraiRender.GetSkeletonSpacePosition();
         if (ViewRight){
            // Same bone-follow as in Start, but scaled by startScaleX instead of 0.2.
            trailRender.position = new Vector3(transform.position.x - vectorBone.x *startScaleX, transform.position.y + vectorBone.y *startScaleX , 0f); 
         } else {
             trailRender.position = new Vector3(transform.position.x + vectorBone.x * startScaleX, transform.position.y + vectorBone.y * startScaleX , 0f); 
         }
          // Skipped while dead or respawning, so the wall and ground flags keep their last values
          // then.
          if(isControl && isCollider) {
             // A wall on the left zeroes horizontal velocity and gives back at least one jump for
             // a wall jump. If falling and not grounded, the fall is capped to a slide at -1.5.
             // The cling pose faces right, away from the wall, unless right is being held.
             RaycastHit2D hit = Physics2D.Raycast (StartpoinRaycast.position, Vector2.left, 0.48f, groundLayer);
            if (hit.collider != null) {
                Rib.velocity = new Vector2(0,Rib.velocity.y);
                if(canJump < 1){
                    canJump = 1;
                }
                 isRayLeft = true;
                 Debug.DrawLine (StartpoinRaycast.position, hit.point ,Color.blue);
                 if(Rib.velocity.y <0 && isRayDown == false){
                     Rib.velocity = new Vector2(Rib.velocity.x ,- 1.5f);
                     if(OldTypeAnim != "ClingToTheWall" && ClickMoveRight == false) {
                         ChangeLocalScaleX(false);
                         SetAnim("ClingToTheWall");
                         Debug.Log("Thu tu uu tien bam tuong");
                     } 
                 }
            } else {
               // With no left wall, holding left turns the player back to face left, for example
               // after a cling had turned them away.
               isRayLeft = false;
               if(ClickMoveLeft) {
                    ChangeLocalScaleX(true);
                 }
            }


            // Mirror of the left probe: a right wall gives a right-facing slide and a cling that
            // faces left.
            RaycastHit2D hitRight = Physics2D.Raycast (StartpoinRaycast.position, Vector2.right, 0.48f, groundLayer);
            if (hitRight.collider != null) {
                Rib.velocity = new Vector2(0,Rib.velocity.y);
                if(canJump < 1){
                    canJump = 1;
                }
                isRayRight = true;
                Debug.DrawLine (StartpoinRaycast.position, hitRight.point ,Color.blue);
                if(Rib.velocity.y <0 && isRayDown == false){
                    Rib.velocity = new Vector2(0 ,- 1.5f);
                    if (OldTypeAnim != "ClingToTheWall" && ClickMoveLeft == false) {
                        ChangeLocalScaleX(true);
                        SetAnim("ClingToTheWall");
                    }
                }
            } else {
               isRayRight = false;
               if(ClickMoveRight) {
                    ChangeLocalScaleX(false);
                 }
            }


            // The ground ray reaches 1 unit, farther than the 0.48 wall rays.
            RaycastHit2D hitDown = Physics2D.Raycast (StartpoinRaycast.position, Vector2.down, 1f, groundLayer);
            if (hitDown.collider != null) {
                 isRayDown = true;
                if(canJump < 1){
                    canJump = 1;
                }
                Debug.DrawLine (StartpoinRaycast.position, hitDown.point ,Color.blue);
                
                // Only when not rising. With no button held, the pose becomes idle plus landing
                // smoke. Landing while holding right, with OldTypeAnim "AnimFalling", fails the
                // first test, enters the second and switches to run, smoke and right facing. The
                // dart variants count as already idle or running, so they are not interrupted.
                if(Rib.velocity.y <= 0) {   
                    if(OldTypeAnim !="AnimIdle" && OldTypeAnim !="AnimIdleDart" && ClickMoveLeft == false && ClickMoveRight == false) {
                         SetAnim("AnimIdle");//OK
                         AddEFSmoke(PoolType.EfGrounding);
                       } 
                    else if(OldTypeAnim !="AnimRun" && OldTypeAnim !="AnimRunDart"){
                          if(ClickMoveLeft||ClickMoveRight){
                            SetAnim("AnimRun");//OK
                            AddEFSmoke(PoolType.EfGrounding);
                               if(ClickMoveLeft){
                                ChangeLocalScaleX(true);
                                }
                                if(ClickMoveRight){
                                    ChangeLocalScaleX(false);
                                }
                         }
                     



                    }
                  }
                
            } else {
               // Airborne: rising shows the jump loop and falling away from walls shows the fall.
               // Neither replaces the dash animation.
               isRayDown = false;
                if (Rib.velocity.y > 0 && OldTypeAnim != "AnimSkillSpeed" && OldTypeAnim != "AnimJump"){
                    SetAnim("AnimJump");
                }
                if (Rib.velocity.y < 0 && OldTypeAnim != "AnimSkillSpeed" && OldTypeAnim != "AnimFalling" && isRayLeft == false && isRayRight == false){
                    SetAnim("AnimFalling");
                }
            }
         }
         

         // thang Max Skill speed dhajm xuong

            RaycastHit2D hitSpeedLeft = Physics2D.Raycast (StartpoinRaycast.position, Vector2.left, MaxDistanceSkill, groundLayer);
            if (hitSpeedLeft.collider != null) {
                isRaySkillLeft = true;
                PosSkillLeft = new Vector3(hitSpeedLeft.point.x + 0.4f , hitSpeedLeft.point.y , 0);
            } else {
               isRaySkillLeft = false;
                PosSkillLeft = new Vector3(transform.position.x - MaxDistanceSkill + 0.4f, transform.position.y, 0);
            }

            RaycastHit2D hitSpeedRight = Physics2D.Raycast (StartpoinRaycast.position, Vector2.right, MaxDistanceSkill, groundLayer);
            if (hitSpeedRight.collider != null) {
                isRaySkillRight = true;
                PosSkillRight = new Vector3(hitSpeedRight.point.x - 0.4f , hitSpeedRight.point.y , 0);
            } else {
               isRaySkillRight = false;
                PosSkillRight = new Vector3(transform.position.x + MaxDistanceSkill - 0.4f, transform.position.y, 0);
            }
    

     }

    // Move ninja
 	private void MoveNinja ()
    {
        // Moves by transform translation, not physics velocity. At speed 5 and time scale 1.6, one
        // real second covers about 8 units.
        if(isControl){
             if(StatusMove == TypeMove.MoveLeft)
            {
                // Restores the run speed every moving frame, so an earlier Idle zero does not
                // stick.
                ninjaSpeed = tempSpeed;
                if (isRayLeft == false) {
                    transform.Translate(Vector3.left * ninjaSpeed  * Time.deltaTime);
                }
             }
                if(StatusMove == TypeMove.MoveRight)
            {
                ninjaSpeed = tempSpeed;
                if (isRayRight == false) {
                    transform.Translate(Vector3.right * ninjaSpeed * Time.deltaTime);
                }
               
            }
          
            if(StatusMove == TypeMove.Idle)
            {
                 
             }
        }
	  	
    }


 	/// Animation Spine
    public void SetAnim (string _st)
    {   
        // Each known key starts its animation on track 0, replacing the current one, and records
        // the key. Idle, run, jump, cling and stun loop; the rest play once. An unknown key
        // changes nothing.
        if (_st == "AnimIdle") {//OK
			skeletonAnimation.AnimationState.SetAnimation (0, AnimIdle, true);
            OldTypeAnim = "AnimIdle";
		}
        if (_st == "AnimRun") {//OK
			skeletonAnimation.AnimationState.SetAnimation (0, AnimRun, true);
            OldTypeAnim = "AnimRun";
		}
        if (_st == "AnimJump") {//OK
			skeletonAnimation.AnimationState.SetAnimation (0, AnimJump, true);
            OldTypeAnim = "AnimJump";
		}
        if (_st == "AnimDie") {//OK
			skeletonAnimation.AnimationState.SetAnimation (0, AnimDie, false);
            OldTypeAnim = "AnimDie";
		}
        if (_st == "AnimAttack") {// OK
			skeletonAnimation.AnimationState.SetAnimation (0, AnimAttack, false);
            OldTypeAnim = "AnimAttack";
		}
         if (_st == "ClingToTheWall") {
            OldTypeAnim = "ClingToTheWall";
            skeletonAnimation.AnimationState.SetAnimation (0, AnimClingToTheWall, true);
        }
        if (_st == "AnimSkillSpeed") {// ok
			skeletonAnimation.AnimationState.SetAnimation (0, AnimSkillSpeed, false);
            OldTypeAnim = "AnimSkillSpeed";
		}
        if (_st == "AnimClingDart") {
			skeletonAnimation.AnimationState.SetAnimation (0, AnimClingDart, false);
            OldTypeAnim = "AnimClingDart";
		}
        if (_st == "AnimRunDart") {
			skeletonAnimation.AnimationState.SetAnimation (0, AnimRunDart, false);
            OldTypeAnim = "AnimRunDart";
		}
        if (_st == "AnimIdleDart") {
			skeletonAnimation.AnimationState.SetAnimation (0, AnimIdleDart, false);
            OldTypeAnim = "AnimIdleDart";
		}
        if (_st == "AnimJumpDart") {
			skeletonAnimation.AnimationState.SetAnimation (0, AnimJumpDart, false);
            OldTypeAnim = "AnimJumpDart";
		}
        if (_st == "AnimDieAxis") {
			skeletonAnimation.AnimationState.SetAnimation (0, AnimDieAxis, false);
            OldTypeAnim = "AnimDieAxis";
        }
        if (_st == "AnimDieFire") {//OK
			skeletonAnimation.AnimationState.SetAnimation (0, AnimDieFire, false);
            OldTypeAnim = "AnimDieFire";
		}
        if (_st == "AnimDieThunder") {//OK
			skeletonAnimation.AnimationState.SetAnimation (0, AnimDieElectri, false);
            OldTypeAnim = "AnimDieThunder";
		}
        if (_st == "AnimFalling") {
            OldTypeAnim = "AnimFalling";
            skeletonAnimation.AnimationState.SetAnimation (0, AnimFalling, false);
        }
         if (_st == "AnimStune") {
            OldTypeAnim = "AnimStune";
            skeletonAnimation.AnimationState.SetAnimation (0, AnimStune, true);
        }
        
	}
    /// <summary>
    /// Returns the name the SkeletonAnimation reports as current, which is the Spine name and not
    /// the OldTypeAnim key.
    /// </summary>
    string GetAnim()
    {
		return skeletonAnimation.AnimationName;
    }


	/////////// Hanh dong hien tai ////////

	public void MoveLeftDown()
    {
        // Leaving a cling shows the jump pose unless a left wall is still touching, and idle
        // becomes run. While clinging, facing and speed are left to Update's ray branch, which
        // turns the player once the left ray is clear.
        ClickMoveLeft = true;
         StatusMove = TypeMove.MoveLeft;
         if (OldTypeAnim == "ClingToTheWall" && isRayLeft == false) {
             SetAnim("AnimJump");
         }
         if (OldTypeAnim == "AnimIdle" ) {
             SetAnim("AnimRun");
         }
         if (OldTypeAnim != "ClingToTheWall") {
            ChangeVectorMove(TypeMove.MoveLeft); 
         }
	}
	public void MoveLeftUp(){
        // Sets Idle even if the right button is still held. The pose returns to idle only from
        // run, so an airborne release keeps the jump or fall pose.
        StatusMove = TypeMove.Idle;
        ClickMoveLeft = false;
        if (OldTypeAnim == "AnimRun") {
            ChangeVectorMove(TypeMove.Idle); 
            SetAnim("AnimIdle");
        }

    }
	public void MoveRightDown(){
         // Mirror of MoveLeftDown for the right side and isRayRight.
         StatusMove = TypeMove.MoveRight; 
         ClickMoveRight = true;

         if (OldTypeAnim == "ClingToTheWall" && isRayRight == false) {
             SetAnim("AnimJump");
         }
         if (OldTypeAnim == "AnimIdle" ) {
             SetAnim("AnimRun");
         }
         if (OldTypeAnim != "ClingToTheWall") {
            ChangeVectorMove(TypeMove.MoveRight); 
         }
	}
	public void MoveRightUp(){
        // Mirror of MoveLeftUp.
        StatusMove = TypeMove.Idle;
        ClickMoveRight = false;
        if (OldTypeAnim == "AnimRun") {
            ChangeVectorMove(TypeMove.Idle); 
            SetAnim("AnimIdle");
        }
    }

    /////////// Chuyen trang thai hanh dong ////////
    public void ChangeVectorMove(TypeMove _typeMove){
        // Sets facing and speed for a direction. Idle only zeroes ninjaSpeed and leaves facing as
        // it was.
        if(_typeMove == TypeMove.MoveRight){
            ninjaSpeed = tempSpeed;
            ChangeLocalScaleX(false);
        }
        
        else if(_typeMove == TypeMove.MoveLeft) {
            ninjaSpeed = tempSpeed;
            ChangeLocalScaleX(true);
        } 

        if(_typeMove == TypeMove.Idle){
            ninjaSpeed = 0;
        }
      
    }
    

	public void DoJumpplayer()
    {
        // Velocity is reset to (0, 2) before Thrust is added along transform.up, so a jump ignores
        // any fall speed. Starting from 2 jumps allows one extra jump in the air. The smoke type
        // depends on whether the ground ray hit.
        if(canJump > 0) {
            SetAnim("AnimJump");
            Rib.velocity = new Vector3 (0, 2);
             Rib.AddForce (transform.up * Thrust);
             if (isRayDown) {
                 AddEFSmoke(PoolType.EfGrounding);
             } else {
                 AddEFSmoke(PoolType.EfectJump);
             }
             canJump--;
        }
	}
    public void AddDart(){
        // Switches to the dart variant of the current pose, and repeating a throw replays it. In
        // other poses, such as falling or dashing, the dart still fires but the animation is
        // unchanged.
        if (OldTypeAnim == "ClingToTheWall"||OldTypeAnim == "AnimClingDart" ) {
            SetAnim("AnimClingDart");
        }
        if (OldTypeAnim == "AnimRun" || OldTypeAnim == "AnimRunDart") {
            SetAnim("AnimRunDart");
        }
        if (OldTypeAnim == "AnimIdle"||OldTypeAnim == "AnimIdleDart") {
            SetAnim("AnimIdleDart");
        }
        if (OldTypeAnim == "AnimJump"||OldTypeAnim == "AnimJumpDart" ) {
            SetAnim("AnimJumpDart");
        }

       
        // The dart comes from the pool, 0.2 ahead of the player and 0.8 up, and flies the way the
        // player faces.
        GameObject _dart =  PoolSpawn.Instance.Spawn(PoolType.Dart);
        MoveDart _moveDart = _dart.GetComponent<MoveDart>();
        if (ViewRight) {
            _dart.transform.position = new Vector3(transform.position.x + 0.2f , transform.position.y + 0.8f  , 0);
            _moveDart.ShootDart(true);
        } else {
            _dart.transform.position = new Vector3(transform.position.x - 0.2f , transform.position.y + 0.8f  , 0);
            _moveDart.ShootDart(false);
        }

    }
    public void SkillSpeed (){
        // The upward velocity is set, but DOMove drives the position for the tween's length. The
        // hit collider stays active for 0.8 seconds. The duration scales with distance:
        // MaxDistanceSkill 5, timeSkillSpeed 0.5 and a target 2.5 away give 0.25.
        Rib.velocity = new Vector2(0,10);
        DragonSpeed _dragon = SkillSpeedCollider.GetComponent<DragonSpeed>();
        if (ViewRight == false) {
            _dragon.FlyLeft(true);
        } else {
              _dragon.FlyLeft(false);
        }
        SkillSpeedCollider.SetActive(true);
        StartCoroutine(HideSkillSpeed());
        SetAnim ("AnimSkillSpeed");
        float _timeTo;
        if (ViewRight) {
            _timeTo =((PosSkillRight - transform.position).magnitude / MaxDistanceSkill) * timeSkillSpeed;
            _tweener = transform.DOMove (PosSkillRight, _timeTo, false).OnComplete(SkillSpeedComplete);
        } else {
            _timeTo =((PosSkillLeft - transform.position).magnitude / MaxDistanceSkill) * timeSkillSpeed;
            _tweener = transform.DOMove (PosSkillLeft, _timeTo, false).OnComplete(SkillSpeedComplete);
        }
    }

    public void SkillInvisible (){

        // Turns the player 60% opaque, starts the countdown and spawns a Dummy object that is
        // handed the same duration. While IsDummy is true, bat bullets pass harmlessly.
        efDummy.GetComponent<ParticleSystem>().Play();
        AudioController.Play("TangHinh");
        skeletonAnimation.Skeleton.A = 0.6f;
        tempTimeDummy = timeDummy;
        IsDummy = true ;
        GameObject _dummySkill = Instantiate(Dummy, transform.position, Quaternion.identity);
        DummyControl _dummyControl = _dummySkill.GetComponent<DummyControl>();
        _dummyControl.AutoDestroyDummy(timeDummy);
     }
     void DellSkillDummy(){
        // Ends the decoy: particles stop and opacity returns to 1.
        efDummy.GetComponent<ParticleSystem>().Stop();
        IsDummy = false;
        skeletonAnimation.Skeleton.A = 1f;
     }
     void DummyControl(){
         // Counts only while controllable, so a death pauses the decoy timer.
         if (isControl && IsDummy ) {
            tempTimeDummy -= Time.deltaTime;
            if (tempTimeDummy < 0) {
                DellSkillDummy();
            }
         }
     }
    void SkillSpeedComplete (){
        //This skill speed complete
        Debug.Log("thu tu uwu tien : OnComplete");
        // Acts only if the dash pose is still current. Grounded or with no vertical speed, the
        // player stops and runs or idles by button state. In the air, velocity is zeroed and the
        // jump pose is shown.
        if (OldTypeAnim == "AnimSkillSpeed") {
           if (Rib.velocity.y == 0 || isRayDown) {
               Rib.velocity = new Vector2(0,0f);

                if(ClickMoveLeft ||ClickMoveRight ){
                    SetAnim("AnimRun");
                } else {
                    SetAnim("AnimIdle");
                }
            } else {
                    SetAnim("AnimJump");
                    Rib.velocity = new Vector2(0,0f);
            }     
        }
    }	

	void OnTriggerEnter2D (Collider2D other)
	{
        // All tag handling needs isCollider, which CheckDie clears, so only the first lethal
        // contact counts per life.
        if(isCollider){
         if (other.tag == "Trap") {
                Debug.Log("Collider with Trap");
                CheckDie(TypeDie.DieTrap);
                GameObject _efBlood = PoolSpawn.Instance.Spawn(PoolType.EfBlood);
                _efBlood.transform.position = new Vector3(transform.position.x , transform.position.y+ 1 , 0);
            }
            if (other.tag == "Axits") {
                Debug.Log("Collider with axit");
                CheckDie(TypeDie.DieTrap);
                GameObject _efAxit = PoolSpawn.Instance.Spawn(PoolType.EfAxitDead);
                _efAxit.transform.position = new Vector3(transform.position.x , transform.position.y+ 1 , 0);
            }
            if (other.tag == "Fire") {
                Debug.Log("Collider with fire");
                CheckDie(TypeDie.DieFire);
                GameObject _efFire = PoolSpawn.Instance.Spawn(PoolType.EfFireDead);
                _efFire.transform.position = new Vector3(transform.position.x , transform.position.y+ 1 , 0);
            }
            if (other.tag == "TrapElectric") {
                Debug.Log("Collider with Trap");
                CheckDie(TypeDie.DieElectric);
            }
            // Bat bullets are destroyed while the dash collider is active, ignored during the
            // decoy, and lethal otherwise.
            if (other.tag == "Batbullet") {
                if (SkillSpeedCollider.activeInHierarchy) {
                    batBullet bullet = other.gameObject.GetComponent<batBullet>();
                    bullet.DestroyBullet();
                } else if (IsDummy) {
                    
                } else {
                    CheckDie(TypeDie.DieTrap);
                    GameObject _efBlood = PoolSpawn.Instance.Spawn(PoolType.EfBlood);
                    _efBlood.transform.position = new Vector3(transform.position.x , transform.position.y+ 1 , 0);
                } 
            }
             // Reaching Home shows its first child, if it has one, and posts MissionComplete with
             // the player object.
             if(other.tag == "Home")
            {
                Debug.Log("Chien thang");
                if(other.transform.childCount > 0) {
                    other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
                }  
                this.PostEvent(EventID.MissionComplete,gameObject);
                
            }
            if(other.tag == "Checkpoin")
            {
                // Only a checkpoint farther right than the current one becomes the respawn point,
                // so going back to an earlier one changes nothing.
                if(other.transform.position.x > CheckPoin.transform.position.x){
                    CheckPoinControl _checkpoin = other.gameObject.GetComponent<CheckPoinControl>();
                    _checkpoin.ShowEfect();
                     CheckPoin = other.gameObject;
                }
                
            }
            // Touching a MapCollider restores both jumps and stops horizontal velocity.
            if (other.tag == "MapCollider") {
                canJump = 2;
                Rib.velocity = new Vector2 (0 , Rib.velocity.y);
                    
            }
        }
	}

    void OnTriggerExit2D (Collider2D other)
	{
        if(isControl){
             if (other.tag == "MapCollider") {
                
            }
        }
	}
    public void ResetGame()
    {
		// Reloads the current scene by name. Static fields such as _adsNum keep their values
		// across the reload.
		string loadedScreen = Application.loadedLevelName;
		Debug.Log("name Screen:" + loadedScreen);
        Application.LoadLevel(loadedScreen);
    }

    public void CheckDie(TypeDie _typeDie)
    {
            // Stopping the decoy particles and posting PlayerDie happen on every call, even
            // repeats. Everything inside the isCheckDie block runs once per life.
            efDummy.GetComponent<ParticleSystem>().Stop();
		    Debug.LogWarning("Post Event");
        if (isCheckDie) {
            // Deaths alternate: the first sets the count to 1, and the second reaches 2, shows the
            // banner and resets it to 0.
            _adsNum++;
            if(_adsNum >= 2){
                AdsManager._Instance.ShowAdmobBanner();
                _adsNum = 0 ;
            }
          
            AdsManager._Instance.LoadFullAds();

             ClickMoveLeft = false;
            ClickMoveRight = false;
            isCollider = false;
            Rib.velocity = new Vector2(0,0);
            // In dead mode the lowered life count is saved right away.
            numLife --;
            if(ES2.Load<bool>("KeyDeadMode")){
                ES2.Save<int>(numLife,"KeyDeadModeLive");
              
            }

             txtNumLife.text = "x"+ numLife;
             _tweener.Kill();
            isCheckDie = false;
            isControl = false;
            redScarf.SetActive(false);
            Rib.velocity = new Vector2(0,0);
            // Respawn starts only while lives remain. At 0, control stays locked after the die
            // animation.
            if(numLife > 0)
            {
                StartCoroutine(PlayAgain());
            }
            if(numLife < 0)
            {

            }
            if (_typeDie == TypeDie.DieElectric) {
                SetAnim("AnimDieThunder");
            }
            if (_typeDie == TypeDie.DieFire) {
                SetAnim("AnimDieFire");
            }
            if (_typeDie == TypeDie.DieTrap) {
                SetAnim("AnimDie");
            } 
            // TypeNull has no die animation whose completion would play efDead, so the particles
            // are played here directly.
            if (_typeDie == TypeDie.TypeNull) {
                 efDead.GetComponent<ParticleSystem>().Play();
            } 
        }
        this.PostEvent(EventID.PlayerDie,gameObject);
    }

	/////// Change Local Scale X ///////
    private void ChangeLocalScaleX (bool _isScaleLeft)
    {
    	// A positive x scale counts as facing left, and a negated x scale faces right. ViewRight
    	// records the result for darts, dashes and the trail.
    	if (_isScaleLeft) {
    		transform.localScale = new Vector3 (startScaleX, startScaleX, 1);
           ViewRight = false;
    	} else {
    		transform.localScale = new Vector3 (-startScaleX, startScaleX, 1);
            ViewRight = true;
    	}
    }


    public void AddKeyStar()
    {
        // Both counters change only in memory and on screen here.
        numStar ++;
        txtStar.text = "x" + numStar;
    }
    public void BonuesGold(int _bnGold) {
        numGold += _bnGold ;
        txtGold.text = numGold + "";
    }
    IEnumerator PlayAgain(){
        // Respawn sequence in scaled seconds: after 1, move to the checkpoint, set idle and hide
        // the skeleton (alpha 0). After another 1, play the revival effect. After 1.5 more,
        // restore control, collisions and opacity. That is 3.5 in total, about 2.2 real seconds at
        // a time scale of 1.6.
        yield return new WaitForSeconds(1f);
        transform.position = CheckPoin.transform.position;
        StatusMove = TypeMove.Idle;
        SetAnim("AnimIdle");
        ClickMoveLeft = false;
        ClickMoveRight = false;
        StartCoroutine(AddEfectRevival());
        skeletonAnimation.Skeleton.A = 0f;
    }
    IEnumerator AddEfectRevival(){
        yield return new WaitForSeconds(1f);
        StartCoroutine(DelayIsControl());
        efRevival.GetComponent<ParticleSystem>().Play();
        AudioController.Play("HoiSinh");

    }
    IEnumerator DelayIsControl(){
        yield return new WaitForSeconds(1.5f);
        isControl = true;
        isCheckDie = true;
        isCollider = true;
        skeletonAnimation.Skeleton.A = 1f;
        redScarf.SetActive(true);
    }
    IEnumerator  HideSkillSpeed(){
        // Ends the dash hit window after 0.8 scaled seconds, even if the dash tween is still
        // running.
        yield return new WaitForSeconds(0.8F);
        SkillSpeedCollider.SetActive(false);
    }

    void AddEFSmoke(PoolType _pool){
        // Only the grounding and jump smoke types spawn anything; any other pool type is ignored.
        if(_pool == PoolType.EfGrounding){
            GameObject _efSmoke = PoolSpawn.Instance.Spawn(PoolType.EfGrounding);
            _efSmoke.transform.position = transform.position;
        }

         if(_pool == PoolType.EfectJump){
            GameObject _efSmoke = PoolSpawn.Instance.Spawn(PoolType.EfectJump);
            _efSmoke.transform.position = transform.position;
        }
    }
}
