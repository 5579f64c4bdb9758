/*
 * Runs the menu, tutorial, credits and intro scripts inside scenes built in code and checks what
 * they leave behind. They are driven by engine frames, key presses, touches and direct calls. The
 * checks read the scene, PlayerPrefs, the URLs Application records and the Android call log.
 * Scenes are registered under build indices, so Application.loadedLevel tells whether a load
 * replaced the scene or was added on top of it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ExtrasTests : EngineTest
{
    [Fact]
    public void Tutorials()
    {
        // The level is kept as a delegate so the same scene can be opened twice, and the second
        // run shows what the first one stored.
        Action level = () =>
        {
            LevelBasics();
            SceneBuilder.Platform("A", 0, 0);
            SceneBuilder.Platform("B", 3, 0);
            GameObject tutorial = SceneBuilder.New("Tutorial", 0, 0);
            tutorial.AddComponent<SwipeTutorialController>().STC = SceneBuilder.New("STC", 0, 0, tutorial).transform;
            tutorial.AddComponent<ShiftCounterTutorialController>().SCTC = SceneBuilder.New("SCTC", 0, 0, tutorial).transform;
            // A 1 by 1 trigger at (0, 4): the player built at (0, 1) starts outside it and is
            // inside after the drag to (0, 4).
            GameObject area = SceneBuilder.New("SwitchArea", 0, 4);
            SceneBuilder.Box(area, 1, 1, true);
            SwitchTutorial hint = area.AddComponent<SwitchTutorial>();
            hint.teacherSprite = new Sprite();
            hint.teacherPosition = new Vector2(1, 1);
        };
        Open(level);
        // Forty frames bring the swipe hint to the origin, while the shift counter hint does not
        // exist before the first swipe.
        Engine.Step(40);
        Near(Vector3.zero, Find("STC").transform.position);
        Assert.Null(Find("SCTC"));

        // A completed shift ends the swipe tutorial and stores TutoShowed1, which keeps STC away
        // on the later load; forty more frames bring the counter hint to the origin.
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Assert.Null(Find("STC"));
        Assert.True(PlayerPrefs.HasKey("TutoShowed1"));
        Engine.Step(40);
        Assert.True(Find("SCTC").transform.position.sqrMagnitude <= 0.0005f);
        // A touch held at x 300 alone keeps the counter hint; moving it to x 100, 200 pixels left,
        // closes it within two frames.
        Input.SetTouches(new Touch { position = new Vector2(300, 450) });
        Engine.Step();
        Assert.NotNull(Find("SCTC"));
        Input.SetTouches(new Touch { position = new Vector2(100, 450) });
        Engine.Step(2);
        Assert.Null(Find("SCTC"));

        Open(level);
        Assert.Null(Find("STC"));
        Assert.Null(Find("SwitchTeacher"));
        // Entering the SwitchArea trigger shows SwitchTeacher, and leaving it removes it again.
        Drag("Player", 0, 4);
        Assert.NotNull(Find("SwitchTeacher"));
        Drag("Player", 0, 1);
        Assert.Null(Find("SwitchTeacher"));
    }

    [Fact]
    public void SceneNavigation()
    {
        string[] names = { "LevelSelectionScene", "TTLevelSelectionScene", "ModeSelectionScene", "StoreScene", "HomeScene", "CreditsScene", "StoreAdditive", "StarsViewDialog", "PauseDialog" };
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            // Each scene gets index 30 plus its place in names, so HomeScene is 34, and holds one
            // object with its name that the back-button check later also finds by tag.
            Scenes.Register(30 + i, name, () => SceneBuilder.New(name, 0, 0, null, name));
        }
        Scenes.Register(2, "Level2", () => LevelBasics());
        Open(() => LevelBasics());
        GameManager game = GameManager.getInstance();
        Action[] loads = { game.LoadLevelSelectionScene, game.LoadTimeTrialLevelSelectionScene, game.LoadModeSelectionScene, game.LoadStoreScene,
            game.LoadHomeScene, game.LoadCreditsScene, game.LoadStoreAdditive, game.LoadStarsViewDialog, game.Pause };
        // Each round reopens the level first, so every load starts from the same scene; the first
        // six replace it (loadedLevel becomes 30 + i, the GUI is gone), while the last three are
        // added on top and the level keeps its index and GUI.
        for (int i = 0; i < loads.Length; i++)
        {
            Engine.Open(SceneBuilder.Level);
            loads[i]();
            Engine.Step();
            Assert.NotNull(Find(names[i]));
            Assert.Equal(i < 6 ? 30 + i : SceneBuilder.Level, Application.loadedLevel);
            Assert.Equal(i >= 6, Find("GUI") != null);
        }
        Engine.Open(SceneBuilder.Level);
        // From the level the next one is index 2, and Restart reloads it with the shift counter
        // back at 0.
        game.LoadNextLevel();
        Engine.Step();
        Assert.Equal(2, Application.loadedLevel);
        ShiftCounter.getInstance().currentShifts = 3;
        game.Restart();
        Engine.Step();
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(0, ShiftCounter.getInstance().currentShifts);

        AndroidBackButton back = SceneBuilder.New("Back", 0, 0).AddComponent<AndroidBackButton>();
        back.sceneToLoad = "HomeScene";
        // Off Android the back key does nothing, so index 2 stays loaded.
        SceneBuilder.PressKey(KeyCode.Escape);
        Assert.Equal(2, Application.loadedLevel);
        Application.platform = RuntimePlatform.Android;
        back.loadAdditive = true;
        // Escape held over three frames loads nothing, while the press that follows adds HomeScene
        // exactly once.
        Input.HoldKey(KeyCode.Escape);
        Engine.Step(3);
        Assert.Null(Find("HomeScene"));
        SceneBuilder.PressKey(KeyCode.Escape);
        Assert.Single(GameObject.FindGameObjectsWithTag("HomeScene"));
        back.loadAdditive = false;
        // Without loadAdditive the press replaces the scene, leaving HomeScene's index 34 loaded.
        SceneBuilder.PressKey(KeyCode.Escape);
        Assert.Equal(34, Application.loadedLevel);

        GameObject button = SceneBuilder.New("Loading", 0, 0);
        button.AddComponent<Image>();
        LoadingBt loading = button.AddComponent<LoadingBt>();
        loading.loadingImage = new Sprite();
        loading.SetLoadingImage();
        Assert.Same(loading.loadingImage, loading.GetComponent<Image>().sprite);
    }

    [Fact]
    public void CreditsContactAndShare()
    {
        Application.productName = "Shifter";
        Application.companyName = "Studio";
        Application.systemLanguage = SystemLanguage.Russian;
        GameObject credits = new GameObject("Credits");
        credits.AddComponent<Text>();
        // Adding CreditsText fills the Text at once, with no frame run, from the upper-cased
        // productName, companyName and a line in the language set above.
        CreditsText text = credits.AddComponent<CreditsText>();
        Assert.Equal("SHIFTER VER. \n © Studio 2015. ВСЕ ПРАВА ЗАЩИЩЕНЫ.", credits.GetComponent<Text>().text);
        text.OpenUrl("http://developer.example");
        credits.AddComponent<EmailButton>().SendEmail();
        Assert.Equal(new[] { "http://developer.example", "mailto:contact@studio.example" }, Application.openedURLs);

        Application.systemLanguage = SystemLanguage.German;
        // With German set, the share subject and text come out in German; they are read from the
        // intent calls AndroidJavaObject logs, whose last entry starts the activity.
        credits.AddComponent<ShareButton>().shareText();
        Assert.Contains("android.content.Intent.putExtra(android.content.Intent.EXTRA_SUBJECT, Momentan spiele ich", string.Join("\n", AndroidJavaObject.calls));
        Assert.Contains("android.content.Intent.putExtra(android.content.Intent.EXTRA_TEXT, Da ist ein sehr cooles Spiel", string.Join("\n", AndroidJavaObject.calls));
        Assert.StartsWith("com.unity3d.player.UnityPlayer.currentActivity.startActivity(", AndroidJavaObject.calls[^1]);
    }

    [Theory]
    [InlineData(SystemLanguage.Russian, "Нажми", "Телепорт")]
    [InlineData(SystemLanguage.Unknown, "touch", "Teleport")]
    public void LocalizedLabels(SystemLanguage language, string touch, string teleport)
    {
        // The labels are read right after Open's one frame, so TextTouch and TextTeleport have set
        // them by then; Unknown gets the English ones.
        Application.systemLanguage = language;
        Open(() =>
        {
            SceneBuilder.New("Touch", 0, 0).AddComponent<Text>().gameObject.AddComponent<TextTouch>();
            SceneBuilder.New("Teleport", 0, 0).AddComponent<Text>().gameObject.AddComponent<TextTeleport>();
        });
        Assert.Equal(touch, Find("Touch").GetComponent<Text>().text);
        Assert.Equal(teleport, Find("Teleport").GetComponent<Text>().text);
    }

    [Fact]
    public void IntroAnimations()
    {
        Open(() =>
        {
            LogoShift logo = SceneBuilder.New("Logo", 0, 0).AddComponent<LogoShift>();
            logo.brainPart = SceneBuilder.New("Brain", -2, 1).transform;
            logo.shiftPart = SceneBuilder.New("Shift", 2, 1).transform;
            logo.downFromY = -3;
            logo.speed = 5;
            StartSceneAnim menu = SceneBuilder.New("Menu", 0, 2).AddComponent<StartSceneAnim>();
            menu.from = new Vector3(0, -5, 0);
            menu.speed = 5;
        });
        // After Open's single frame the menu is still near its from point at y -5, and the brain
        // part, built at x -2, is right of x 1.
        Assert.True(Find("Menu").transform.position.y < -4);
        Assert.True(Find("Brain").transform.position.x > 1);
        // Two hundred frames at speed 5 bring every part back to where it was built.
        Engine.Step(200);
        Near(new Vector3(-2, 1, 0), Find("Brain").transform.position);
        Near(new Vector3(2, 1, 0), Find("Shift").transform.position);
        Near(new Vector3(0, 2, 0), Find("Menu").transform.position);
    }

    [Fact]
    public void Spikes()
    {
        Open(() =>
        {
            SceneBuilder.GameController();
            SceneBuilder.New("Spike", 0, 0).AddComponent<Animator>().gameObject.AddComponent<Spike>();
        });
        Spike spike = Find("Spike").GetComponent<Spike>();
        int lava = Animator.StringToHash("lavaActivated");
        // Each Animate call flips lavaActivated: on after the first call, off after the second.
        spike.Animate();
        Assert.True(spike.GetComponent<Animator>().GetBool(lava));
        spike.Animate();
        Assert.False(spike.GetComponent<Animator>().GetBool(lava));
    }
}
