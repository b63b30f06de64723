// Stand-in for the Chartboost Android plugin (interstitial ads): no ad service; it prints each call.
public static class Chartboost
{
    public static void init(string appId, string appSignature, string gameObjectName, string param4, bool param5) =>
        PluginLog.Call("Chartboost.init", appId, appSignature, gameObjectName, param4, param5);

    public static void cacheInterstitial(string location) => PluginLog.Call("Chartboost.cacheInterstitial", location);

    public static void showInterstitial(string location) => PluginLog.Call("Chartboost.showInterstitial", location);
}
