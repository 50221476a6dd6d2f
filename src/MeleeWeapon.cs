/*
 * Enemy weapon built on Weapon. Awake picks a level from the saved "WeaponLevel". Start turns the
 * level into a damage range, shows the matching mesh and passes the level to the animator. Damage
 * adds the AIAbility power bonus and reaches CharStat through a sphere overlap in Attack or a
 * plasma bullet in AttackAlt.
 */
using UnityEngine;

public class MeleeWeapon : Weapon 
{

	public Transform damagePoint;
	public float damageRadius = 1;

	
	public int damageMask;
	
	public Rigidbody prefabBlasterBullet;
	public AudioClip soundBlasterShot;
	
	public Rigidbody prefabPlasmagunBullet;
	public AudioClip soundPlasmagunShot;

    //Меши оружия
    public GameObject[] meshAIWeapons;

	//Урон оружия в зависимости от уровня
	int minWeaponDamage;
	int maxWeaponDamage;

    //Уровень оружия
    public int currentWeaponLevel;

	Animator anim;
    AIAbility aiAbilityLink;

    void Awake()
    {
        aiAbilityLink = FindObjectOfType<AIAbility>();
        anim = GetComponentInParent<Animator>();

        // Integer Random.Range excludes its maximum, so a saved level of 4 yields 1 to 4. A
        // missing key gives 0, which is clamped to 1.
        currentWeaponLevel = PlayerPrefs.GetInt("WeaponLevel") - Random.Range(0,
            PlayerPrefs.GetInt("WeaponLevel"));
        if (currentWeaponLevel < 1)
        {
            currentWeaponLevel = 1;
        }
    }

	// Use this for initialization
	void Start ()
	{
		minWeaponDamage = 0;
		maxWeaponDamage = 2;

		// The loop ends with min = level and max = 2 + 2 * level, so level 2 gives 2 and 6.
		for (int i = 1; i <= currentWeaponLevel; i++)
		{
			minWeaponDamage++;
			maxWeaponDamage += 2;
		}

		for (int i = 0; i <= currentWeaponLevel; i++)
		{

			if (i != currentWeaponLevel)
			{
				meshAIWeapons[i].SetActive(false);
			}
			else
			{
				meshAIWeapons[i].SetActive(true);
			}
		}

		anim.SetInteger("moveType", currentWeaponLevel);

	}

    public void AIDamageControl()
    {
        // The integer maximum is exclusive, so level 2 rolls 2 to 5 before aiPPBonus is added.
        damage = Random.Range(minWeaponDamage, maxWeaponDamage) + aiAbilityLink.aiPPBonus;
    }

	public override void Attack()
	{

		// damageMask holds a layer index, which the shift turns into a mask with that one layer.
		Collider[] colliders = Physics.OverlapSphere(damagePoint.position, damageRadius, 1 << damageMask);

		if (colliders.Length > 0)
		{

			foreach (Collider c in colliders)
			{
                CharStat cStat = c.GetComponent<CharStat>();

				if (cStat != null)
				{
                    AIDamageControl();
                    cStat.TakeDamage(damage);

				}
			}
		}
	
	}

	public override void AttackAlt()
	{
		if (soundPlasmagunShot)
		{
			SoundPlayer.Instance.Play(soundPlasmagunShot);
		}
		
		Rigidbody bullet;
		bullet = Instantiate(prefabPlasmagunBullet, transform.position, transform.rotation);
		bullet.velocity = transform.TransformDirection(Vector3.forward * 20);
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		
		if (damagePoint != null)
		{
			Gizmos.DrawWireSphere(damagePoint.position, damageRadius);
		}
	}
	
}
