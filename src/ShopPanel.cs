/*
 * Switches between the shop and tutorial panels and, inside the shop, shows one of four equipment
 * category panels. Each public method sets every panel in its group explicitly, so the result does
 * not depend on which panel was showing before.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {
	
	public GameObject shopPanel;
	public GameObject tutorialPanel;

	public GameObject weaponsPanel;
	public GameObject armorsPanel;
	public GameObject helmetsPanel;
	public GameObject shieldsPanel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UseWeaponPanel()
	{
		weaponsPanel.SetActive(true);
		armorsPanel.SetActive(false);
		helmetsPanel.SetActive(false);
		shieldsPanel.SetActive(false);
	}

	public void UseArmorPanel()
	{
		weaponsPanel.SetActive(false);
		armorsPanel.SetActive(true);
		helmetsPanel.SetActive(false);
		shieldsPanel.SetActive(false);
	}

	public void UseHelmetsPanel()
	{
		weaponsPanel.SetActive(false);
		armorsPanel.SetActive(false);
		helmetsPanel.SetActive(true);
		shieldsPanel.SetActive(false);
	}

	public void UseShieldsPanel()
	{
		weaponsPanel.SetActive(false);
		armorsPanel.SetActive(false);
		helmetsPanel.SetActive(false);
		shieldsPanel.SetActive(true);
	}

	/// <summary>
	/// Entering and exiting are mirror images, so these two calls never leave the tutorial and shop
	/// panels both visible.
	/// </summary>
	public void ShopEnter()
	{
		tutorialPanel.SetActive(false);
		shopPanel.SetActive(true);
	}

	public void ShopExit()
	{
		tutorialPanel.SetActive(true);
		shopPanel.SetActive(false);
	}
}
