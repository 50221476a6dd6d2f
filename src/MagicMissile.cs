using UnityEngine;

public class MagicMissile : MonoBehaviour {

    public float MissileSpeed;
    public int MissileDmg = 10;

    Weapons weaponsLink;

    // Use this for initialization
    void Awake() 
    {
        weaponsLink = FindObjectOfType<Weapons>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// There is no cooldown here; each call goes straight to Weapons.PrimaryStrike.
    /// </summary>
    public void Use()
    {
        weaponsLink.PrimaryStrike();
    }
}
