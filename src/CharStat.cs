/*
 * Holds the player's health, speed and armor. The HP values are static, so HealthPotion and
 * InterfaceController read them directly. Maximum HP and speed come from the Abilitys bonuses and
 * armor from the saved "ArmorLevel". Start hooks RestoreHP to the replay event and OnDestroy
 * unhooks it. Every HP change refreshes the display.
 */
using UnityEngine;

public class CharStat : MonoBehaviour {

    public GameObject HealthPotion;

    public static float maxPlayerHP;
    public static float currentPlayerHP;
    public float PlayerSpeed;
	public GameObject[] meshArmors;
	private int currentArmorLevel;
	public float currentArmorBonus;
    float currentTakedDamage;
    public static float takedDamage;
    public int plusHP = 10;

	InterfaceController interfaceControllerLink;
    Abilitys abilityLink;

    void Awake()
    {
        interfaceControllerLink = FindObjectOfType<InterfaceController>();
        abilityLink = FindObjectOfType<Abilitys>();
		currentArmorLevel = PlayerPrefs.GetInt("ArmorLevel");

		if (currentArmorLevel <= 0)
		{
			currentArmorLevel = 0;
		}
    }

	// Use this for initialization
	void Start ()
    {
		// Each armor level takes 2 off every hit, so level 3 gives 6.
		currentArmorBonus = currentArmorLevel * 2; 
        RestoreHP();
        SpeedUp();
        GameMenu.Instance.OnReplaySuccess += RestoreHP;

		// Shows only the mesh at index currentArmorLevel and hides those below it, so meshArmors
		// needs at least currentArmorLevel + 1 entries.
		for (int i = 0; i <= currentArmorLevel; i++)
		{

			if (i != currentArmorLevel)
			{
				meshArmors[i].SetActive(false);
			}
			else
			{
				meshArmors[i].SetActive(true);
			}
		}
	}
	
    void OnDestroy()
    {
        GameMenu.Instance.OnReplaySuccess -= RestoreHP;
    }

	// Update is called once per frame
	void Update ()
    {

	}

    public void RestoreHP()
    {
        maxPlayerHP = abilityLink.HPCurrent;
        currentPlayerHP = maxPlayerHP;
        interfaceControllerLink.UseTextHP();
    }

    public void HPUp()
    {
        maxPlayerHP = abilityLink.HPCurrent;
        if (currentPlayerHP <= maxPlayerHP)
        {
            currentPlayerHP += 10;
        }
        
        interfaceControllerLink.UseTextHP();
    }

    public void SpeedUp()
    {
        PlayerSpeed = abilityLink.SPBonus/4 + 4; 
    }

    public void TakeHP()
    {
        if(currentPlayerHP + plusHP > maxPlayerHP)
        {
            // Simplifies to currentPlayerHP = maxPlayerHP, capping the heal: 45 of 50 with plusHP
            // 10 ends at 50.
            currentPlayerHP = plusHP - (currentPlayerHP + plusHP - maxPlayerHP) + currentPlayerHP; 
        }
        else
        {
            currentPlayerHP += plusHP; 
        }
        interfaceControllerLink.UseTextHP();
    }

    public void TakeDamage(float damage)
    {
        // A hit no larger than the armor bonus does nothing; damage 5 against a bonus of 2 costs 3
        // HP.
        if (damage - currentArmorBonus > 0)
        {
            currentPlayerHP -= (damage - currentArmorBonus);
            interfaceControllerLink.UseTextHP();
            if (currentPlayerHP <= 0)
            {
                GameMenu.Instance.OnEnd(false, -1, 0);    
            }
        }
    }
}
