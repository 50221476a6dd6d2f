/*
 * Loads the player's stat bonuses from PlayerPrefs, keeping each at least 1, derives maximum HP
 * from the HP bonus and decides the starting ability points.
 */
using UnityEngine;

public class Abilitys : MonoBehaviour {

    public float HPCurrent;
    public float HPBonus;
    public float PPBonus;
    public float SPBonus;
    public float abilityPoints;
    float checkLevel;

	void Awake ()
    {
       
        checkLevel = PlayerPrefs.GetFloat("CurrentLevel");
            
        HPBonus = PlayerPrefs.GetFloat("HPBonus");

        if (HPBonus < 1)
        {
            HPBonus = 1;
        }

        // Must follow the clamp: an HPBonus of 1 gives 40 + 10 * 1 = 50 HP.
        AHealth();

        PPBonus = PlayerPrefs.GetFloat("PPBonus");
            
        if (PPBonus < 1)
        {
            PPBonus = 1;
        }

        SPBonus = PlayerPrefs.GetFloat("SPBonus");
            
        if (SPBonus < 1)
        {
            SPBonus = 1;
        }
	}

    void Start()
    {
        // A fresh save gets 2 points. There the level key is missing and reads 0, and the bonuses
        // are all clamped to 1, so they sum to 3. Otherwise the saved "AP" value is used.
        if (checkLevel <= 1 && (HPBonus + PPBonus + SPBonus) <= 3)
        {
            abilityPoints = 2;

            if ((HPBonus + PPBonus + SPBonus) == 4)
            {
                abilityPoints = 1;
            }
        }
        else
        {
            abilityPoints = PlayerPrefs.GetFloat("AP");
        }
    }
	void Update () 
    {
	
	}

    public void AHealth()
    {
        HPCurrent = 40 + 10 * HPBonus;
    }
}
