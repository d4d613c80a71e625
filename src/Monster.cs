/*
 * Base for enemies: empty virtual lifecycle hooks for subclasses, and a trigger handler that
 * applies Unit damage on contact with a Bullet or a DeadZone-tagged object.
 */
using UnityEngine;

public class Monster : Unit
{
    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        var bullet = collision.GetComponent<Bullet>();
        if (bullet) RecieveDamage();
        if(collision.gameObject.tag == "DeadZone")
        {
            RecieveDamage();
        }
    }
}
