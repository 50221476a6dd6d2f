using UnityEngine;

public class AICharacter : MonoBehaviour
{
    float currentHP;
    float attackTimer;
    bool dead;

    AIAbility aiAbilityLink;
    MeleeWeapon meleeWeaponLink;
    Experience experienceLink;
    YouWin youWinLink;
    EnemyGenerator enemyGeneratorLink;
    Transform player;

    void Awake()
    {
        aiAbilityLink = GetComponent<AIAbility>();
        meleeWeaponLink = GetComponentInChildren<MeleeWeapon>();
        experienceLink = FindObjectOfType<Experience>();
        youWinLink = FindObjectOfType<YouWin>();
        enemyGeneratorLink = FindObjectOfType<EnemyGenerator>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Start()
    {
        // AIAbility works out the HP in its Awake.
        currentHP = aiAbilityLink.aiHPCurrent;
    }

    void Update()
    {
        attackTimer += Time.deltaTime;
        if (attackTimer < meleeWeaponLink.attackDelay)
            return;

        attackTimer = 0;
        // Strikes when the hero is in reach, and shoots a plasma bullet otherwise.
        if (Vector3.Distance(meleeWeaponLink.damagePoint.position, player.position) <= meleeWeaponLink.damageRadius)
            meleeWeaponLink.Attack();
        else
            meleeWeaponLink.AttackAlt();
    }

    public void TakeDamage(float damage)
    {
        // Destruction waits for the end of the frame, so a dead enemy ignores later hits.
        if (dead)
            return;

        currentHP -= damage;
        if (currentHP <= 0)
        {
            dead = true;
            experienceLink.TakeXP();
            youWinLink.fragCounter++;
            youWinLink.TextFrag();
            youWinLink.TakeMoney();
            if (enemyGeneratorLink != null)
                enemyGeneratorLink.Remove(this);
            Destroy(gameObject);
        }
    }
}
