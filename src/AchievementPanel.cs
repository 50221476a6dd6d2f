/*
 * Fills one UI card from an Achievement with its name, description and a background color for its
 * locked or unlocked state. It also shows a gold-claim button only when the reward is unlocked,
 * unclaimed and above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementPanel : MonoBehaviour {
  public Text nameField;
  public Text descriptionField;
  public Color lockedColor;
  public Color unlockedColor;
  public Achievement achievement;
  public Button rewardButton;

  public void Setup(Achievement ach) {
    if (nameField != null) {
      nameField.text = ach.name;
    }
    if (descriptionField != null) {
      descriptionField.text = ach.description;
    }

    GetComponent<Image>().color = ach.Unlocked ? unlockedColor : lockedColor;

    achievement = ach;

    if (rewardButton != null) {
      if (!ach.rewardReceived && ach.Unlocked && ach.rewardedGold > 0) {
        rewardButton.gameObject.SetActive(true);
        rewardButton.GetComponentInChildren<Text>().text = "+" + ach.rewardedGold + "G";
        // Listeners are cleared first so that calling Setup again on the same panel does not stack
        // claim handlers.
        rewardButton.onClick.RemoveAllListeners();
        rewardButton.onClick.AddListener(
          delegate {
            // The flag is set before gold is added; then the enclosing ProfileWindow rebuilds,
            // destroying and recreating this panel with the updated totals.
            ach.rewardReceived = true;
            AchievementsManager.AddGold(ach.rewardedGold);
            rewardButton.gameObject.SetActive(false);
            GetComponentInParent<ProfileWindow>().Setup();
          }
        );
      } else {
        rewardButton.gameObject.SetActive(false);
      }
    }
  }
}
