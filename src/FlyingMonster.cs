/*
 * A flying enemy patrols horizontally between two x bounds until a downward raycast finds the
 * character layer. It then drops at a higher speed and destroys itself once a small circle at its
 * ground check overlaps ground. Awake caches components and Start sets the initial rightward
 * heading. Each Update runs detection, movement and the ground test in that order.
 */
using UnityEngine;

public class FlyingMonster : Monster
{
    [SerializeField] private float speed = 2f;
    [SerializeField] private float distance = 10f;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private float walkingLengthRight;
    [SerializeField] private float walkingLengthLeft;
    [SerializeField] private LayerMask whatIsGround;
    [SerializeField] private LayerMask whatIsCharacter;
    private Vector3 direction;
    private SpriteRenderer sprite;
    private Animator anim;
    private Rigidbody2D rb;
    private bool canFall = false;
    private bool isGrounded = false;
    private float characterPosY;

    protected override void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
    }

    protected override void Start()
    {
        direction = Vector2.right;
    }

    protected override void Update()
    {
        var hitChar = Physics2D.Raycast(transform.position, transform.localScale.x * Vector2.down, distance, whatIsCharacter);
        if (hitChar.collider)
        {
            // Once triggered, canFall and the speed of 10 stay set for the rest of the monster's
            // life, since nothing resets them.
            canFall = true;
            speed = 10;
        }
        Move();
        CheckGround();
    }

    private void Move()
    {
        if (canFall)
        {
            transform.position = Vector2.MoveTowards(transform.position, transform.position + Vector3.down, speed * Time.deltaTime);
            // isGrounded holds the previous frame's CheckGround result, because CheckGround runs
            // after Move.
            if (isGrounded)
            {
                Destroy(gameObject);
                return;
            }
        }
        else
        {
            transform.position = Vector2.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
            // The bounds are world x coordinates, not distances from the start point.
            if (transform.position.x >= walkingLengthRight)
            {
                direction.x *= -1f;
            }
            else if (transform.position.x <= walkingLengthLeft)
            {
                direction.x *= -1f;
            }
            sprite.flipX = direction.x > 0;
        }
    }

    private void CheckGround()
    {
        isGrounded = Physics2D.OverlapCircle(this.groundCheck.position, 0.1f, this.whatIsGround);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position,transform.position + transform.localScale.x * Vector3.down * distance);
    }
}
