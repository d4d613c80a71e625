/*
 * Base for damageable objects: by default, any damage destroys the object.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    public virtual void RecieveDamage()
    {
        Die();
    }

    protected virtual void Die()
    {
        Destroy(this.gameObject);
    }
}
