// Stand-in for the AdMob Android plugin (banner ads): no ad service; it prints each call.
public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroid
{
    public static void init(string publisherId) => PluginLog.Call("AdMobAndroid.init", publisherId);

    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) =>
        PluginLog.Call("AdMobAndroid.createBanner", type, placement);

    public static void destroyBanner() => PluginLog.Call("AdMobAndroid.destroyBanner");
}
