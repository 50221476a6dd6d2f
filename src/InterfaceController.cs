/*
 * Updates the HUD and spends ability points. OnHealth, OnPower and OnSpeed each take one point
 * from Abilitys, raise one bonus, save the bonus and the remaining points, and refresh the texts.
 * CharStat and Experience call the UseText methods whenever HP, XP, level or points change.
 */
using UnityEngine;
using UnityEngine.UI;

public class InterfaceController : MonoBehaviour
{
    public GameObject button_SecondSkillCD;
    public GameObject button_UltimateSkillCD;

    public Image imageHPBar;
    public Text textHP;

    public Image imageXPBar;
    public Text textXP;

    public Text textAP;

    public Text textAHP;
    
    public Text textAPP;
    
    public Text textASP;

    public Text textLevel;
    
    CharStat charStatLink;
    Experience experienceLink;
    Abilitys abilitysLink;

    void Awake ()
    {
        charStatLink = FindObjectOfType<CharStat>();
        experienceLink = FindObjectOfType<Experience>();
        abilitysLink = FindObjectOfType<Abilitys>();
    }
	
	// Use this for initialization
	void Start ()
    {
        UseTextAP();
        UseTextHPAbility();
        UseTextPPAbility();
        UseTextSPAbility();
        UseTextLevel();
        // Writes the HP and XP texts directly, without setting the bar fills.
        textHP.text = (CharStat.currentPlayerHP + "/" + CharStat.maxPlayerHP);
        textXP.text = (Experience.currentXP + "/" + Experience.toNextLevelXP);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void OnHealth()
    {
        // Only a zero total blocks spending. The bonus and the remaining points are saved under
        // the keys that Abilitys.Awake and Start read back.
        if (abilitysLink.abilityPoints != 0)
        {
            abilitysLink.abilityPoints--;
            abilitysLink.HPBonus++;
            // The order matters: AHealth recomputes HPCurrent before HPUp copies it into
            // maxPlayerHP and adds 10 current HP.
            abilitysLink.AHealth();
            charStatLink.HPUp();

            PlayerPrefs.SetFloat("HPBonus", abilitysLink.HPBonus);

            UseTextAP();
            UseTextHPAbility();

            PlayerPrefs.SetFloat("AP", abilitysLink.abilityPoints);
        }

    }

    public void OnPower()
    {
        if (abilitysLink.abilityPoints != 0)
        {
            abilitysLink.abilityPoints--;
            abilitysLink.PPBonus++;

            PlayerPrefs.SetFloat("PPBonus", abilitysLink.PPBonus);

            UseTextAP();
            UseTextPPAbility();

            PlayerPrefs.SetFloat("AP", abilitysLink.abilityPoints);
        }

    }

    public void OnSpeed()
    { 
        if (abilitysLink.abilityPoints != 0)
        {
            abilitysLink.abilityPoints--;
            abilitysLink.SPBonus++;
            // SpeedUp runs after the increment, so PlayerSpeed uses the new bonus; an SPBonus of 2
            // gives 2 / 4 + 4 = 4.5.
            charStatLink.SpeedUp();
            PlayerPrefs.SetFloat("SPBonus", abilitysLink.SPBonus);

            UseTextAP();
            UseTextSPAbility();

            PlayerPrefs.SetFloat("AP", abilitysLink.abilityPoints);
        }

    }

    public void UseTextAP()
    {
        textAP.text = "Ability Point: " + abilitysLink.abilityPoints;
    }

    public void UseTextHPAbility()
    {
        textAHP.text = "" + abilitysLink.HPBonus;
    }

    public void UseTextPPAbility()
    {
        textAPP.text = "" + abilitysLink.PPBonus;
    }

    public void UseTextSPAbility()
    {
        textASP.text = "" + abilitysLink.SPBonus;
    }

    public void UseTextLevel()
    {
        textLevel.text = experienceLink.currentLevel + " Level";
    }

    public void UseTextHP()
    {
        // The bar fill is the HP fraction, so 30 of 50 fills 0.6.
        imageHPBar.fillAmount = CharStat.currentPlayerHP / CharStat.maxPlayerHP;
        textHP.text = (CharStat.currentPlayerHP + "/" + CharStat.maxPlayerHP);
    }

    public void UseTextXP()
    {
        // After a level-up the fill drops back, because the leftover XP is measured against the
        // doubled threshold.
        imageXPBar.fillAmount = Experience.currentXP / Experience.toNextLevelXP;
        textXP.text = (Experience.currentXP + "/" + Experience.toNextLevelXP);
    }
}
