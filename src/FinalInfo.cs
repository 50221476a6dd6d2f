/*
 * Each time the end panel is enabled, reads the result from GameMenu, sets the win or loss text
 * and the score, and offers the next-level button only after a win on a level that is not the
 * last.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalInfo : MonoBehaviour {
  public GameObject nextLevelButton;
  public Text finalLabel;
  public Text scoresLabel;
  public string winMessage = "You won!";
  public string lostMessage = "You lose!";


  void OnEnable() {
    int scores = GameMenu.Instance.Scores;
    bool won = GameMenu.Instance.Won;
    nextLevelButton.SetActive(!GameMenu.Instance.IsLastLevel && LevelsInfo.HasLevels && won);
    finalLabel.text = won ? winMessage : lostMessage;
    scoresLabel.text = scores.ToString();
    // A negative score, such as the default of -1, hides the whole score row.
    if (scores < 0) {
      scoresLabel.transform.parent.gameObject.SetActive(false);
    } else {
      scoresLabel.transform.parent.gameObject.SetActive(true);
    }

  }
}
