// Stand-in for the ads service: initialises at once and prints one line for each ad it shows.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string gameId;
        static bool testMode;

        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
        }

        public static void Show()
        {
            System.Console.WriteLine($"ad shown for game {gameId}, test mode {testMode}");
        }
    }
}
