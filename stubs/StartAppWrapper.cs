// Stand-in for the StartApp ad SDK (StartApp.StartAppWrapper) and its exit ad. There is no ad network:
// it prints what the SDK would show.
namespace StartApp
{
    public static class StartAppWrapper
    {
        /// <summary>Whether the exit ad is loaded; a test may unload it.</summary>
        public static bool adLoaded;

        public static void loadAd()
        {
            adLoaded = true;
            System.Console.WriteLine("StartApp: exit ad loaded");
        }

        /// <summary>True when the SDK takes the back press by showing its exit ad, false while none is loaded.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (adLoaded) System.Console.WriteLine("StartApp: exit ad shown for " + gameObjectName);
            return adLoaded;
        }
    }
}
