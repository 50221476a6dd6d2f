/*
 * Tracks the player's level and XP, saved in PlayerPrefs. TakeXP adds givedXP. On reaching the
 * threshold, LevelUp raises the level, grants an ability point and reports achievement progress;
 * the leftover XP carries over and the threshold doubles. The XP values are static, so
 * InterfaceController reads them for the bar.
 */
using UnityEngine;

public class Experience : MonoBehaviour {

    public static float currentXP;
    public float givedXP;
    public static float toNextLevelXP;
    public float currentLevel;
    float differenceXP;

    InterfaceController interfaceControllerLink;
    AICharacter aiCharackterLink;
    Abilitys abilitysLink;

    void Awake ()
    {
        interfaceControllerLink = FindObjectOfType<InterfaceController>();
        aiCharackterLink = FindObjectOfType<AICharacter>();
        abilitysLink = FindObjectOfType<Abilitys>();
        currentLevel = PlayerPrefs.GetFloat("CurrentLevel");
        
        // Missing keys read as 0, so a new save starts at level 1 with a 100 XP threshold.
        if (currentLevel < 1)
        {
            currentLevel = 1;
        }
            
        currentXP = PlayerPrefs.GetFloat("CurrentXP");
        toNextLevelXP = PlayerPrefs.GetFloat("ToNextLevelXP");

        if (toNextLevelXP < 100)
        {
            toNextLevelXP = 100;
        }
    }

	// Use this for initialization
	void Start ()
    {
        differenceXP = 0;
        interfaceControllerLink.UseTextXP();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void TakeXP()
    {
        currentXP += givedXP;

        if (currentXP >= toNextLevelXP)
        {
            // LevelUp must run before the subtraction because it repeats the threshold check. For
            // example, 130 XP against 100 levels up, leaves 30 and sets the next threshold to 200.
            LevelUp();
            differenceXP = currentXP - toNextLevelXP;
            currentXP = differenceXP;
            toNextLevelXP *= 2;
        }

        interfaceControllerLink.UseTextXP();
        PlayerPrefs.SetFloat("CurrentXP", currentXP);
        PlayerPrefs.SetFloat("ToNextLevelXP", toNextLevelXP);
    }

    void LevelUp()
    {
        if (currentXP >= toNextLevelXP)
        {
            currentLevel = currentLevel + 1;
            PlayerPrefs.SetFloat("CurrentLevel", currentLevel);
            interfaceControllerLink.UseTextLevel();

            // The new point is saved as "AP", the key Abilitys.Start reads on a save that is not
            // fresh.
            abilitysLink.abilityPoints++;
            interfaceControllerLink.UseTextAP();
            PlayerPrefs.SetFloat("AP", abilitysLink.abilityPoints);

			//Для достижений
			AchievementsManager.AddProgress("First level up", 1);
			AchievementsManager.AddProgress("5 level up", 1);
			AchievementsManager.AddProgress("10 level up", 1);
			AchievementsManager.AddProgress("15 level up", 1);
			AchievementsManager.AddProgress("20 level up", 1);
        }
    }
}
