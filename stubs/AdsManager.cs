// Stand-in for the game's ad service (AdsManager and adLocation), not rebuilt: there is no ad network,
// so it prints what was asked for, no rewarded video is ever ready and nothing is rewarded.
public enum adLocation { MainMenu, Play, LevelSelection, Pause, Restart, LevelComplete }

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    public void requestBanner() => System.Console.WriteLine("ads: banner asked for");
    public void showAd(adLocation location) => System.Console.WriteLine("ads: ad asked for at " + location);
    public void RewaredVideoStatus() => System.Console.WriteLine("ads: rewarded video asked for, none is ready");
}
