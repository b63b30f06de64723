// Stand-in for the Twitter Android plugin: no service; it prints each call, and the login dialog logs the player in.
public static class TwitterAndroid
{
    internal static bool loggedIn;

    public static void init(string consumerKey, string consumerSecret) => PluginLog.Call("TwitterAndroid.init", consumerKey, consumerSecret);

    public static bool isLoggedIn()
    {
        PluginLog.Call("TwitterAndroid.isLoggedIn");
        return loggedIn;
    }

    public static void showLoginDialog()
    {
        PluginLog.Call("TwitterAndroid.showLoginDialog");
        loggedIn = true;
    }

    public static void postUpdate(string status) => PluginLog.Call("TwitterAndroid.postUpdate", status);
}
