/*
 * Upgrade shop for four equipment kinds, backed by PlayerPrefs. Awake loads money and levels,
 * Start computes prices through RefreshShop and enables the buttons for levels already owned, and
 * each Buy method spends money, raises one level, reveals buttons, saves and recomputes prices.
 * Prices grow with level, so RefreshShop must run after every level change, before the next
 * purchase check reads the cost fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopController : MonoBehaviour {

	public Text textMoney;

	public float currentMoney;

	private int currentWeaponLevel;
	private float costWeaponCurrent;

	private int currentArmorLevel;
	private float costArmorCurrent;

	private int currentHelmetLevel;
	private float costHelmetCurrent;

	private int currentShieldLevel;
	private float costShieldCurrent;

	private float costBasic = 100;

	public GameObject[] buttonBuy;
	public GameObject[] buttonBuyOk;
	public GameObject[] buttonABuy;
	public GameObject[] buttonABuyOk;
	public GameObject[] buttonHBuy;
	public GameObject[] buttonHBuyOk;
	public GameObject[] buttonSBuy;
	public GameObject[] buttonSBuyOk;

	void Awake()
	{
		currentMoney = PlayerPrefs.GetFloat("Money");
		if (currentMoney <= 0)
			currentMoney = 0;

		// Weapon level is kept at least 1 while the other kinds may start at 0, which is why the
		// weapon price in RefreshShop uses the level itself rather than level + 1.
		currentWeaponLevel = PlayerPrefs.GetInt("WeaponLevel");
		if (currentWeaponLevel < 1)
			currentWeaponLevel = 1;

		currentArmorLevel = PlayerPrefs.GetInt("ArmorLevel");
		if (currentArmorLevel <= 0)
			currentArmorLevel = 0;
		
		currentHelmetLevel = PlayerPrefs.GetInt("HelmetLevel");
		if (currentHelmetLevel <= 0)
			currentHelmetLevel = 0;

		currentShieldLevel = PlayerPrefs.GetInt("ShieldLevel");
		if (currentHelmetLevel <= 0)
			currentHelmetLevel = 0;
	}

	void Start()
	{
		RefreshShop();

		// Each loop enables the buttons at every index up to the loaded level, so each array needs
		// at least level + 1 entries.
		for (int i = 1; i <= currentWeaponLevel; i++)
		{
			buttonBuy[i].SetActive(true);
			buttonBuyOk[i].SetActive(true);
		}

		for (int i = 0; i <= currentArmorLevel; i++)
		{
			buttonABuy[i].SetActive(true);
			buttonABuyOk[i].SetActive(true);
		}

		for (int i = 0; i <= currentHelmetLevel; i++)
		{
			buttonHBuy[i].SetActive(true);
			buttonHBuyOk[i].SetActive(true);
		}

		for (int i = 0; i <= currentShieldLevel; i++)
		{
			buttonSBuy[i].SetActive(true);
			buttonSBuyOk[i].SetActive(true);
		}
	}

	void Update() {

	}

	public void BuyWeapon()
	{
		// The price comes from the last RefreshShop: at level 2 it is 200, so buying drops money
		// by 200 and raises the level to 3.
		if (currentMoney >= costWeaponCurrent)
		{
			currentMoney -= costWeaponCurrent;

			currentWeaponLevel += 1;

			buttonBuyOk[currentWeaponLevel].SetActive(true);

			// Once the level reaches 5, no further buy button is enabled.
			if (currentWeaponLevel < 5)
				buttonBuy[currentWeaponLevel].SetActive(true);

			PlayerPrefs.SetInt("WeaponLevel", currentWeaponLevel);
			PlayerPrefs.SetFloat("Money", currentMoney);

			RefreshShop();

			// Progress is added on every purchase that leaves the level at 4 or more.
			if (currentWeaponLevel >= 4)
				AchievementsManager.AddProgress("All weapons", 1);
		}
	}

	public void BuyArmor()
	{
		if (currentMoney >= costArmorCurrent)
		{
			currentMoney -= costArmorCurrent;

			currentArmorLevel += 1;

			buttonABuyOk[currentArmorLevel].SetActive(true);

			PlayerPrefs.SetInt("ArmorLevel", currentArmorLevel);
			PlayerPrefs.SetFloat("Money", currentMoney);

			// Armor stops at level 3: the third purchase reveals no further buy button.
			if (currentArmorLevel < 3)
				buttonABuy[currentArmorLevel].SetActive(true);

			RefreshShop();

			if (currentArmorLevel >= 3)
				AchievementsManager.AddProgress("All armors", 1);
		}
	}

	public void BuyHelmet()
	{
		if (currentMoney >= costHelmetCurrent)
		{
			currentMoney -= costHelmetCurrent;

			currentHelmetLevel += 1;

			buttonHBuyOk[currentHelmetLevel].SetActive(true);

			PlayerPrefs.SetInt("HelmetLevel", currentHelmetLevel);
			PlayerPrefs.SetFloat("Money", currentMoney);

			if (currentHelmetLevel < 3)
				buttonHBuy[currentHelmetLevel].SetActive(true);

			RefreshShop();

			if (currentHelmetLevel >= 3)
				AchievementsManager.AddProgress("All helmets", 1);
		}
	}

	public void BuyShield()
	{
		if (currentMoney >= costShieldCurrent)
		{
			currentMoney -= costShieldCurrent;

			currentShieldLevel += 1;

			buttonSBuyOk[currentShieldLevel].SetActive(true);

			PlayerPrefs.SetInt("ShieldLevel", currentShieldLevel);
			PlayerPrefs.SetFloat("Money", currentMoney);

			if (currentShieldLevel < 3)
				buttonSBuy[currentShieldLevel].SetActive(true);

			RefreshShop();

			if (currentShieldLevel >= 3)
				AchievementsManager.AddProgress("All shields", 1);
		}
	}

	private void RefreshShop()
	{
		textMoney.text = "Money: " + currentMoney;
		// Level 1 weapon costs 100, level 0 armor costs 100, and level 2 armor costs 300.
		costWeaponCurrent = costBasic * currentWeaponLevel;
		costArmorCurrent = costBasic * (currentArmorLevel + 1);
		costHelmetCurrent = costBasic * (currentHelmetLevel + 1);
		costShieldCurrent = costBasic * (currentShieldLevel + 1);
	}
}
