/*
 * Scene-persistent singleton that loads achievements on start and shows a three-second
 * notification card on each unlock or level-up. It opens a profile window chosen by screen
 * orientation and pauses the game while that window is open. An optional debug overlay lets each
 * achievement's progress, or the player's XP, be bumped by clicking.
 */
using UnityEngine;
using System.Collections;

public class AchievementsUI : MonoBehaviour {
  public ProfileWindow profileWindowHorizontal;
  public ProfileWindow profileWindowVertical;
  private ProfileWindow profileWindow;
  public AchievementPanel notification;
  public bool debug;

  public static AchievementsUI Instance;

  private float tempTScale = 1;

  void Awake() {
    // A second copy arriving with a later scene destroys itself, keeping the first instance and
    // its event subscriptions.
    if(Instance != null) {
      Destroy(gameObject);
    } else {
      Instance = this;
      DontDestroyOnLoad(gameObject);
    }
    
  }

  // Use this for initialization
  void Start() {
    // Orientation is sampled once here; a portrait screen, taller than it is wide, picks the
    // vertical window.
    profileWindow = Screen.height > Screen.width ? profileWindowVertical : profileWindowHorizontal;
    notification.gameObject.SetActive(false);
    AchievementsManager.LoadAchievements();
    AchievementsManager.OnUnlock += ShowNotify;
    AchievementsManager.OnLevelUp += ShowLevelUpNotify;
  }

  void Update() {
    if (Input.GetKeyDown(KeyCode.Escape)){
      CloseProfileWindow();
    }
  }

  IEnumerator ShowNotification(Achievement ach) {
    notification.Setup(ach);
    notification.gameObject.SetActive(true);
    // Real time is measured so the card still hides after three seconds while timeScale is 0, as
    // when the profile window or the pause menu is open.
    float start = Time.realtimeSinceStartup;
    while (Time.realtimeSinceStartup < start + 3) {
      yield return null;
    }
    notification.gameObject.SetActive(false);
  }

  public void ShowNotify(Achievement ach) {
    StartCoroutine(ShowNotification(ach));
  }

  public void ShowLevelUpNotify(int level) {
    // A level-up reuses the notification card by wrapping the zero-based level, shown plus one, in
    // a temporary Achievement.
    Achievement ach = new Achievement();
    ach.name = "Level Up!";
    ach.description = "Your level now is: " + (level+1); 
    ach.rewardedXP = 0;
    StartCoroutine(ShowNotification(ach));
  }

  public void ShowProfileWindow() {
    profileWindow.gameObject.SetActive(true);
    profileWindow.Setup();
    // The previous timeScale is stored so that closing, including via Escape, restores it rather
    // than forcing 1.
    tempTScale = Time.timeScale;
    Time.timeScale =  0;
  }

  public void CloseProfileWindow() {
    profileWindow.gameObject.SetActive(false);
    Time.timeScale = tempTScale;
  }

  void OnGUI() {
    if (!debug) {
      return;
    }
    GUI.Label(new Rect(10, 10, 100, 30), "Achievements Debug Mode");
    if (AchievementsManager.achs.Count > 0) {
      for (int i = 0; i < AchievementsManager.achs.Count; i++) {
        if (GUI.Button(new Rect(10, i * 30 + 10, 100, 30), AchievementsManager.achs[i].id + " : " + AchievementsManager.achs[i].CurrentProgress + "/" + AchievementsManager.achs[i].maxProgress)) {
          AchievementsManager.AddProgress(AchievementsManager.achs[i].id, 1);
        }
      }


      if (GUI.Button(new Rect(Screen.width - 500, 10, 300, 100), AchievementsManager.CurrentXP + "/" + AchievementsManager.PlayerLevels[AchievementsManager.CurrentLvl + 1] + "\n Player Level: " + (AchievementsManager.CurrentLvl + 1))) {
        AchievementsManager.AddXP(1000);
      }
    }
  }
}
