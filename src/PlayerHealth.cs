/*
 * Player health that fills a UI bar and ends the game when health reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : DestroyableObject
{
    public Image healthBar, hitEffect;

    protected override void Start()
    {
        base.Start();
    }

    void Update()
    {
        healthBar.fillAmount = Health / maxHealth;
    }

    /// <summary>
    /// Does not call the base implementation and only subtracts the damage, then triggers the end
    /// once health is at or below zero.
    /// </summary>
    public override void TakeDamage(float damage)
    {
        curHealth -= damage;

        if (curHealth <= 0)
        {
            GameMenu.Instance.OnEnd(false, -1, 0);
        }
    }
}
