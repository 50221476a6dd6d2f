/*
 * Holds one achievement definition: id, texts, XP and gold rewards and a target count are plain
 * serialized fields. Progress and the claimed-reward flag live in PlayerPrefs keyed by id, so they
 * persist apart from the XML data.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class Achievement {
  [XmlIgnore]
  public int CurrentProgress {
    get {
      return PlayerPrefs.GetInt("AchProgress_" + id, 0);
    }

    private set {
      PlayerPrefs.SetInt("AchProgress_" + id, value);
    }
  }

  [XmlIgnore]
  public bool rewardReceived {
    get {
      return PlayerPrefs.GetInt("AchReward_" + id, 0) != 0;
    }

    set {
      PlayerPrefs.SetInt("AchReward_" + id, value ? 1 : 0);
    }
  }

  public int rewardedXP;
  public int rewardedGold;
  public string id = "id";
  public string name = "name";
  public string description = "description";
  public int maxProgress = 1;

  /// <summary>
  /// Unlocked once stored progress reaches maxProgress; with the default of 1, a single
  /// AddProgress(1) unlocks it.
  /// </summary>
  public bool Unlocked {
    get {
      return CurrentProgress >= maxProgress;
    }
  }

  public void AddProgress(int count) {
    CurrentProgress += count;
  }
}
