using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene 0 is the menu, and scenes 1 to LevelsCount are the levels.
/// </summary>
public static class LevelsInfo
{
    public static int LevelsCount { get { return SceneManager.sceneCountInBuildSettings - 1; } }
    public static bool HasLevels { get { return LevelsCount > 0; } }

    public static int GetCurrentLevel()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static void LoadLevel(int level)
    {
        SceneManager.LoadScene(level);
    }

    public static void SetStatus(int level, bool unlocked)
    {
        PlayerPrefs.SetInt("LevelStatus" + level, unlocked ? 1 : 0);
    }
}
