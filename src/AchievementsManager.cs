/*
 * Static store for the achievement list, which is loaded from and saved to XML at "xml/ach", plus
 * player XP, gold and a zero-based level kept in PlayerPrefs. AddProgress advances one achievement
 * and, on the call that unlocks it, raises OnUnlock and grants its XP. AddXP may then raise
 * OnLevelUp. AchievementsUI subscribes to both events to show notifications.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class AchievementsManager {
  public delegate void UnlockHandler(Achievement ach);

  public static event UnlockHandler OnUnlock;
  public delegate void LevelUpHandler(int level);

  public static event LevelUpHandler OnLevelUp;

  [XmlElement("Achievements")]
  public static List<Achievement> achs = new List<Achievement>();

  private static string xmlpath = "xml/ach";

  public static Achievement GetAchievementByID(string id) {
    return achs.Find(x => x.id == id);
  }

  public static int CurrentXP {
    get {
      return PlayerPrefs.GetInt("PlayerXP", 0);
    }

    private set {
      PlayerPrefs.SetInt("PlayerXP", value);
    }
  }

  public static int CurrentGold {
    get {
      return PlayerPrefs.GetInt("PlayerGold", 0);
    }

    private set {
      PlayerPrefs.SetInt("PlayerGold", value);
    }
  }

  public static int CurrentLvl {
    get {
      return PlayerPrefs.GetInt("PlayerLevel", 0);
    }

    private set {
      PlayerPrefs.SetInt("PlayerLevel", value);
    }
  }

  public static int[] PlayerLevels = new int[99];
  public static int XPToNextLevel {
    get {
      // Threshold for the next level, read from the cumulative table rather than as an amount
      // still needed, since CurrentXP is never reset.
      return PlayerLevels[CurrentLvl + 1];
    }
  }

  static AchievementsManager() {
    for(int i = 0; i < PlayerLevels.Length; i++) {
      // Entry i is 100*i*i + 500*i, so index 0 needs 0 XP, index 1 needs 600 and index 2 needs
      // 1400.
      PlayerLevels[i] = (int)(100 * Mathf.Pow(i, 2) + 500 * i);
    }
  }

  public static void AddXP(int count) {
    CurrentXP += count;
    // At most one level is gained per call: from level 0, adding 1500 XP moves to level 1 only,
    // even though 1400 is also passed.
    if (CurrentLvl + 1 < PlayerLevels.Length && CurrentXP >= PlayerLevels[CurrentLvl + 1]) {
      CurrentLvl += 1;
      OnLevelUp(CurrentLvl);
      if (Facebook.Unity.FB.IsInitialized) {
        Facebook.Unity.FB.LogAppEvent(
          "fb_mobile_level_achieved: " + (CurrentLvl + 1) + " lvl."
        );
      }
      
    }
  }
  

  public static void AddProgress(string id, int count) {
    Achievement a = GetAchievementByID(id);
    
    if (a != null) {
      // Progress on an already unlocked achievement is ignored, so the unlock event and XP grant
      // happen only on the call that crosses maxProgress.
      if (!a.Unlocked) {
        a.AddProgress(count);
        if (a.Unlocked) {
          OnUnlock(a);
          AddXP(a.rewardedXP);
          if (Facebook.Unity.FB.IsInitialized) {
            Facebook.Unity.FB.LogAppEvent(
              "AchievementObtained: " +a.name+ "["+a.id+"]"
            );
          }
        }
      }
    } else {
      Debug.Log("Achievement with given id not found.");
    }
    
  }


  public static void RemoveGold(int count) {
    // Gold is removed only if the balance covers the amount; otherwise nothing changes and no
    // event is logged.
    if (CurrentGold >= count) {
      CurrentGold -= count;
      if (Facebook.Unity.FB.IsInitialized) {
        Facebook.Unity.FB.LogAppEvent(
          "fb_mobile_spent_credits"+ count + " gold."
        );
      }
    }
  }

  public static void AddGold(int count) {
    CurrentGold += count;
  }

  public static void AddAchievement() {
    achs.Add(new Achievement());
  }

  public static void DeleteAchievement(Achievement ach) {
    achs.Remove(ach);
  }

  public static void LoadAchievements() {
    XmlParse xp = new XmlParse(xmlpath);
    achs = xp.Load<List<Achievement>>();
  }


  public static void Save() {
    XmlParse xp = new XmlParse(xmlpath);
    xp.Save(achs);
  }
}
