/*
 * Drives the in-level menus as a small state machine: ChangeState shows the panels matching the
 * current State and hides the rest, with both the game and user panels visible in Normal. Escape
 * pauses, resumes or leaves, depending on the state. OnEnd records the result and then either
 * offers a replay through login or a rewarded video, or, after a delay, moves to Complete, freezes
 * time, shows an interstitial and unlocks the next level on a win.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour {
    public static GameMenu Instance;

    
    public GameObject gamePanel;
    public GameObject pausePanel;
    public GameObject endPanel;
    public GameObject userPanel;
    public GameObject loadingPanel;
    public GameObject replayRequestPanel;
    public GameObject replayDonePanel;
    public GameObject FacebookLoginButton;
    public GameObject RewardedVideoButton;
    public Text finalLabel;

    private int scores;
    private int progress;
    private bool won;

    public int addReplaysAmount;
    /// <summary>
    /// Replays left for this level, filled from addReplaysAmount in Start; each successful login or
    /// video replay uses one.
    /// </summary>
    private int replaysAmount = 0;

    public bool debug;

    public State state;

    public float endDelay = 3.0f;

    public delegate void ReplaySuccessDelegate();

    public event ReplaySuccessDelegate OnReplaySuccess;

    /// <summary>
    /// Time scale saved by OnPause or by a replay request, and restored by OnBack.
    /// </summary>
    private float tScale = 1;

    public int Scores { get { return scores; } }
    public int Progress { get { return progress; } }
    public bool Won { get { return won; } private set { won = value; } }



    public enum State {
        Normal,
        Pause,
        Complete,
        Loading,
        ReplayRequest,
        ReplayDone
    }

    void Awake() {
      Instance = this;
    }


    // Use this for initialization
    void Start() {
      Time.timeScale = 1;
      ChangeState(State.Normal);
      replaysAmount = addReplaysAmount;
    }
	
	// Update is called once per frame
	void Update () {
      if(Input.GetKeyDown(KeyCode.Escape)){
        switch(state){
          case State.Pause: OnBack(); break;
          case State.Normal: OnPause(); break;
          case State.Complete: OnMenu(); break;
        }        
      }
      if (debug) {
        if (Input.GetKeyDown(KeyCode.F1)) {
          // Debug shortcuts: F1 wins with no score, F2 and F3 win with scores (F3 also passes
          // progress 3), and F4 loses.
          OnEnd(true, -1);
        }
        if (Input.GetKeyDown(KeyCode.F2)) {
          OnEnd(true, 1000);
        }
        if (Input.GetKeyDown(KeyCode.F3)) {
          OnEnd(true, 10000, 3);
        }
        if (Input.GetKeyDown(KeyCode.F4)) {
          OnEnd(false, -1);
        }
      }
	}

  /// <summary>
  /// True when the current level equals LevelsCount; both next-level loading and next-level
  /// unlocking stop there.
  /// </summary>
  public bool IsLastLevel { get { return LevelsInfo.GetCurrentLevel() == LevelsInfo.LevelsCount; } }

  public void OnPause() {
    tScale = Time.timeScale;
    Time.timeScale = 0;
    ChangeState(State.Pause);
    MApplication.instance.pause = true;
    if (AdsManager.Instance != null) {
      AdsManager.Instance.ShowInterstitial();
    }
  }

  public void OnBack() {
    Time.timeScale = tScale;
    ChangeState(State.Normal);
    MApplication.instance.pause = false;
  }

  public void OnRestart() {
    LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel());
    if (state == State.ReplayRequest) {
      if (AdsManager.Instance != null) {
        AdsManager.Instance.ShowInterstitial();
      }
    }
  }

  public void OnNextLevel() {
    if (!IsLastLevel) {
      LevelsInfo.LoadLevel(LevelsInfo.GetCurrentLevel() + 1);
    }
  }

  public void OnMenu() {
    // The state is read before ChangeState(Loading) overwrites it, so the interstitial check still
    // knows the menu was reached from a replay request.
    bool fromReplayRequest = state == State.ReplayRequest;
    LevelsInfo.LoadLevel(0);
    ChangeState(State.Loading);
    if (fromReplayRequest) {
      if (AdsManager.Instance != null) {
        AdsManager.Instance.ShowInterstitial();
      }
    }
  }

  public void OnEnd(bool _won, int scores = -1, int progress = 0) {
    // Further end calls after Complete are ignored, so a late call cannot overwrite the result
    // already shown.
    if (state == State.Complete) {
      return;
    }
    this.scores = scores;
    this.progress = progress;
    won = _won;
    // Example: with addReplaysAmount 1, the first loss opens the replay request if the user is
    // unregistered or has not yet watched the rewarded video. After one successful replay the
    // count is 0, and the next loss goes straight to the end screen.
    if (replaysAmount > 0 && !_won) {
      if (!UserProfile.RewardedVideoShowed || !AppUsers.IsRegistered) {
        ChangeState(State.ReplayRequest);
        tScale = Time.timeScale;
        Time.timeScale = 0;
        return;
      }
    }
    StartCoroutine(WaitForEndGame(_won));
  }

  public void FBButton_OnClick() {
    if (AppUsers.Instance != null) {
      AppUsers.Instance.LoginFBAndRegisterUser(FBHandleReplaySuccess,null);
    }
    if (Facebook.Unity.FB.IsInitialized) {
      Facebook.Unity.FB.LogAppEvent(
      "TryToRegister"
    );
    }
    
  }

  public void RVButton_OnClick() {
    if (AdsManager.Instance != null) {
      AdsManager.Instance.ShowRewardedVideo(ADHandleReplaySuccess);
    }
    if (Facebook.Unity.FB.IsInitialized) {
      Facebook.Unity.FB.LogAppEvent(
        "TryToWatchRewardedVideo"
      );
    }
    
  }

  void ADHandleReplaySuccess() {
    ChangeState(State.ReplayDone);
    replaysAmount--;
    if (OnReplaySuccess != null) {
      OnReplaySuccess();
    }
    // Unlike the login path, the video path marks the rewarded video as watched, which hides its
    // button on later replay requests.
    UserProfile.RewardedVideoShowed = true;
  }

  void FBHandleReplaySuccess() {
    ChangeState(State.ReplayDone);
    replaysAmount--;
    if (OnReplaySuccess != null) {
      OnReplaySuccess();
    }
  }

  public void AchievementsButton() {
    AchievementsUI ach = FindObjectOfType<AchievementsUI>();
    if (ach != null) {
      ach.ShowProfileWindow();
    }
  }

  void ChangeState(State state) {
    this.state = state;
    gamePanel.SetActive(state == State.Normal);
    pausePanel.SetActive(state == State.Pause);
    endPanel.SetActive(state == State.Complete);
    userPanel.SetActive(state == State.Normal);
    loadingPanel.SetActive(state == State.Loading);
    replayRequestPanel.SetActive(state == State.ReplayRequest);
    replayDonePanel.SetActive(state == State.ReplayDone);
    switch (state) {
      case State.ReplayRequest:
        // In the replay request, each offer button appears only while that route is still open:
        // login for unregistered users, and the video if it has not been watched.
        FacebookLoginButton.SetActive(!AppUsers.IsRegistered);
        RewardedVideoButton.SetActive(!UserProfile.RewardedVideoShowed);
        break;
    }
  }

  IEnumerator WaitForEndGame(bool won){
    // WaitForSeconds counts scaled time, so this delay follows the current timeScale.
    yield return new WaitForSeconds(endDelay);
    ChangeState(State.Complete);
    Time.timeScale = 0;
    if (AdsManager.Instance != null) {
      AdsManager.Instance.ShowInterstitial();
    }
    
    if (won) {
      if (!IsLastLevel) {
        // A win unlocks the following level's status unless this was the last level.
        LevelsInfo.SetStatus(LevelsInfo.GetCurrentLevel()+1, true);
      }
    }   

  }


}
