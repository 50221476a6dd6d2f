// Stand-in for the Facebook SDK (Facebook.Unity.FB). Nothing in the game calls FB.Init, so it stays uninitialised.
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void LogAppEvent(string logEvent) { }
    }
}
