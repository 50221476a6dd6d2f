/*
 * Counts the player's health potions and shows the count in usedText. The starting stock is the
 * static maxPlayerHP divided by 10, so 50 HP gives 5. Use spends one through CharStat.TakeHP only
 * when the count is above minNumbers and HP is below maximum.
 */
using UnityEngine;
using UnityEngine.UI;

 public class HealthPotion : MonoBehaviour 
{

    public GameObject playerCharacter;
    public Text usedText;
    public int currentNumbers;
    int minNumbers;

    CharStat charStatLink;

    void Awake()
    {
        charStatLink = FindObjectOfType<CharStat>();
    }

	// Use this for initialization
	void Start () 
    {
        currentNumbers = (int) CharStat.maxPlayerHP / 10;
        usedText.text = "" + currentNumbers;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void PlusCurrentNumbers()
    {
        currentNumbers++;
        usedText.text = "" + currentNumbers;
    }
    
    public void Use()
    {
        if (currentNumbers > minNumbers && CharStat.currentPlayerHP < CharStat.maxPlayerHP)
        {
            charStatLink.TakeHP();
            currentNumbers--;
            usedText.text = "" + currentNumbers;
        }   
    }
}
