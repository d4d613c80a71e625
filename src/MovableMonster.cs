/*
 * A patrolling enemy walks back and forth between two world x bounds and mirrors its sprite to
 * face its heading. When a Player-tagged collider enters its trigger, it plays a hit animation and
 * takes damage. This handler replaces the base one, so bullets are not checked here.
 */
using UnityEngine;

public class MovableMonster : Monster
{
    [SerializeField] private float speed = 2f;
    [SerializeField] private float walkingLengthRight = 1f;
    [SerializeField] private float walkingLengthLeft = 1f;
    private SpriteRenderer sprite;
    private Animator anim;
    private Vector3 direction;

    protected override void Awake()
    {
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
    }

    protected override void Start()
    {
        // The heading starts as the object's own right axis, so a rotated spawn starts moving that
        // way.
        direction = transform.right;
    }

    protected override void Update()
    {
        Move();
    }

    protected override void OnTriggerEnter2D(Collider2D collider)
    {
        if(collider.gameObject.tag == "Player")
        {
            anim.SetTrigger("isHit");
            RecieveDamage();
            return;
        }
    }

    private void Move()
    {
        transform.position = Vector2.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);
        if (transform.position.x >= walkingLengthRight)
        {
            direction.x *= -1f;
        }else if(transform.position.x <= walkingLengthLeft)
        {
            direction.x *= -1f;
        }
        sprite.flipX = direction.x > 0;
    }
}
