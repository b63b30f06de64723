// One test a job, each on a fresh scene that the example host builds, with the PlayerPrefs emptied,
// played with the host's own taps and waits.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Collects everything written through Console after the constructor redirects it. PluginLog
    /// and Application.OpenURL both print there, so the tests check plugin calls and opened links
    /// by searching this text.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    public JobTests()
    {
        // xUnit builds a new instance for each test, so this runs before every test. Console
        // output is process-wide, which is one reason parallel runs are disabled above.
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        // Writes an empty PlayerPrefs file, so a later Load reads back no keys and values left by
        // an earlier test cannot leak in.
        PlayerPrefs.Save();
        // A fixed seed gives each test the same random sequence, so positions and outcomes repeat
        // from run to run.
        UnityEngine.Random.InitState(7);
        Game.Load();
    }

    static T Script<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    static Transform At(string name) => GameObject.Find(name).transform;
    static FartyBirdSc Bird => Script<FartyBirdSc>("Bird");
    static ScoreSc Score => Script<ScoreSc>("Score");
    /// <summary>
    /// With the null-conditional, a missing object yields null, and null == true is false, so a
    /// destroyed object counts as not shown.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name)?.GetComponent<Renderer>().enabled == true;
    /// <summary>
    /// Gives the name of the main texture, or null when none is set; tests use it to tell unlocked
    /// from locked art, medal kinds and animation frames.
    /// </summary>
    static string Texture(string name) => Script<Renderer>(name).material.GetTexture("_MainTex")?.name;
    static string[] Characters() => Enumerable.Range(1, 4).Select(n => Texture("Char_" + n)).ToArray();
    /// <summary>
    /// Sorted by x, so index 0 is the leftmost coin and Last() is the one furthest ahead.
    /// </summary>
    static CoinSc[] Coins() => UnityEngine.Object.FindObjectsOfType(typeof(CoinSc)).Cast<CoinSc>().OrderBy(c => c.transform.position.x).ToArray();
    /// <summary>
    /// Splitting on the text gives one more piece than there are matches. For example, "a(x)b(x)"
    /// split on "(x)" gives three pieces, so the count is 2.
    /// </summary>
    int Count(string text) => printed.ToString().Split(text).Length - 1;

    // Quits and starts the game again, as the player would, keeping the saved PlayerPrefs.
    static void Relaunch()
    {
        // Quit saves the PlayerPrefs to the file first, so values a test set with SetInt survive
        // into the new load.
        Application.Quit();
        Game.Load();
    }

    static void Play(int character)
    {
        Game.Tap("PlayBtn");
        Game.Tap("Char_" + character);
    }

    // Starts the flight and lets the bird fall to the ground; the game-over panel is up after it.
    static void Crash(int score = 0)
    {
        Game.Tap("Bird");
        // The score is set after the first tap, while the bird is still falling, so the game-over
        // panel reads this value. The medal theory depends on it.
        Score.SessionScore = score;
        Game.Wait(2.5f);
    }

    // Keeps the bird at the height of the next gap ahead, tapping whenever it sinks below it.
    static void Fly(float seconds)
    {
        var bird = At("Bird");
        Game.Tap("Bird");
        // The clock adds Time.deltaTime, which Engine.Frame sets to the frame time, so the loop
        // covers about the given seconds whether a step taps or only advances a frame.
        for (float last = bird.position.y, time = 0; time < seconds; time += Time.deltaTime)
        {
            // A coin the bird has just passed still counts for 0.2 units, so the bird holds that
            // gap's height until it is clear.
            var ahead = Coins().FirstOrDefault(c => c.transform.position.x > bird.position.x - 0.2f);
            float y = bird.position.y;
            // A tap happens only when the bird is below the target by more than 0.05 and not
            // rising. For example, with a target of 1.2, y of 1.1 and last of 1.12, the bird is
            // under 1.15 and sinking, so it taps. With no coin ahead, the target height is 1.
            if (y < (ahead ? ahead.transform.position.y : 1) - 0.05f && y <= last) Game.Tap("Bird");
            else Engine.Frame();
            last = y;
        }
    }

    [Fact]
    public void StartShowsTitleWithBannerAndSignsIn()
    {
        Game.Wait(0.1f);
        // string.Join prints empty arguments as nothing, which gives the run of commas after the
        // signature.
        Assert.Contains("Chartboost.init(YOUR_CHARTBOOST_APP_ID, YOUR_CHARTBOOST_APP_SIGNATURE, , , True)", printed.ToString());
        Assert.Contains("AdMobAndroid.createBanner(smartBanner, TopCenter)", printed.ToString());
        Assert.Contains("PlayGameServices.authenticate()", printed.ToString());
        Assert.True(Shown("Title") && Shown("PlayBtn"));
        Assert.Null(GameObject.Find("ScoreDisp"));
        // 3 is the status seen on the title screen. The home-button test expects it again after
        // returning to the menu.
        Assert.Equal(3, Bird.BirdStatus);
        Assert.Equal(-2, At("Bird").position.x);
    }

    [Fact]
    public void CharactersOpenByBestScoreOrRating()
    {
        Game.Tap("PlayBtn");
        Assert.Null(GameObject.Find("PlayBtn"));
        // The first character starts open. Char_4 shows its price label while locked.
        Assert.Equal(new[] { "Unlocked", "Locked", "Locked", "Locked" }, Characters());
        Assert.True(At("Char_4").FindChild("PriceS").renderer.enabled);
        PlayerPrefs.SetInt("MaxScore", 20);
        // The relaunch saves these values. The death test shows that a best score of 20 opens only
        // the first three characters, so the rating key accounts for Char_4 here.
        PlayerPrefs.SetInt("RateUnlock_3", 1);
        Relaunch();
        Game.Tap("PlayBtn");
        Assert.Equal(new[] { "Unlocked", "Unlocked", "Unlocked", "Unlocked" }, Characters());
        Assert.False(At("Char_3").FindChild("Price").renderer.enabled);
    }

    [Fact]
    public void OpenCharacterStartsGameWithItsTilePack()
    {
        PlayerPrefs.SetInt("RateUnlock_1", 1);
        Relaunch();
        // Char_3 is still locked, so this tap starts nothing: CurrentChar stays 0 and the banner
        // stays up until an open character is chosen.
        Play(3);
        Assert.Equal(0, Script<Mainmenu>("MainMenu").CurrentChar);
        Assert.DoesNotContain("destroyBanner", printed.ToString());
        Game.Tap("Char_2");
        Assert.Contains("AdMobAndroid.destroyBanner()", printed.ToString());
        Assert.True(Shown("ScoreDisp") && Shown("PauseMenu"));
        Assert.Null(GameObject.Find("Char_2"));
        Assert.Equal("TilePack_2/Land", Texture("Land_0"));
        Assert.Equal("TilePack_2/BackGround", Texture("BackGround_Far_0"));
        Assert.Equal("TilePack_2/BackGround_SuperFar", Texture("BackGround_SuperFar_2"));
        Assert.Equal("TilePack_2/Wing", Bird.BD.Sounds[2].name);
        // One game started, one count.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayTime"));
    }

    [Fact]
    public void TapsLiftTheBirdAndLeftAloneItFallsTiltingDown()
    {
        Play(1);
        // Select is lazy, so the 20 frames run only when Count() enumerates them below. More than
        // one distinct texture proves the plane animates.
        var frames = Enumerable.Range(0, 20).Select(_ => { Engine.Frame(); return Texture("Plane"); }).Distinct();
        Assert.True(frames.Count() > 1);
        Assert.True(Shown("TapToFly"));
        float start = At("Bird").position.y;
        Game.Tap("Bird");
        Game.Wait(0.2f);
        Assert.Equal(1, Bird.BirdStatus);
        Assert.False(Shown("TapToFly"));
        Assert.True(At("Bird").position.y > start + 0.1f);
        Assert.Matches("sound: TilePack_1/(Wing|Squeak)", printed.ToString());
        Game.Wait(0.6f);
        Assert.True(At("Bird").position.y < start);
        // A downward tilt is a negative angle that Euler angles wrap past 360. For example, -20
        // degrees reads as 340.
        Assert.InRange(At("Bird").eulerAngles.z, 270, 340);
    }

    [Fact]
    public void WorldScrollsWhileTheBirdLives()
    {
        Play(1);
        Game.Tap("Bird");
        Game.Wait(0.5f);
        float x = At("Main Camera").position.x;
        Assert.True(x > 0.2f);
        // The land snaps to the whole number nearest the camera. The front and far layers trail at
        // fixed fractions of the camera's travel, which is parallax.
        Assert.Equal(Mathf.RoundToInt(x), At("Land").position.x);
        Assert.InRange(At("BackGround_Front").position.x, x * 0.7f, x * 0.8f);
        Assert.InRange(At("BackGround_Far").position.x, x * 0.9f, x);
        // The third argument is the decimal precision: the two middle-background copies sit 3
        // units apart.
        Assert.Equal(3, At("BackGround_Middle_0").position.x - At("BackGround_Middle").position.x, 3);
        Game.Wait(2);
        x = At("Main Camera").position.x;
        Game.Wait(2);
        // By this point the bird has come down, and the camera no longer moves between the two
        // waits.
        Assert.Equal(x, At("Main Camera").position.x);
    }

    [Fact]
    public void ObstaclesAppearAtFirstFlapAndCycleToThePlacer()
    {
        Play(1);
        Game.Wait(0.5f);
        Assert.Empty(Coins());
        Game.Tap("Bird");
        Engine.Frame();
        // Obstacles appear only after the first flap. The first coin sits 1.75 ahead of the
        // camera, and the six coins are spaced one unit apart: with first at 2.0, they lie at 2.0
        // through 7.0.
        float first = At("Main Camera").position.x + 1.75f;
        var coins = Coins();
        Assert.Equal(6, coins.Length);
        for (int i = 0; i < 6; i++)
        {
            Assert.Equal(first + i, coins[i].transform.position.x, 3);
            Assert.InRange(coins[i].transform.position.y, 0.8f, 1.6f);
            Assert.True(coins[i].Active);
        }
        Fly(16);
        Assert.False(Bird.BirdDead);
        // After the flight, the leftmost coin has been moved one spacing past the original sixth.
        // In the example above, it lands at 8.0, with a 0.02 slack for drift.
        Assert.InRange(Coins().Last().transform.position.x, first + 6, first + 6.02f);
        Assert.True(Coins().Last().Active);
    }

    [Fact]
    public void CoinAddsToScoreAndPassingBestUnlocksAchievement()
    {
        Play(1);
        Game.Tap("Bird");
        var frames = Enumerable.Range(0, 20).Select(_ => { Engine.Frame(); return Texture("Coin"); }).Distinct();
        // Count() runs the 20 frames here, before the score is set below.
        Assert.True(frames.Count() > 1);
        Score.SessionScore = 10;
        Fly(5.5f);
        Assert.Equal(11, Score.SessionScore);
        Assert.Equal("11", Script<TextMesh>("ScoreDispShadow").text);
        Assert.False(Coins()[0].Active || Coins()[0].renderer.enabled);
        Assert.Contains("sound: TilePack_1/Coin", printed.ToString());
        // Going from 10 to 11 passes the first threshold and unlocks its achievement, but not the
        // next one.
        Assert.Contains("PlayGameServices.unlockAchievement(ACHIEVEMENT_ID_10, True)", printed.ToString());
        Assert.DoesNotContain("ACHIEVEMENT_ID_20", printed.ToString());
    }

    [Fact]
    public void DeathShowsScoresAndKeepsBestAcrossRestartOfTheGame()
    {
        // The "Score" key acts as a running total: the 5 saved here plus the 20 of this game shows
        // as 25 in TotalS.
        PlayerPrefs.SetInt("Score", 5);
        Relaunch();
        Play(1);
        Game.Tap("Bird");
        Score.SessionScore = 20;
        while (!Bird.BirdDead) Engine.Frame();
        Assert.Contains("sound: TilePack_1/Death", printed.ToString());
        var shake = Enumerable.Range(0, 20).Select(_ => { Engine.Frame(); return At("Main Camera").position.x; }).Distinct();
        // The black plate is checked before Count() runs the 20 frames of camera shake. The
        // game-over panel is still hidden after them and appears only after the wait.
        Assert.True(Shown("BlackPlate") && shake.Count() > 1);
        Assert.False(Shown("GameOver"));
        Game.Wait(0.75f);
        Assert.True(Shown("GameOver") && Shown("Medal"));
        Assert.Equal(new[] { "20", "20", "25" }, new[] { "Best", "LastScore", "TotalS" }.Select(n => Script<TextMesh>(n).text));
        Assert.Equal("Silver", Texture("Medal"));
        Assert.Contains("PlayGameServices.submitScore(LEADERBOARD_ID_CHAR_1, 20)", printed.ToString());
        Relaunch();
        Assert.Equal(20, Score.MaxScore);
        Game.Tap("PlayBtn");
        Assert.Equal(new[] { "Unlocked", "Unlocked", "Unlocked", "Locked" }, Characters());
    }

    [Fact]
    public void HittingAPipeKillsTheBird()
    {
        Play(1);
        for (int frame = 0; !Bird.BirdDead && frame < 400; frame++)
            if (frame % 10 == 0) Game.Tap("Bird");
            else Engine.Frame();
        Assert.True(Bird.BirdDead);
        // The bird dies well above the ground, so it hit an obstacle rather than landing.
        Assert.True(At("Bird").position.y > 1.5f);
    }

    [Theory]
    [InlineData(9, null)]
    [InlineData(10, "Bronze")]
    [InlineData(30, "Gold")]
    public void MedalFollowsTheScore(int score, string medal)
    {
        Play(1);
        Crash(score);
        Assert.Equal(medal, Shown("Medal") ? Texture("Medal") : null);
    }

    [Fact]
    public void RestartPutsTheBirdBackAndHomeGoesToTheMenu()
    {
        Play(1);
        Crash(3);
        Game.Tap("Restart");
        Game.Wait(0.1f);
        Assert.False(Shown("GameOver") || Shown("Restart"));
        Assert.True(Shown("TapToFly"));
        // 2 is the status after a character is chosen, before the first flap. It matches the
        // status seen after pausing early in the pause test.
        Assert.Equal((2, false), (Bird.BirdStatus, Bird.BirdDead));
        Assert.InRange(At("Main Camera").position.x, 0, 0.1f);
        Assert.Equal("0", Script<TextMesh>("ScoreDisp").text);
        // Each start of a game adds one, including a restart.
        Assert.Equal(2, PlayerPrefs.GetInt("PlayTime"));
        Crash();
        Game.Tap("HomeBtn");
        Assert.True(Shown("PlayBtn"));
        Assert.False(Shown("GameOver"));
        Assert.Equal(3, Bird.BirdStatus);
    }

    [Fact]
    public void RatePromptAfterSevenGamesAndLaterBringsThePanelBack()
    {
        // Starting from 6, the two games below bring PlayTime to 8. The prompt replaces the
        // game-over panel only at the second game over.
        PlayerPrefs.SetInt("PlayTime", 6);
        Relaunch();
        Play(1);
        Crash();
        Assert.Null(GameObject.Find("Rate"));
        Game.Tap("Restart");
        Crash();
        Assert.Equal("Rate Our Game\nto get\nMustache Leo!", Script<TextMesh>("RateTextS").text);
        Assert.True(Shown("RateChar_2"));
        Assert.False(Shown("GameOver"));
        Game.Tap("RateLater");
        Assert.Null(GameObject.Find("Rate"));
        Assert.True(Shown("GameOver"));
        // Choosing Later stores 1 in Rated and the play count at the prompt (8) in PopTime.
        Assert.Equal((1, 8), (PlayerPrefs.GetInt("Rated"), PlayerPrefs.GetInt("PopTime")));
    }

    [Fact]
    public void RateNowOpensTheMarketUnlocksTheCharacterAndNeverAsksAgain()
    {
        // A deferred rating (Rated 1, PopTime 8) brings the prompt back at a later game. PlayTime
        // 100 after the market opens shows no further prompt.
        PlayerPrefs.SetInt("PlayTime", 25);
        PlayerPrefs.SetInt("Rated", 1);
        PlayerPrefs.SetInt("PopTime", 8);
        PlayerPrefs.SetInt("MaxScore", 15);
        Relaunch();
        Play(1);
        Crash();
        Assert.Contains("Awesome Bee", Script<TextMesh>("RateText").text);
        Game.Tap("RateNow");
        Assert.Contains("open URL: market://details?id=com.TorriTix.PixelWings", printed.ToString());
        Assert.True(Shown("GameOver"));
        Game.Tap("HomeBtn");
        Game.Tap("PlayBtn");
        Assert.Equal("Unlocked", Texture("Char_3"));
        Game.Tap("Char_3");
        PlayerPrefs.SetInt("PlayTime", 100);
        Crash();
        Assert.Null(GameObject.Find("Rate"));
    }

    [Fact]
    public void InterstitialOnlyTwelveGamesAfterTheLast()
    {
        PlayerPrefs.SetInt("Rated", 2);
        PlayerPrefs.SetInt("PlayTime", 11);
        Relaunch();
        Play(1);
        Crash();
        // Without the parentheses, this counts the call with any argument.
        Assert.Equal(0, Count("Chartboost.showInterstitial"));
        Game.Tap("Restart");
        Crash();
        Assert.Equal(1, Count("Chartboost.showInterstitial()"));
        // After the ad is shown, ChartPoop holds a value in this range, and the next game shows no
        // ad.
        Assert.InRange(PlayerPrefs.GetInt("ChartPoop"), 9, 12);
        Game.Tap("Restart");
        Crash();
        Assert.Equal(1, Count("Chartboost.showInterstitial()"));
    }

    [Fact]
    public void PauseFreezesWorldAndBirdAndTheTapNeverLifts()
    {
        Play(1);
        Game.Tap("PauseMenu");
        // Pausing and resuming before the first flap leaves the bird waiting.
        Game.Tap("PauseMenu");
        Assert.Equal(2, Bird.BirdStatus);
        Game.Tap("Bird");
        Score.SessionScore = 4;
        Game.Tap("PauseMenu");
        var (x, y) = (At("Main Camera").position.x, At("Bird").position.y);
        Game.Wait(1);
        // While paused, one second of frames moves neither the camera nor the bird.
        Assert.Equal((x, y), (At("Main Camera").position.x, At("Bird").position.y));
        Assert.True(Shown("PausePanel") && Shown("MusicBtn"));
        Assert.Equal("4", Script<TextMesh>("PauseScore").text);
        Assert.Equal("Play", Texture("PauseMenu"));
        Assert.False(Shown("ScoreDisp"));
        Game.Tap("PauseMenu");
        Game.Wait(0.1f);
        Assert.True(At("Main Camera").position.x > x && Shown("ScoreDisp"));
        // Resuming removes the music button rather than hiding it.
        Assert.Null(GameObject.Find("MusicBtn"));
        Game.Wait(2);
        Assert.False(Shown("PauseMenu"));
    }

    [Fact]
    public void MusicButtonTurnsMusicOffAcrossARestartOfTheGame()
    {
        Play(1);
        Game.Tap("PauseMenu");
        Game.Tap("MusicBtn");
        // A frame passes before the music source reflects the toggle.
        Engine.Frame();
        Assert.False(Script<AudioSource>("Main Camera").enabled);
        Assert.Equal("MusicOff", Texture("MusicBtn"));
        Relaunch();
        // The off state survives the relaunch. Turning music back on stores 1 under "Music".
        Assert.False(Script<AudioSource>("Main Camera").enabled);
        Play(1);
        Game.Tap("PauseMenu");
        Game.Tap("MusicBtn");
        Engine.Frame();
        Assert.True(Script<AudioSource>("Main Camera").enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void LeaderboardButtonWorksOnlyOnTheGameOverPanel()
    {
        Play(1);
        Game.Tap("Bird");
        Game.Tap("ScoreBtn");
        // A tap in mid-flight opens no leaderboard.
        Assert.DoesNotContain("showLeaderboards", printed.ToString());
        Crash();
        Game.Tap("ScoreBtn");
        Assert.Contains("PlayGameServices.showLeaderboards()", printed.ToString());
    }

    [Fact]
    public void TweetAsksToLogInThenPostsTheScore()
    {
        Play(1);
        Crash(7);
        Game.Tap("TweeterBtn");
        Assert.Contains("TwitterAndroid.showLoginDialog()", printed.ToString());
        Assert.DoesNotContain("postUpdate", printed.ToString());
        Game.Wait(0.1f);
        Assert.Contains("TwitterAndroid.postUpdate(That was really hard, but I’ve just scored 7 points in #PixelWings!", printed.ToString());
        Game.Tap("FaceBookBtn");
        Assert.Contains("TwitterAndroid.postUpdate(Lol - 7)", printed.ToString());
        // The Facebook button also posts through TwitterAndroid, and because the player is already
        // logged in, no second dialog appears.
        Assert.Equal(1, Count("showLoginDialog"));
    }

    [Fact]
    public void PupilTurnsTowardTheBird()
    {
        Game.Wait(1.2f);
        for (int look = 0; look < 2; look++)
        {
            var eye = At("Eye").position;
            // The offset from the eye times 100 should equal the unit direction to the bird, which
            // puts the pupil 0.01 from the eye centre, facing the bird. The comparer allows a
            // summed error below 0.01.
            var pupil = (At("Pupil").position - eye) * 100;
            var toward = (At("Bird").position - eye).normalized;
            Assert.Equal((toward.x, toward.y), (pupil.x, pupil.y), (a, b) => Math.Abs(a.Item1 - b.Item1) + Math.Abs(a.Item2 - b.Item2) < 0.01f);
            Play(1);
            Fly(1);
            Game.Tap("PauseMenu");
            Game.Wait(0.4f);
        }
    }

    [Fact]
    public void FpsCounterShowsFrameRateOrAsksForGuiText()
    {
        Game.Wait(0.2f);
        Assert.Equal("55.00", Script<GUIText>("FPS").text);
        // A behaviour without a GUIText gets Start on the next Engine.Frame, prints the message
        // and disables itself.
        var counter = new GameObject("NoText").AddComponent<FPSSC>();
        Engine.Frame();
        Assert.Contains("FramesPerSecond needs a GUIText component!", printed.ToString());
        Assert.False(counter.enabled);
    }

    [Fact]
    public void DecorationSwingsBetweenZeroAndHalf()
    {
        // 220 frames cover a full swing, so the minimum and maximum reach both ends.
        var xs = Enumerable.Range(0, 220).Select(_ => { Engine.Frame(); return At("Decoration").position.x; }).ToArray();
        Assert.InRange(xs.Min(), 0, 0.01f);
        Assert.InRange(xs.Max(), 0.49f, 0.5f);
    }
}
