// Stand-in host entry points: what the Unity player does around the game's scripts. It holds the build
// settings, runs frames, and feeds the keyboard, the virtual stick and buttons, and GUI clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Host
{
    internal static readonly Dictionary<string, int> held = new Dictionary<string, int>();
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static bool Quit => Application.quitting;
    public static IEnumerable<GameObject> Objects => Engine.objects.ToList();
    public static IEnumerable<string> Gui => GUI.shown.ToList();

    public static void Reset()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        held.Clear();
        axes.Clear();
        AppUsers.IsRegistered = false;
        Application.quitting = false;
    }

    public static void SetScenes(params Action[] builders)
    {
        Engine.scenes.Clear();
        Engine.scenes.AddRange(builders);
    }

    public static void LoadScene(int index) => Engine.LoadScene(index);

    // Builds a scene that is not in the build settings, and awakens it.
    public static void Build(Action builder) => Engine.Build(builder);

    // Turns an object into a prefab: an asset outside the scene that only Instantiate brings to life.
    public static void Prefab(GameObject go)
    {
        foreach (var g in go.Tree())
        {
            g.prefab = true;
            Engine.objects.Remove(g);
        }
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60) && !Quit; i++)
            Engine.Frame(1f / 60);
    }

    // The key is down for one frame; the next frame starts what that frame brought up.
    public static void PressKey(KeyCode key)
    {
        Input.key = key;
        Run(1f / 60);
        Input.key = null;
        Run(1f / 60);
    }

    public static void Hold(string button) => held[button] = Engine.frameCount + 1;
    public static void Release(string button) => held.Remove(button);
    public static void SetAxis(string axis, float value) => axes[axis] = value;

    public static void ClickGui(string label)
    {
        GUI.click = label;
        Run(1f / 60);
    }
}
