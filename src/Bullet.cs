/*
 * Moves a spawned projectile along its set direction each frame, and destroys it after a fixed
 * lifetime or when its trigger touches any object other than the one recorded as its shooter.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private float speed = 15f;
    private Vector3 direction;
    private GameObject parent;
    private SpriteRenderer sprite;

    public Vector3 Direction
    {
        set
        {
            direction = value;
        }
    }

    public GameObject Parent
    {
        set
        {
            this.parent = value;
        }
    }

    private void Awake()
    {
        this.sprite = GetComponent<SpriteRenderer>();
        // The bullet is destroyed 1.5 seconds after creation even if it never hits anything.
        Destroy(gameObject, 1.5f);
    }

    private void Update()
    {
        transform.position = Vector3.MoveTowards(this.transform.position,this.transform.position + direction, speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // The shooter's own object is skipped so the bullet is not removed at spawn.
        if (collider.gameObject && collider.gameObject != parent)
        {
            Destroy(this.gameObject);
        }
    }
}
