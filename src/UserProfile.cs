/*
 * Stores the rewarded-video flag as a PlayerPrefs int of 1 or 0. A missing key reads as false.
 */
using UnityEngine;

public static class UserProfile
{
    public static bool RewardedVideoShowed
    {
        get { return PlayerPrefs.GetInt("RewardedVideoShowed") == 1; }
        set { PlayerPrefs.SetInt("RewardedVideoShowed", value ? 1 : 0); }
    }
}
