/*
 * Base for weapons with a damage value, a delay and two attacks.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class Weapon : MonoBehaviour
{
    public float damage;
    public float attackDelay;

    public abstract void Attack();
    public abstract void AttackAlt();
}
