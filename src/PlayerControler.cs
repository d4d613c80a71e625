/*
 * Reads input each frame to run, jump and shoot, and keeps a grounded flag from an overlap test in
 * the physics step. It tells the camera which way the sprite faces so the view can lead the
 * player. Damage lowers a life count and knocks the player back. Running out of lives or touching
 * a DeadZone reloads scene 0, while a Finish trigger loads scene 1.
 */
using UnityEngine;

public class PlayerControler : Unit
{
    [SerializeField] private float speed;
    [SerializeField] private int lives;
    [SerializeField] private float jumpForce;
    [SerializeField] private LayerMask whatIsGround;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private GameObject camera;
    private BoxCollider2D collider;
    private Rigidbody2D rb;
    private Animator anim;
    private SpriteRenderer sprite;
    private bool isGrounded = false;
    private Bullet bullet;
    private CameraController mainCamera;

    private void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        mainCamera = camera.GetComponent<CameraController>();
        // Shoot depends on this prefab being found under a Resources folder with the name Bullet.
        bullet = Resources.Load<Bullet>("Bullet");
    }

    private void Update()
    {
        if (Input.GetButton("Horizontal"))
        {
            anim.SetBool("isRun", true);
            Run();
            // Run sets flipX first, so the camera gets this frame's facing: -1 for left, 1 for
            // right.
            mainCamera.Way = sprite.flipX ? -1 : 1;
        }
        else
        {
            anim.SetBool("isRun", false);
        }

        if (Input.GetButtonDown("Jump") && isGrounded) Jump();

        if (Input.GetButtonDown("Fire1"))
        {
            anim.SetTrigger("isShoot");
            Shoot();
        }
    }

    private void FixedUpdate()
    {
        CheckGrounded();
    }

    private void Run()
    {
        Vector3 direction = transform.right * Input.GetAxis("Horizontal");

        transform.position = Vector3.MoveTowards(transform.position, transform.position + direction, speed * Time.deltaTime);

        // When the axis reads exactly 0 the sprite faces right, since only a negative x sets
        // flipX.
        sprite.flipX = direction.x < 0.0f;
    }

    private void Jump()
    {
        rb.velocity = Vector3.zero;
        rb.AddForce(jumpForce * transform.up, ForceMode2D.Impulse);
    }

    private void Shoot()
    {
        Vector3 position = transform.position;
        // The spawn point is 0.3 to the right of the player, whichever way the player faces.
        position.x += 0.3f;
        Bullet newBullet = Instantiate(bullet,position,bullet.transform.rotation);
        newBullet.Parent = this.gameObject;
        // The direction is the bullet's right axis, negated when the player faces left.
        newBullet.Direction = newBullet.transform.right * (sprite.flipX ? -1 : 1);

    }

    public override void RecieveDamage()
    {
        lives--;
        rb.velocity = Vector3.zero;
        rb.AddForce(Vector3.up * 8, ForceMode2D.Impulse);
        // Knockback pushes against the facing: facing right gives a force of -4 on x, facing left
        // gives +4, added to 8 upward.
        rb.AddForce(Vector3.right * (sprite.flipX?-1:1) * (-4), ForceMode2D.Impulse);
        anim.SetTrigger("isHit");
        
        if (lives < 1)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        Debug.Log(lives);
    }

    protected override void Die()
    {
        Destroy(this.gameObject);
    }

    private void CheckGrounded()
    {
        this.isGrounded = Physics2D.OverlapCircle(this.groundCheck.position, 0.3f, this.whatIsGround);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "DeadZone")
        {
            Die();
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
            return;
        }
        if (collision.gameObject.tag == "HitZone")
        {
            RecieveDamage();
            return;
        }
        if (collision.gameObject.tag == "Finish")
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            return;
        }
    }
}
