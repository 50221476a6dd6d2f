// Stand-in for the game's sign-in service (Facebook login): the login always succeeds and registers the user.
using System;
using UnityEngine;

public class AppUsers : MonoBehaviour
{
    public static AppUsers Instance;
    public static bool IsRegistered;

    void Awake()
    {
        Instance = this;
    }

    public void LoginFBAndRegisterUser(Action onSuccess, Action onFail)
    {
        IsRegistered = true;
        onSuccess();
    }
}
