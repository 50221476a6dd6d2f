/*
 * Rebuilds the profile screen from scratch on each Setup: it destroys the previous achievement
 * cards and creates one card per loaded achievement under the container. It then shows XP against
 * the next level's threshold, the level counted from 1, and the gold total.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ProfileWindow : MonoBehaviour {

  public Text playerLvlField;
  public Text playerXPField;
  public Text playerGoldField;
  public GameObject achievementsContainer;
  public AchievementPanel achievementPrefab;
  private List<AchievementPanel> achievementPanels = new List<AchievementPanel>();

  public void Setup() {
    if (achievementPanels.Count > 0) {
      foreach (AchievementPanel ap in achievementPanels) {
        Destroy(ap.gameObject);
      }
    }
    achievementPanels.Clear();
    for (int i = 0; i < AchievementsManager.achs.Count; i++) {
      AchievementPanel ach = Instantiate(achievementPrefab);
      ach.transform.SetParent(achievementsContainer.transform);
      // SetParent keeps world transforms by default, which can change the child's scale, so local
      // scale is reset to one.
      ach.transform.localScale = Vector3.one;

      ach.Setup(AchievementsManager.achs[i]);
      achievementPanels.Add(ach);
    }
    playerXPField.text = AchievementsManager.CurrentXP + " / " + AchievementsManager.XPToNextLevel;
    playerLvlField.text = (AchievementsManager.CurrentLvl + 1).ToString();
    playerGoldField.text = AchievementsManager.CurrentGold + "G";
  }
}
