/*
 * Fireball skill: Use runs the shared SkillCD handling in base.Use and then has the scene's
 * Weapons component fire a fireball.
 */
using UnityEngine;

public class Fireball : SkillCD
{
    public float FireballSpeed;
    public int FireballDmg = 40;

    Weapons weaponsLink;
    

    void Awake()
    {
        weaponsLink = FindObjectOfType<Weapons>();
        
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void Use()
    {
        base.Use();
        weaponsLink.FireFireball();
    }
}
