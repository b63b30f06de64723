// The host's part: builds in code the scene the scripts look up, with blank placeholder art and sounds
// named after their paths, and plays it frame by frame from taps and waits.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds, in code, the scene the game scripts expect, and drives it for a text host. Load resets
/// the engine and registers four tile packs in Resources as textures and prefabs. It then creates
/// the camera with its HUD children, the bird, the pause and game-over menus, the land and
/// background layers, the main menu and some decorations, and runs one frame. Tap turns an object's
/// world position into a screen point and runs a frame with a touch there, Wait runs frames for a
/// span of game time, and Show lists what is visible. Load must come first, because Tap needs
/// Camera.main and Show looks up "Main Camera".
/// </summary>
public static class Game
{
    // A fresh start of the game: builds the scene and runs one frame, so every Start runs.
    public static void Load()
    {
        // Reset clears the scene, Resources, coroutines and sign-ins and rereads the saved prefs,
        // so calling Load again starts over rather than adding a second scene.
        Engine.Reset();
        // The packs go into Resources before any script runs Start, so lookups by pack path such
        // as "TilePack_1/ObsticleP" find them.
        for (int n = 1; n <= 4; n++) AddTilePack("TilePack_" + n + "/");

        var camera = new GameObject("Main Camera");
        // HUD objects below are children of this transform with identity rotation, so local (0,
        // 0.75, 1) for Score lands at world (0, 1.75, -0.5).
        camera.transform.position = new Vector3(0, 1, -1.5f);
        camera.AddComponent<Camera>();
        // Show reports "music on/off" from whether this AudioSource is enabled.
        camera.AddComponent<AudioSource>().clip = new AudioClip { name = "Music" };
        var pool = camera.AddComponent<FartyPoolSc>();
        pool.Speed = 0.4f;
        pool.ObstacleSpread = 1;
        camera.AddComponent<SoundSc>();
        var hud = camera.transform;

        var score = Make("Score", hud, 0, 0.75f, 1);
        score.AddComponent<ScoreSc>();
        // Texts names the shadow "ScoreDispS", so it is renamed here; scoreDisp then holds the
        // label followed by its shadow.
        var (disp, dispShadow) = Texts(score.transform, ("ScoreDisp", 0, 0, "0"));
        dispShadow[0].gameObject.name = "ScoreDispShadow";
        var scoreDisp = disp.Concat(dispShadow).ToArray();

        var pauseMenu = Make("PauseMenu", hud, -0.45f, 0.85f, 1, "Pause", true);
        var pause = pauseMenu.AddComponent<PauseSc>();
        pause.PauseBtn = pauseMenu.GetComponent<Renderer>();
        pause.PTex = new[] { Tex("Pause"), Tex("Play") };
        pause.MenuParts = new[] { Make("PausePanel", hud, 0, 0.3f, 1.05f, "PausePanel").transform };
        (pause.Text, pause.TextS) = Texts(hud, ("PauseText", 0, 0.45f, "PAUSED"), ("PauseScore", 0, 0.3f, "0"));
        // Both score labels' renderers are shared with the game-over menu below through
        // ScoreDisplay.
        pause.ScoreDisp = scoreDisp.Select(t => t.renderer).ToArray();
        pause.MusicBtn = Make("MusicBtn", hud, 0, 0.05f, 1, "MusicOn", true);
        pause.MusicBtn.AddComponent<MusicBtn>().tex = new[] { Tex("MusicOn"), Tex("MusicOff") };

        var bird = Make("Bird", hud, 0, 0.05f, 1.5f, null, true);
        // Made as a button for its collider, which is then resized to the bird's box of 0.1 by
        // 0.08 by 0.2.
        bird.GetComponent<Collider>().size = new Vector3(0.1f, 0.08f, 0.2f);
        var wings = bird.AddComponent<FartyBirdSc>();
        wings.JumpPower = 2;
        wings.GravityPower = -0.075f;
        wings.AnimSpeed = 0.1f;
        // The stub curve is linear between the keys and flat outside them: -0.035 gives 8, 0.02
        // gives 2, and the midpoint -0.0075 gives 5.
        wings.Rotfactor = new AnimationCurve(new Keyframe(-0.035f, 8), new Keyframe(0.02f, 2));
        // An empty texture path gives the child a renderer with no texture.
        Make("Plane", bird.transform, 0, 0, 0, "");
        Make("ObsticlePlacer", hud, 1.75f, 0, 1.5f);
        Make("TapToFly", hud, 0, -0.35f, 1, "TapToFly");

        var restart = Make("Restart", hud, -0.3f, -0.2f, 1, "Restart", true);
        var gameOver = restart.AddComponent<tempRestart>();
        // The curve gives 1 at time 0, falls linearly to 0 at 0.5, and stays 0 after that.
        gameOver.WhiteSplashAnim = new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0));
        var home = Make("HomeBtn", hud, 0.3f, -0.2f, 1, "Home", true);
        var buttons = new[] { Make("ScoreBtn", hud, -0.3f, -0.45f, 1, "Leaderboard", true), Make("TweeterBtn", hud, 0, -0.45f, 1, "Twitter", true),
            Make("FaceBookBtn", hud, 0.3f, -0.45f, 1, "FaceBook", true) };
        buttons[0].AddComponent<ScoreBtn>();
        buttons[1].AddComponent<TweeterBtn>();
        buttons[2].AddComponent<FaceBookBtn>();
        // Six transforms in this order: the GameOver panel, restart, home, then the three share
        // buttons.
        gameOver.MenuParts = new[] { Make("GameOver", hud, 0, 0.35f, 1.05f, "GameOver"), restart, home }.Concat(buttons).Select(g => g.transform).ToArray();
        (gameOver.Text, gameOver.TextS) = Texts(hud, ("BestLabel", -0.2f, 0.55f, "BEST"), ("Best", 0.2f, 0.55f, "0"),
            ("ScoreLabel", -0.2f, 0.4f, "SCORE"), ("LastScore", 0.2f, 0.4f, "0"), ("Total", 0.2f, 0.25f, "0"));
        gameOver.ScoreDisplay = pause.ScoreDisp;
        gameOver.MedalTex = new[] { Tex("Bronze"), Tex("Silver"), Tex("Gold") };
        gameOver.HomeBtn = home.GetComponent<Collider>();
        var plates = new[] { Make("BlackPlate", restart.transform, 0.3f, 0.2f, 0.1f, ""), Make("Medal", restart.transform, -0.05f, 0.6f, 0, "Medal") };
        var rate = Make("Rate", restart.transform, 0.3f, 0.5f, -0.05f);
        var (rateText, rateShadow) = Texts(rate.transform, ("RateText", 0, 0.25f, ""));
        gameOver.RateText = rateText.Concat(rateShadow).ToArray();
        gameOver.RateCharacter = new[] { 2, 3, 4 }.Select(n => Make("RateChar_" + n, rate.transform, 0, 0, 0, "Char_" + n)).ToArray();
        gameOver.Btns = new[] { Make("RateLater", rate.transform, -0.3f, -0.35f, 0, "Later", true), Make("RateNow", rate.transform, 0.3f, -0.35f, 0, "RateNow", true) }
            .Select(g => g.GetComponent<Collider>()).ToArray();
        // Each of these objects was made with a texture argument, so each has a renderer to hide.
        // Concat<Component> lets transforms and TextMeshes share one sequence.
        foreach (var part in gameOver.MenuParts.Concat<Component>(gameOver.Text).Concat(gameOver.TextS).Concat(plates.Select(p => p.transform))) part.renderer.enabled = false;
        // A disabled collider is not Live, so Raycast and the overlap checks skip restart and home
        // until a script enables them.
        restart.GetComponent<Collider>().enabled = gameOver.HomeBtn.enabled = false;
        // Deactivating rate also hides its children (RateText, its shadow and the two rate
        // buttons), since activeInHierarchy checks every parent and Find and FindObjectsOfType
        // skip inactive objects.
        foreach (var g in gameOver.RateCharacter.Append(rate)) g.SetActive(false);

        new GameObject("Sound").AddComponent<AudioSource>();
        var land = Make("Land", null, 0, 0.15f, 0.1f);
        // Four land tiles at local x -1, 0, 1 and 2.
        for (int i = 0; i < 4; i++) Make("Land_" + i, land.transform, i - 1, 0, 0, "");
        // Four layers at increasing depth, from z 0.2 in front to 0.5 farthest back.
        foreach (var (layer, z) in new[] { ("BackGround_Front", 0.2f), ("BackGround_Middle", 0.3f), ("BackGround_Far", 0.4f), ("BackGround_SuperFar", 0.5f) })
        {
            var parent = Make(layer, null, 0, 1, z);
            // Three tiles per layer, at x -1.5, 0 and 1.5.
            for (int i = 0; i < 3; i++) Make(layer + "_" + i, parent.transform, i * 1.5f - 1.5f, 0, 0, "");
        }

        var menu = Make("MainMenu", hud, 0, 0, 1).AddComponent<Mainmenu>();
        menu.Screen1 = new[] { Make("Title", menu.transform, 0, 0.5f, 0, "Title"), Make("PlayBtn", menu.transform, 0, -0.2f, 0, "Play", true) };
        menu.TestCollider = menu.Screen1[1].GetComponent<Collider>();
        var characters = new[] { (-0.3f, 0.4f), (0.3f, 0.4f), (-0.3f, -0.1f), (0.3f, -0.1f) }
            .Select((p, i) => Make("Char_" + (i + 1), menu.transform, p.Item1, p.Item2, 0, "Char_" + (i + 1), true)).ToArray();
        // Starting at 1 leaves the first character without a price; the others get labels 10, 20
        // and 30.
        for (int i = 1; i < 4; i++) Texts(characters[i].transform, ("Price", 0, -0.15f, (i * 10).ToString()));
        // Screen2 has the panel first, then the four characters, and all of them start inactive.
        menu.Screen2 = characters.Prepend(Make("CharPanel", menu.transform, 0, 0.15f, 0.05f, "CharPanel")).ToArray();
        foreach (var g in menu.Screen2) g.SetActive(false);
        menu.CharacterBtns = characters.Select(g => g.GetComponent<Collider>()).ToArray();
        menu.characterTr = characters.Select(g => g.transform).ToArray();
        menu.Switchtex = new[] { Tex("Locked"), Tex("Unlocked") };
        // Score holds both score-label objects and the pause button object.
        menu.Score = scoreDisp.Select(t => t.gameObject).Append(pauseMenu).ToArray();

        var fps = new GameObject("FPS");
        fps.AddComponent<GUIText>();
        fps.AddComponent<FPSSC>();
        Make("Decoration", null, 0, 1.8f, 0.05f, "Decoration").AddComponent<NewBehaviourScript>();
        // The pupil sits at the eye's spot, 0.01 nearer the camera.
        Make("Eye", null, 1.2f, 1.5f, 0, "Eye").AddComponent<Eye>().MyEye = Make("Pupil", null, 1.2f, 1.5f, -0.01f, "Pupil").transform;
        // With no tap, every live script gets Start and then its first Update in this single
        // frame.
        Engine.Frame();
    }

    // Touches the screen where the object is, for one frame.
    public static bool Tap(string name)
    {
        // Find returns only active objects, so an inactive one counts as not on screen. Prefab
        // parts removed by Resources.Add are not found either.
        var target = GameObject.Find(name);
        if (target == null) return false;
        // Maps to pixels of the 480 by 800 stub screen: an object straight ahead of the camera
        // becomes (240, 400). Only activity is checked; hidden renderers can still be tapped.
        Engine.Frame(Camera.main.WorldToScreenPoint(target.transform.position));
        return true;
    }

    /// <summary>
    /// Engine.Run rounds to whole frames: at the default 60 per second, 0.5 gives 30 frames and
    /// 0.005 gives none.
    /// </summary>
    public static void Wait(float seconds) => Engine.Run(seconds);

    // Each shown object (an enabled renderer or GUIText on an active object), then the music.
    public static string Show()
    {
        var lines = new List<string>();
        // Only components of active objects still in the scene, in the order the objects were
        // created.
        foreach (Component c in Object.FindObjectsOfType(typeof(Component)))
        {
            if (!(c is Renderer { enabled: true } || c is GUIText { enabled: true })) continue;
            // A renderer made with an empty path has no _MainTex, so no texture name is printed
            // for it.
            var texture = (c as Renderer)?.material.GetTexture("_MainTex");
            // Text labels keep their text in a TextMesh beside the renderer, so it is read from
            // the same object.
            var text = (c as GUIText)?.text ?? c.GetComponent<TextMesh>()?.text;
            // World positions with two decimals in the current culture, which Program sets to
            // invariant.
            lines.Add($"{c.gameObject.name} {c.transform.position.x:0.00} {c.transform.position.y:0.00}"
                + (texture ? " " + texture.name : "") + (text == null ? "" : " \"" + text.Replace("\n", " ") + "\""));
        }
        // Needs Load first; without "Main Camera" this throws.
        lines.Add("music " + (GameObject.Find("Main Camera").GetComponent<AudioSource>().enabled ? "on" : "off"));
        return string.Join("\n", lines);
    }

    static void AddTilePack(string pack)
    {
        // Five background and land textures per pack, registered by full path, e.g.
        // "TilePack_2/Land".
        foreach (var name in new[] { "Land", "BackGround_Middle", "BackGround_Front", "BackGround", "BackGround_SuperFar" })
            Resources.Add(pack + name, Tex(pack + name));
        var obstacle = new GameObject("ObsticleP");
        // With 2-tall colliders centred at 1.3 and -1.3, the pipes cover 0.3 to 2.3 and -2.3 to
        // -0.3, leaving a gap from -0.3 to 0.3.
        Make("PipeUp", obstacle.transform, 0, 1.3f, 0, pack + "Pipe", true).GetComponent<Collider>().size = new Vector3(0.25f, 2, 0.2f);
        Make("PipeDown", obstacle.transform, 0, -1.3f, 0, pack + "Pipe", true).GetComponent<Collider>().size = new Vector3(0.25f, 2, 0.2f);
        var coin = Make("Coin", obstacle.transform, 0, 0, 0, "", true);
        coin.GetComponent<Collider>().size = new Vector3(0.05f, 0.5f, 0.2f);
        // As a trigger, an overlap with it sends OnTriggerEnter instead of OnCollisionEnter.
        coin.GetComponent<Collider>().isTrigger = true;
        var coinSc = coin.AddComponent<CoinSc>();
        coinSc.AnimSpeed = 0.1f;
        coinSc.Textures = Enumerable.Range(1, 4).Select(i => Tex(pack + "Coin_" + i)).ToArray();
        // Adding it to Resources takes the obstacle and its children out of the scene, so only its
        // Instantiate copies take part in play.
        Resources.Add(pack + "ObsticleP", obstacle);

        var data = new GameObject("BirdData");
        var bird = data.AddComponent<BirdData>();
        bird.BistT = Enumerable.Range(1, 6).Select(i => Tex(pack + "Bird_" + i)).ToArray();
        bird.SubT = new[] { Tex(pack + "Bird_Squeak"), Tex(pack + "Bird_Dead") };
        bird.AnimSequense = new[] { 3, 4, 5, 4 };
        // Sounds are empty clips named by pack path; PlayOneShot prints that name.
        bird.Sounds = new[] { "Coin", "Death", "Wing", "Squeak" }.Select(s => new AudioClip { name = pack + s }).ToArray();
        bird.FartSounds = Enumerable.Range(1, 3).Select(i => new AudioClip { name = pack + "Fart_" + i }).ToArray();
        // Kept out of the scene as a prefab, like the obstacle.
        Resources.Add(pack + "BirdData", data);
    }

    // An object at a local position; a texture path ("" for none) gives it a renderer, and button a box collider.
    static GameObject Make(string name, Transform parent, float x, float y, float z, string texture = null, bool button = false)
    {
        var go = new GameObject(name);
        // The parent is set before localPosition, so x, y and z are relative to the parent; null
        // leaves them as world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        // A null path gives no renderer, and "" gives a renderer without a texture.
        if (texture != null) go.AddComponent<Renderer>();
        if (texture?.Length > 0) go.GetComponent<Renderer>().material.SetTexture("_MainTex", Tex(texture));
        // Default button box of 0.2 by 0.1 by 0.1; some callers resize it afterwards.
        if (button) go.AddComponent<Collider>().size = new Vector3(0.2f, 0.1f, 0.1f);
        return go;
    }

    // Text labels, each with its shadow (the label's name and "S") just behind it.
    static (TextMesh[], TextMesh[]) Texts(Transform parent, params (string name, float x, float y, string text)[] labels)
    {
        TextMesh Label(string name, float x, float y, float z, string text)
        {
            // The empty path gives each label a renderer, so Show lists it along with its TextMesh
            // text.
            var mesh = Make(name, parent, x, y, z, "").AddComponent<TextMesh>();
            mesh.text = text;
            return mesh;
        }
        return (labels.Select(l => Label(l.name, l.x, l.y, 0, l.text)).ToArray(),
            labels.Select(l => Label(l.name + "S", l.x + 0.01f, l.y - 0.01f, 0.01f, l.text)).ToArray());
    }

    /// <summary>
    /// Each call makes a new texture, so two calls with one path give distinct objects that share
    /// only the name.
    /// </summary>
    static Texture Tex(string path) => new Texture { name = path };
}
