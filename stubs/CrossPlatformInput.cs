// Stand-in for Unity Standard Assets' CrossPlatformInputManager: reads the host's virtual stick and buttons.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => Host.axes.GetValueOrDefault(name);
        public static bool GetButton(string name) => Host.held.ContainsKey(name);
        public static bool GetButtonDown(string name) => Host.held.TryGetValue(name, out int frame) && frame == UnityEngine.Engine.frameCount;
    }
}
