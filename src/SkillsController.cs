/*
 * Turns the three fire buttons into animator parameters each frame and forwards skill calls to
 * skill components found in the scene. Awake locates them, Start reads the weapon level, and
 * Update writes attack and attackType, then resets both so a released button clears the animation
 * on the next frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class SkillsController : MonoBehaviour {

	private MagicMissile magicMissileLink;
	private LightingBolt lightingBoltLink;
	private Fireball fireballLink;
	private HealthPotion healthPotionLink;
	private MovePlayer movePlayerLink;
	private Weapons weaponsLink;

	private int curWeapon;
	private Animator anim;
	private bool attack;
	private int attackType;

	private void Awake()
	{
		magicMissileLink = FindObjectOfType<MagicMissile>();
		lightingBoltLink = FindObjectOfType<LightingBolt>();
		fireballLink = FindObjectOfType<Fireball>();
		healthPotionLink = FindObjectOfType<HealthPotion>();

		anim = GetComponentInChildren<Animator>();
		movePlayerLink = FindObjectOfType<MovePlayer>();

		weaponsLink = GetComponentInChildren<Weapons>();
	}

	private void Start()
	{
		// Read once, so later weapon level changes do not reach Fire1.
		curWeapon = weaponsLink.currentWeaponLevel;
	}
	
	private void Update()
	{
		if (CrossPlatformInputManager.GetButton("Fire1"))
		{
			attack = true;
			attackType = curWeapon;
		}
		// Later checks override earlier ones: with Fire1 and Fire3 held together, attackType ends
		// up 3.
		if (CrossPlatformInputManager.GetButton("Fire2"))
		{
			attackType = 2;
			attack = true;
		}

		if (CrossPlatformInputManager.GetButton("Fire3"))
		{
			attackType = 3;
			attack = true;
		}

		anim.SetBool("attack", attack);
		anim.SetInteger("attackType", attackType);
		attack = false;
		attackType = 0;
	}

	public void PrimarySkill()
	{
		magicMissileLink.Use();
	}

	public void SecondarySkill()
	{
		lightingBoltLink.Use();
	}

	public void UltimateSkill()
	{
		fireballLink.Use();
	}

	public void HealthSkill()
	{
		healthPotionLink.Use();
	}
}
