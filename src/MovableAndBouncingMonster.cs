/*
 * A ground enemy patrols left and right, turning at platform edges and hopping over anything
 * directly ahead. When horizontal raycasts on the character layer find something within range, it
 * turns toward it and walks at it instead. The right ray is checked first, so a character on both
 * sides makes it chase right. Each turn flips the x sign of the direction vector and sets the y
 * rotation to 0 or -180, keeping the two in step.
 */
using UnityEngine;

public class MovableAndBouncingMonster : Monster
{
    [SerializeField] private float speed;
    [SerializeField] private float jumpPower;
    [SerializeField] private float rayDistanceForGround;
    [SerializeField] private float rayDistanceForLet;
    [SerializeField] private float rayDistanceForCharacter;
    [SerializeField] private Transform groundDetection;
    [SerializeField] private LayerMask whatIsGround;
    [SerializeField] private LayerMask whatIsCharacter;
    [SerializeField] private Transform target;
    private Animator anim;
    private SpriteRenderer sprite;
    private Rigidbody2D rb;
    private Vector3 direction;
    private bool movingLeft = true;
    private bool targetFound = false;

    protected override void Awake()
    {
        if(!target) target = FindObjectOfType<PlayerControler>().transform;
        anim = GetComponent<Animator>();
        sprite = GetComponent<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        // This global setting stops raycasts that start inside a collider from reporting that
        // collider, so rays cast from transform.position do not hit the monster itself. It affects
        // every 2D query in the scene.
        Physics2D.queriesStartInColliders = false;
    }

    protected override void Start()
    {
        direction = Vector2.left;
    }

    protected override void Update()
    {
        RaycastHit2D hitLeft = Physics2D.Raycast(transform.position, Vector2.left, rayDistanceForCharacter, whatIsCharacter);
        RaycastHit2D hitRight = Physics2D.Raycast(transform.position, Vector2.right, rayDistanceForCharacter, whatIsCharacter);

        if (hitRight)
        {
            targetFound = true;

            if (direction.x < 0)
            {
                direction.x *= -1;
                // Turning the transform, as at an edge, keeps the ground probe ahead of the monster.
                transform.eulerAngles = new Vector3(0, -180, 0);
            }

            GoToTarget();
            return;
        }

        if (hitLeft)
        {
            targetFound = true;

            if (direction.x > 0)
            {
                direction.x *= -1;
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
            GoToTarget();
            return;
        }

        targetFound = false;
        Move();
    }

    private void Move()
    {
        transform.position = Vector2.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);

        // The ground ray has no layer mask, so any collider under the probe counts as ground.
        if (!Physics2D.Raycast(groundDetection.position, Vector2.down, rayDistanceForGround).collider)
        {
            if (direction.x < 0)
            {
                direction.x *= -1;
                // At an edge the monster turns back by rotating the whole transform, as the chase
                // does.
                transform.eulerAngles = new Vector3(0, -180, 0);
            }
            else
            {
                direction.x *= -1;
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }

        // targetFound is always false here, because Move runs only on frames with no character
        // hit. The jump check therefore fires on every patrol frame that has something in the path
        // within rayDistanceForLet.
        if (!targetFound)
        {
            RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, rayDistanceForLet);
            if (hit.collider != null)
            {
                // Clearing the velocity before the impulse gives every hop the same height,
                // whatever the current fall speed.
                rb.velocity = Vector2.zero;
                rb.AddForce(transform.up * jumpPower, ForceMode2D.Impulse);
                return;
            }
        }
    }

    private void GoToTarget()
    {
        transform.position = Vector2.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.left * rayDistanceForLet);
        Gizmos.DrawLine(groundDetection.position, groundDetection.position + Vector3.down * rayDistanceForGround);
    }
}
