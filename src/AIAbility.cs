using UnityEngine;

public class AIAbility : MonoBehaviour 
{

	public float aiHPCurrent;
	public float aiHPBonus;
	public float aiPPBonus;
	public float aiSPBonus;
	float checkLevel;
	// Use this for initialization
	void Awake() {


		// Enemy bonuses trail the player's saved bonuses by 3, 2 and 1, and each has a floor of 1.
		aiHPBonus = PlayerPrefs.GetFloat("HPBonus") - 3;
		
		if (aiHPBonus < 1)
		{
			aiHPBonus = 1;
		}
		
		// Runs after the clamp; bonus 1 gives 5 + 5 = 10 HP, and each point adds 5.
		AHealth();
		
		aiPPBonus = PlayerPrefs.GetFloat("PPBonus") - 2;
		
		if (aiPPBonus < 1)
		{
			aiPPBonus = 1;
		}
		
		aiSPBonus = PlayerPrefs.GetFloat("SPBonus") - 1;
		
		if (aiSPBonus < 1)
		{
			aiSPBonus = 1;
		}
	}
	
	// Use this for initialization
	void Start() {
		
	}
	
	// Update is called once per frame
	void Update() {
		
	}
	
	public void AHealth() 
	{
		aiHPCurrent = 5 + 5 * aiHPBonus;
	}
}
