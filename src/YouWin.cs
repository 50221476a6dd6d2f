/*
 * Tracks kills and bonus money for one level. The kill target is 5 × the saved level, and once it
 * is reached, Update saves the bonus into Money and ends the game as a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class YouWin : MonoBehaviour {

	public float fragCounter;
	public float moneyCounter;
	[SerializeField]
	private float fragLimit = 5;
	private float currentMoney;
	private float charLevel;

	public Text fragText;
	public Text moneyText;

	private void Awake()
	{
		charLevel = PlayerPrefs.GetFloat("CurrentLevel");
		if (charLevel <= 0)
			charLevel = 1;

		fragCounter = 0;
		moneyCounter = 0;

		currentMoney = PlayerPrefs.GetFloat("Money");
		if (currentMoney <= 0)
			currentMoney = 0;

		fragLimit = PlayerPrefs.GetFloat("CurrentLevel") * 5;
		if (PlayerPrefs.GetFloat("CurrentLevel") < 1)
			fragLimit = 5;
	}

	void Start()
	{
		TextFrag();
		moneyText.text = "Bonus + " + moneyCounter;
	}

	void Update()
	{
		if (fragCounter >= fragLimit)
		{
			PlayerPrefs.SetFloat("Money", currentMoney + moneyCounter);
			GameMenu.Instance.OnEnd(true, -1, 0);
		}
	}

	public void TakeMoney()
	{
		// With int arguments the upper bound is excluded, so at level 2 each call adds 4 to 9.
		moneyCounter += Random.Range((int)charLevel * 2, (int)charLevel * 5);
		moneyText.text = "Bonus + " + moneyCounter;
	}

   public void TextFrag()
   {
	   fragText.text = "Kill: " + fragCounter + "/" + fragLimit;
   }
}
