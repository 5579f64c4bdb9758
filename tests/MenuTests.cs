/*
 * Exercises the menu layer through scripted scenes: the pause dialog with its store, resume,
 * restart and level-select exits, the level selection map with stars, medals, locks and coin
 * unlocks, the award counters, the star requirement dialog, and sound toggling with saved
 * progress. Several tests seed PlayerPrefs or the coin balance first. Each test registers or
 * builds scenes with small builder lambdas, opens one, and drives it through direct method calls
 * or EventTrigger.Send. It then advances frames with Engine.Step and asserts on named objects.
 * MapPrefabs, LevelSelectionScene and AudioScene are shared builders, and each map test calls
 * MapPrefabs before opening the map scene.
 */
using System;
using Soomla.Store;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    /// <summary>
    /// Creates a named object at the origin through SceneBuilder.New, under parent when one is
    /// given, and returns the T component newly added to it, so the builders make single-component
    /// objects in one call.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return SceneBuilder.New(name, 0, 0, parent).AddComponent<T>();
    }

    /// <summary>
    /// Returns the Text component of the named object; the award, price and star dialog asserts
    /// read their labels through it.
    /// </summary>
    static Text Label(string name)
    {
        return Find(name).GetComponent<Text>();
    }

    [Fact]
    public void Pause()
    {
        // Scenes 50, 51 and 30 are registered with builders so the loads triggered from the pause
        // dialog find a scene to build; the store builder puts BackBt under a Store root, which
        // the test later expects to be gone.
        Scenes.Register(50, "PauseDialog", () => Make<PauseDialogManager>("PauseDialog"));
        Scenes.Register(51, "StoreAdditive", () => Make<StoreBackBt>("BackBt", SceneBuilder.New("Store", 0, 0)));
        Scenes.Register(30, "LevelSelectionScene", () => { });
        Open(() => LevelBasics());
        // After the pause request the test steps 40 frames and expects time to stop, the GUI
        // object to be absent and the dialog to sit at the origin.
        GameManager.getInstance().Pause();
        Engine.Step(40);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find("GUI"));
        Near(Vector3.zero, Find("PauseDialog").transform.position);

        // Opening the store removes the dialog, and going back must restore time scale 1, bring
        // the GUI back and remove the Store root.
        Find("PauseDialog").GetComponent<PauseDialogManager>().loadStore();
        Engine.Step();
        Assert.Null(Find("PauseDialog"));
        Find("BackBt").GetComponent<StoreBackBt>().BackToLevel();
        Engine.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("GUI"));
        Assert.Null(Find("Store"));

        GameManager.getInstance().Pause();
        Engine.Step(40);
        // Resume is checked on its own pause cycle, so the state expected after it does not depend
        // on the store path above.
        Find("PauseDialog").GetComponent<PauseDialogManager>().onResume();
        Engine.Step();
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("GUI"));
        Assert.Null(Find("PauseDialog"));

        GameManager.getInstance().Pause();
        Engine.Step(40);
        // The shift count is set to 4 before restarting, so the reset to 0 shows the level was
        // restarted rather than only resumed.
        ShiftCounter.getInstance().currentShifts = 4;
        Find("PauseDialog").GetComponent<PauseDialogManager>().onRestart();
        Engine.Step();
        Assert.Equal(0, ShiftCounter.getInstance().currentShifts);
        Assert.Equal(1, Time.timeScale);

        GameManager.getInstance().Pause();
        // Here level select follows a single step after pausing, and the test expects scene 30,
        // registered above, to be loaded.
        Engine.Step();
        Find("PauseDialog").GetComponent<PauseDialogManager>().onLevelSelect();
        Engine.Step();
        Assert.Equal(30, Application.loadedLevel);
    }

    static void MapPrefabs()
    {
        // Each of the five names gets a prefab object carrying a Text component, added to
        // Resources under that name so the map can look it up by name.
        foreach (string name in new[] { "fillStar", "emptyStar", "medal", "unlockIcon", "ConditionsText" })
        {
            GameObject go = SceneBuilder.Prefab(name);
            go.AddComponent<Text>();
            Resources.Add(name, go);
        }
    }

    static void LevelSelectionScene()
    {
        // Level 3 is priced at 100 coins or 5 stars; these values come back in the tests as the
        // unlocker price "100" and the conditions text "5".
        LevelManager levels = SceneBuilder.GameController().GetComponent<LevelManager>();
        levels.coinsToLevelUnlock[3] = 100;
        levels.starsToLevelUnlock[3] = 5;
        Make<ResourcesLoader>("Resources");
        GameObject map = SceneBuilder.New("Map", 0, 0);
        LevelNavigator navigator = map.AddComponent<LevelNavigator>();
        // The navigator gets a move step of 100 and two anchor children, Level8 at x 4 and Level23
        // at x 10; LevelSelectionMap expects Move(1) to bring the map to x -6 and Move(-1) back to
        // the origin.
        navigator.moveStep = 100;
        navigator.level8 = SceneBuilder.New("Level8", 4, 0, map).transform;
        navigator.level23 = SceneBuilder.New("Level23", 10, 0, map).transform;
        // Three regular buttons, Level1 to Level3 at x 1 to 3, each with an Image and its own
        // unlocked sprite, so tests can compare the shown sprite with unlockedImage by reference.
        for (int i = 1; i <= 3; i++)
        {
            LevelButton button = SceneBuilder.New("Level" + i, i, 0, map).AddComponent<LevelButton>();
            button.gameObject.AddComponent<Image>();
            button.levelIndex = i;
            button.unlockedImage = new Sprite();
        }
        // Level22 is an extra level priced at 40 stars or 300 coins; UnlockALevelWithCoins shows
        // that unlocking it leaves UnlockedLevels unchanged.
        SceneBuilder.New("Level22", 5, 0, map).AddComponent<ExtraLevelBt>().levelIndex = 22;
        levels.starsToLevelUnlock[22] = 40;
        levels.coinsToLevelUnlock[22] = 300;
        // The unlocker needs a Price child with Text, which the tests read through Label("Price")
        // after clicking a locked level.
        LevelUnlocker unlocker = Make<LevelUnlocker>("Unlocker");
        unlocker.priceGM = SceneBuilder.New("Price", 0, 0, unlocker.gameObject);
        unlocker.priceGM.AddComponent<Text>();
    }

    static int Count(string button, string child)
    {
        int n = 0;
        // GetComponentsInChildren includes the button's own Transform as well as every descendant,
        // so the count covers the whole subtree; for example, three fillStar children on Level1
        // give 3.
        foreach (Transform t in Find(button).transform.GetComponentsInChildren<Transform>())
            n += t.name == child ? 1 : 0;
        return n;
    }

    [Fact]
    public void LevelSelectionMap()
    {
        MapPrefabs();
        // Two levels are unlocked, level 1 has a medal and 3 stars, level 2 has 1 star, and level
        // 3 stays locked; the asserts below check the matching icons on each button.
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        foreach (string key in new[] { "Level1", "Level1Medal", "Level2" })
            PlayerPrefs.SetInt(key, 1);
        PlayerPrefs.SetInt("Level1Stars", 3);
        PlayerPrefs.SetInt("Level2Stars", 1);
        Scenes.Register(1, "Level1", () => LevelBasics());
        Open(LevelSelectionScene, 30);

        Assert.Equal(3, Count("Level1", "fillStar"));
        Assert.Equal(1, Count("Level1", "medal"));
        Assert.Same(Find("Level1").GetComponent<LevelButton>().unlockedImage, Find("Level1").GetComponent<Image>().sprite);
        Assert.Equal(1, Count("Level2", "fillStar"));
        // Level2 shows one filled and two empty stars, three in all, from its single earned star.
        Assert.Equal(2, Count("Level2", "emptyStar"));
        Assert.Equal(1, Count("Level3", "unlockIcon"));
        // The locked level shows its star requirement, starsToLevelUnlock[3] = 5, as text.
        Assert.Equal("5", Find("Level3").transform.FindChild("ConditionsText").GetComponent<Text>().text);

        Find("Map").GetComponent<LevelNavigator>().Move(1);
        Engine.Step(5);
        Near(new Vector3(-6, 0, 0), Find("Map").transform.position);
        Find("Map").GetComponent<LevelNavigator>().Move(-1);
        Engine.Step(5);
        Near(Vector3.zero, Find("Map").transform.position);

        // Clicking an unlocked button loads that level's scene, index 1 as registered above.
        EventTrigger.Send(Find("Level1"), EventTriggerType.PointerClick);
        Engine.Step();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void UnlockALevelWithCoins()
    {
        // Scene 52 is registered empty, so an unlock attempt without enough coins can load the
        // store and the test can read the loaded index.
        Scenes.Register(52, "StoreScene", () => { });
        MapPrefabs();
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        Open(LevelSelectionScene, 30);
        EventTrigger.Send(Find("Level3"), EventTriggerType.PointerClick);
        // With no coins given yet, clicking locked Level3 shows its price of 100; cancelling
        // destroys the Unlocker object.
        Assert.Equal("100", Label("Price").text);
        LevelUnlocker.getInstance().CancelUnlock();
        Assert.Null(Find("Unlocker"));

        EventTrigger.Send(Find("Level3"), EventTriggerType.PointerClick);
        // Attempting the unlock with an empty balance loads scene 52 instead of unlocking.
        LevelUnlocker.getInstance().AttemptUnlock();
        Engine.Step();
        Assert.Equal(52, Application.loadedLevel);

        // The map is reopened because the failed attempt left it for the store scene.
        Engine.Open(30);
        Engine.Step();
        StoreInventory.GiveItem(StoreAssets.COIN_CURRENCY.ItemId, 150);
        EventTrigger.Send(Find("Level3"), EventTriggerType.PointerClick);
        LevelUnlocker.getInstance().AttemptUnlock();
        Engine.Step(2);
        // Paying for level 3: 150 given minus the 100 price leaves 50, and UnlockedLevels goes
        // from 2 to 3.
        Assert.Equal(50, StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY.ItemId));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.True(Find("Level3").GetComponent<LevelButton>().isUnlocked);

        Assert.Equal(1, Count("Level22", "unlockIcon"));
        StoreInventory.GiveItem(StoreAssets.COIN_CURRENCY.ItemId, 260);
        EventTrigger.Send(Find("Level22"), EventTriggerType.PointerClick);
        Assert.Equal("300", Label("Price").text);
        LevelUnlocker.getInstance().AttemptUnlock();
        Engine.Step(2);
        // The extra level costs 300: the 50 left over plus 260 given is 310, minus 300 leaves 10.
        // UnlockedLevels stays at 3, and the lock icon is removed from Level22.
        Assert.Equal(10, StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY.ItemId));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.True(Find("Level22").GetComponent<ExtraLevelBt>().isUnlocked);
        Assert.Equal(0, Count("Level22", "unlockIcon"));
    }

    [Fact]
    public void AwardCounters()
    {
        PlayerPrefs.SetInt("GameMedals", 3);
        PlayerPrefs.SetInt("GameStars", 120);
        PlayerPrefs.SetInt("PlayerTeleport", 2);
        StoreInventory.GiveItem(StoreAssets.COIN_CURRENCY.ItemId, 40);
        Open(() =>
        {
            SceneBuilder.GameController();
            // One object with a Text and an AwardView is made per AwardType value and named after
            // it, so Label can fetch each counter by names such as MEDAL or STAR.
            foreach (AwardView.AwardType type in Enum.GetValues(typeof(AwardView.AwardType)))
            {
                GameObject label = SceneBuilder.New(type.ToString(), 0, 0);
                label.AddComponent<Text>();
                label.AddComponent<AwardView>().type = type;
            }
        });
        // The expected texts show the saved medal and star counts over totals of 20 and 60, and
        // the star label is expected at font size 14.
        Assert.Equal("3 / 20", Label("MEDAL").text);
        Assert.Equal("120 / 60", Label("STAR").text);
        Assert.Equal(14, Label("STAR").fontSize);
        Assert.Equal("40", Label("COINS").text);
        Assert.Equal("2", Label("TELEPORT").text);
        // Raising the balance from 40 to 50 updates the coin label after one frame, without
        // reopening the scene.
        StoreInventory.GiveItem(StoreAssets.COIN_CURRENCY.ItemId, 10);
        Engine.Step();
        Assert.Equal("50", Label("COINS").text);
    }

    [Fact]
    public void StarRequirementViews()
    {
        // The dialog builder makes one StarsView per Star value, with a text object named after
        // the value plus "Text". It also makes a mode object whose NoMedal and WithMedal children
        // start inactive, so the asserts show which one the dialog turns on.
        Scenes.Register(53, "StarsViewDialog", () =>
        {
            foreach (StarsView.Star star in Enum.GetValues(typeof(StarsView.Star)))
            {
                StarsView view = Make<StarsView>(star.ToString());
                view.star = star;
                view.textGameObject = SceneBuilder.New(star + "Text", 0, 0);
                view.textGameObject.AddComponent<Text>();
            }
            StarsViewMode mode = Make<StarsViewMode>("Mode");
            mode.noMedal = SceneBuilder.New("NoMedal", 0, 0, mode.gameObject);
            mode.withMedal = SceneBuilder.New("WithMedal", 0, 0, mode.gameObject);
            mode.noMedal.SetActive(false);
            mode.withMedal.SetActive(false);
        });
        Open(() =>
        {
            LevelBasics();
            LevelStarsView hud = Make<LevelStarsView>("Hud", Find("GUI"));
            hud.textCounterObject = SceneBuilder.New("HudText", 0, 0);
            hud.textCounterObject.AddComponent<Text>();
            hud.star = SceneBuilder.Prefab("star");
        });
        Text[] hud = Find("GUI").transform.GetComponentsInChildren<Text>();
        // The range [^3..] keeps the last three HUD texts, which are expected to read 3, 2 and 1.
        Assert.Equal(new[] { "3", "2", "1" }, Array.ConvertAll(hud, t => t.text)[^3..]);

        // With medalMaxShifts set to 12, the dialog is expected to show 12 on the medal text and
        // to activate WithMedal.
        StarSystem.getInstance().medalMaxShifts = 12;
        GameManager.getInstance().LoadStarsViewDialog();
        Engine.Step(2);
        Assert.Equal("3", Label("FIRSTText").text);
        Assert.Equal("2", Label("SECONDText").text);
        Assert.Equal("1", Label("THIRDText").text);
        Assert.Equal("12", Label("MEDALText").text);
        Assert.True(Find("WithMedal"));
        Assert.False(Find("NoMedal"));

        // The level is reopened before useMedal is turned off, so the second dialog load runs with
        // medals disabled and must show NoMedal instead.
        Engine.Open(SceneBuilder.Level);
        StarSystem.getInstance().useMedal = false;
        GameManager.getInstance().LoadStarsViewDialog();
        Engine.Step(2);
        Assert.True(Find("NoMedal"));
        Assert.False(Find("WithMedal"));
    }

    static void AudioScene()
    {
        SceneBuilder.GameController();
        // The audio controller owns a Music source and a Click child whose AudioSource the test
        // watches; PlayBt is set to shrink to 0.5 while pressed and to ask for a click sound.
        AudioController audio = Make<AudioController>("Audio");
        Make<AudioSource>("Music", audio.gameObject);
        audio.BtClickAudio = SceneBuilder.New("Click", 0, 0, audio.gameObject);
        audio.BtClickAudio.AddComponent<AudioSource>();
        AudioButton sound = Make<AudioButton>("SoundBt");
        sound.gameObject.AddComponent<Image>();
        sound.soundOnImage = new Sprite();
        sound.soundOffImage = new Sprite();
        UIButton button = Make<UIButton>("PlayBt");
        button.pressScale = 0.5f;
        button.buttonClickSound = true;
    }

    [Fact]
    public void SoundOnOff()
    {
        Open(AudioScene);
        AudioButton sound = Find("SoundBt").GetComponent<AudioButton>();
        GameObject play = Find("PlayBt");
        AudioSource click = Find("Click").GetComponent<AudioSource>();
        Assert.Same(sound.soundOnImage, Find("SoundBt").GetComponent<Image>().sprite);

        // A pointer-up on the sound button toggles sound: it saves Sound as 0, disables the music
        // source and swaps in the off sprite.
        EventTrigger.Send(Find("SoundBt"), EventTriggerType.PointerUp);
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(Find("Music").GetComponent<AudioSource>().enabled);
        Assert.Same(sound.soundOffImage, Find("SoundBt").GetComponent<Image>().sprite);

        // The play button scales to 0.5 on pointer down and back to 1 after up and click; with
        // sound off its click must not play.
        EventTrigger.Send(play, EventTriggerType.PointerDown);
        Assert.Equal(0.5f, play.transform.localScale.x);
        EventTrigger.Send(play, EventTriggerType.PointerUp);
        EventTrigger.Send(play, EventTriggerType.PointerClick);
        Assert.Equal(1f, play.transform.localScale.x);
        Assert.False(click.isPlaying);

        // Toggling again saves Sound as 1 and re-enables music, and the next click plays the Click
        // source.
        EventTrigger.Send(Find("SoundBt"), EventTriggerType.PointerUp);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Find("Music").GetComponent<AudioSource>().enabled);
        EventTrigger.Send(play, EventTriggerType.PointerClick);
        Assert.True(click.isPlaying);
    }

    [Fact]
    public void ProgressKept()
    {
        // The saved values are expected to be loaded into GameManager and AudioController when the
        // scene opens; Sound 0 starts the game muted with music disabled.
        PlayerPrefs.SetInt("UnlockedLevels", 4);
        PlayerPrefs.SetInt("GameStars", 9);
        PlayerPrefs.SetInt("GameMedals", 2);
        PlayerPrefs.SetInt("Sound", 0);
        Open(AudioScene);
        Assert.Equal(4, GameManager.getInstance().unlockedLevels);
        Assert.Equal(9, GameManager.getInstance().starsCollected);
        Assert.Equal(2, GameManager.getInstance().medalsCollected);
        Assert.True(AudioController.getInstance().off);
        Assert.False(Find("Music").GetComponent<AudioSource>().enabled);
    }
}
