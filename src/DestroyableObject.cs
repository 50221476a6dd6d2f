/*
 * Gives an object health that Start fills to maxHealth and that damage lowers, destroying the
 * object once it reaches zero or below.
 */
using UnityEngine;

public class DestroyableObject : MonoBehaviour
{
    public float maxHealth;
    protected float curHealth;

    public float Health { get { return curHealth; } }

    protected virtual void Start()
    {
        curHealth = maxHealth;
    }

    public virtual void TakeDamage(float damage)
    {
        curHealth -= damage;
        if (curHealth <= 0)
            Destroy(gameObject);
    }
}
