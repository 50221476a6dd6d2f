/*
 * Awake reads the saved weapon level, and Start turns it into a damage range and shows only that
 * level's mesh and button. PrimaryStrike and FireLightingBolt damage each AICharacter whose
 * collider lies in a sphere around damagePoint on the damageMask layer. FireLightingBolt does not
 * roll damage itself; it uses whatever damage was last set, times three. FireFireball launches a
 * projectile instead of checking an area.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Weapons : MonoBehaviour
{
    public Rigidbody prefabPlasmaBullet;
    public Rigidbody PrefabFireball;
    public GameObject particlePrimaryPrefab;
    public GameObject particleSecondPrefab;
    public GameObject[] meshWeapons;
    public GameObject[] buttonWeapons;
    public int currentWeaponLevel;
    int minWeaponDamage;
    int maxWeaponDamage;
    public float damage;
    public Transform damagePoint;
    public float damageRadius = 1f;
	public int damageMask;
    Animator anim;
    public AudioClip primarySkillSound;
    public AudioClip secondarySkillSound;
    public AudioClip ultimateSkillSound;
    Abilitys abilitysLink;

    void Awake()
    {
        abilitysLink = FindObjectOfType<Abilitys>();
        anim = GetComponentInParent<Animator>();
        // A missing key reads as 0, so the clamp below makes level 1 the floor.
        currentWeaponLevel = PlayerPrefs.GetInt("WeaponLevel");
        if (currentWeaponLevel < 1)
        {
            currentWeaponLevel = 1;
        }
    }
    void Start ()
    {
        minWeaponDamage = 0;
        maxWeaponDamage = 2;
        // Each level adds 1 to the minimum and 2 to the maximum, so level 3 gives min 3 and max 8.
        for (int i = 1; i <= currentWeaponLevel; i++)
        {
            minWeaponDamage += 1;
            maxWeaponDamage += 2;
        }
        anim.SetInteger("moveType", currentWeaponLevel);
        // Runs from 0 through currentWeaponLevel, so both arrays need at least currentWeaponLevel
        // + 1 entries; entries above the level are left as they are.
        for (int i = 0; i <= currentWeaponLevel; i++)
        {
            if(i != currentWeaponLevel)
            {
                meshWeapons[i].SetActive(false);
                buttonWeapons[i].SetActive(false);
            }
            else
            {
                meshWeapons[i].SetActive(true);
                buttonWeapons[i].SetActive(true);
            }            
        }
    }

    void DamageControl()
    {
        // Integer Random.Range excludes the maximum, so level 1 (min 1, max 4) rolls 1 to 3 before
        // PPBonus is added.
        damage = Random.Range(minWeaponDamage, maxWeaponDamage) + abilitysLink.PPBonus;        
    }

    public void PrimaryStrike()
    {
        // damageMask holds a layer index, shifted here into a single-layer bitmask.
        Collider[] hitCollider = Physics.OverlapSphere(damagePoint.position, damageRadius, 1 << damageMask);
        // Sound and particles play whenever any collider overlaps, even if none has an
        // AICharacter.
        if (hitCollider.Length > 0 )
        {
            foreach (Collider enemy in hitCollider)
            {
                AICharacter character = enemy.GetComponent<AICharacter>();

                if (character != null)
                {
                    // Rerolled per target, so each enemy hit gets its own roll.
                    DamageControl();
                    character.TakeDamage(damage);
                }
            }
            if (primarySkillSound)
            {
                AudioSource.PlayClipAtPoint(primarySkillSound, transform.position);
            }
            GameObject effect = Instantiate(particlePrimaryPrefab, transform.position, transform.rotation);
            Destroy(effect, 1f);
        }
    }

    public void FireLightingBolt()
    {
        Collider[] hitCollider = Physics.OverlapSphere(damagePoint.position, damageRadius, 1 << damageMask);
        if (hitCollider.Length > 0 )
        {
            foreach (Collider enemy in hitCollider)
            {
                AICharacter character = enemy.GetComponent<AICharacter>();

                if (character != null)
                {
                    character.TakeDamage(damage * 3);
                }
            }
            if (secondarySkillSound)
            {
                AudioSource.PlayClipAtPoint(secondarySkillSound, transform.position);
            }
            GameObject effect = Instantiate(particleSecondPrefab, transform.position, transform.rotation);
            Destroy(effect, 2f);
        }
    }

    public void FireFireball()
    {
        if (ultimateSkillSound)
        {
            AudioSource.PlayClipAtPoint(ultimateSkillSound, transform.position);
        }
        Rigidbody fireballInstance;
        fireballInstance = Instantiate(PrefabFireball, transform.position, transform.rotation);
        // Converts local forward into world space, giving 20 units per second along the object's
        // facing.
        fireballInstance.velocity = transform.TransformDirection(Vector3.forward * 20);
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Skips drawing in the editor until damagePoint is assigned.
        if(damagePoint != null)
        {
            Gizmos.DrawWireSphere(damagePoint.position, damageRadius);
        }        
    }
}
