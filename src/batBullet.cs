/*
 * A homing projectile. Once SetInforBullet arms it, each physics step turns it toward the player,
 * or toward the main camera while the player is a dummy, and drives it forward along its right
 * axis at speed. Every enable clears the armed flag and starts a timer. After TimeDestroy seconds
 * the timer spawns a destroy effect and returns the bullet to the pool.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;
using Dev90Lib.Observer;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class batBullet : MonoBehaviour
{

    private bool isMove;
    private bool isMoveLeft;
    public float speed;
    public float TimeDestroy;

    public GameObject target;
    public GameObject tempTarget;
    private ControlPlayer player;
    public float value;
    private Rigidbody2D rb;

    public float rotatingSpeed = 200f;

    void Start()
    {
        player = ControlPlayer.Instance;
        target = player.gameObject;
        rb = GetComponent<Rigidbody2D>();
    }
    void OnEnable()
    {
        isMove = false;
        StartCoroutine(AutoDestroyBullet(TimeDestroy));
    }
    // Update is called once per frame
    void Update()
    {
    }
    void FixedUpdate()
    {
        if (isMove)
        {
            if (target != null)
            {
                if (player.IsDummy)
                {
                    target = GameObject.FindGameObjectWithTag("MainCamera");
                }
                else {
                    target = player.gameObject;
                }

                Vector2 point2Target = (Vector2)transform.position - (Vector2)target.transform.position;

                point2Target.Normalize();

                // The z of the cross product of the unit vector from target to bullet with the
                // facing gives the turn direction and size. For example, facing (1, 0) with the
                // target straight above gives (0, -1) × (1, 0) = z 1, a counterclockwise turn.
                value = Vector3.Cross(new Vector2(point2Target.x, point2Target.y), transform.right).z;

                if (value > 0)
                {
                    rb.angularVelocity = rotatingSpeed;
                }
                else if (value < 0)
                {
                    rb.angularVelocity = -rotatingSpeed;
                }
                else
                {
                    // An exact zero stops the turn for this frame only.
                    rb.angularVelocity = 0;
                }

                // The final turn rate is rotatingSpeed times value, reaching full rotatingSpeed
                // when the target lies perpendicular to the facing.
                rb.angularVelocity = rotatingSpeed * value;
                rb.velocity = transform.right * speed;
            }
            else
            {
                isMove = false;
            }
        }
    }
    public void SetInforBullet(bool _isMoveLeft)
    {
        isMoveLeft = _isMoveLeft;
        isMove = true;
       
    }
    IEnumerator AutoDestroyBullet(float _time) {
        yield return new WaitForSeconds(_time);
      
        DestroyBullet();
        Debug.Log("cheddddet");
    }


    public void DestroyBullet() {
        Debug.Log("cheet");
        GameObject Efect = PoolSpawn.Instance.Spawn(PoolType.EfectDestroyDart);
        Efect.transform.position = transform.position;
        PoolSpawn.Instance.DeSpawn(PoolType.BatBullet, gameObject);
    }
   
}
