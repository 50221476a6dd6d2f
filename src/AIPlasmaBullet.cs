/*
 * Projectile fired at the player. It is destroyed on any trigger contact, and a hit on the Player
 * layer first deals damage rolled by a MeleeWeapon.
 */
using UnityEngine;

public class AIPlasmaBullet : MonoBehaviour
{

    MeleeWeapon meleeWeaponLink;

	// Use this for initialization
    void Awake()
    {
        meleeWeaponLink = FindObjectOfType<MeleeWeapon>();
    }

	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

	void OnTriggerEnter(Collider collider)
	{

        if (collider.gameObject.layer == LayerMask.NameToLayer("Player"))
        {

            // Rolls a fresh value into the shared damage field, which the next line passes to
            // TakeDamage.
            meleeWeaponLink.AIDamageControl(); 
            collider.gameObject.GetComponent<CharStat>().TakeDamage(meleeWeaponLink.damage);
           
            Destroy(gameObject);
        }
        if (collider.gameObject.layer != LayerMask.NameToLayer("Player"))
        {
            
            Destroy(gameObject);
        }
	}

}
