/*
 * Lightning skill: Use runs the shared SkillCD handling in base.Use and then has the scene's
 * Weapons component fire a bolt.
 */
using UnityEngine;

public class LightingBolt : SkillCD
{
    public float LightingBoltSpeed;
    public int LightingBoltDmg = 20;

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
        weaponsLink.FireLightingBolt();
    }
}
