// Stand-in for the Google Play Games Android plugin (sign-in, leaderboards, achievements): no service;
// it prints each call, and authenticate signs the player in.
public enum GPGToastPlacement { Top }

public static class PlayGameServices
{
    internal static bool signedIn;

    public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset) =>
        PluginLog.Call("PlayGameServices.setWelcomeBackToastSettings", placement, offset);

    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) =>
        PluginLog.Call("PlayGameServices.setAchievementToastSettings", placement, offset);

    public static void authenticate()
    {
        PluginLog.Call("PlayGameServices.authenticate");
        // Signs in at once, with no dialog or callback, unlike the real plugin, which signs in
        // asynchronously.
        signedIn = true;
    }

    public static bool isSignedIn()
    {
        PluginLog.Call("PlayGameServices.isSignedIn");
        return signedIn;
    }

    public static void submitScore(string leaderboardId, long score) => PluginLog.Call("PlayGameServices.submitScore", leaderboardId, score);

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification) =>
        PluginLog.Call("PlayGameServices.unlockAchievement", achievementId, showsCompletionNotification);

    public static void showLeaderboards() => PluginLog.Call("PlayGameServices.showLeaderboards");
}
