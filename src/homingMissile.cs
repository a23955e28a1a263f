using UnityEngine;

/// <summary>
/// Steers toward the player by angular velocity and flies forward at speed.
/// </summary>
public class homingMissile : MonoBehaviour {

    public GameObject target;
    private Rigidbody2D rb;

    public float speed = 5f;
    public float rotatingSpeed = 150f;
    // Use this for initialization
    void Start () {
        target = ControlPlayer.Instance.gameObject;
        rb = GetComponent<Rigidbody2D>();
    }
	
	// Update is called once per frame
    void FixedUpdate()
    {
        Vector2 Direction = (Vector2)target.transform.position - (Vector2)transform.position;
        Direction.Normalize();

        // The cross product z gives the signed turn. It is 0 when facing the target and ±1 at 90
        // degrees; it is positive when the target is clockwise of the facing, so the turn is
        // clockwise, a negative angular velocity.
        float RotateAmount = Vector3.Cross(Direction, transform.right).z;
        rb.angularVelocity = -rotatingSpeed * RotateAmount;
        rb.velocity = transform.right * speed;

    }

    void OnTriggerEnter2D(Collider2D other)
    {
    }
}
