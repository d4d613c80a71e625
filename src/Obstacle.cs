/*
 * A hazard that damages any Unit tagged Player on trigger contact.
 */
using UnityEngine;

public class Obstacle : Unit
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        var unit = collision.GetComponent<Unit>();
        if (unit && unit.tag == "Player")
        {
            unit.RecieveDamage();
        }
    }
}
