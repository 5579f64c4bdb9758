/*
 * Checks how a level's exit opens and closes, what finishing a level pays and saves, and how the
 * collected-items counter hands out slots. Levels are built in code or taken from SceneBuilder's
 * demo and driven by shifts, drags and the horizontal axis. Results are read from the exit's
 * collider and animators, LevelCompleteManager's static fields, PlayerPrefs and the coin balance
 * in the Soomla StoreInventory.
 */
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : EngineTest
{
    static int Coins()
    {
        return StoreInventory.GetItemBalance(StoreAssets.COIN_CURRENCY.ItemId);
    }

    [Fact]
    public void OpenTheExit()
    {
        Open(() =>
        {
            LevelBasics();
            GameObject a = SceneBuilder.Platform("A", 0, 0);
            GameObject b = SceneBuilder.Platform("B", 3, 0);
            GameObject c = SceneBuilder.Platform("C", 6, 0);
            SceneBuilder.Arrow(a, Vector2.right);
            SceneBuilder.Arrow(c, Vector2.left);
            // The exit sits on C with one arrow block, and the arrows on A and C point at each
            // other.
            SceneBuilder.Exit(c, 2).gameObject.AddComponent<ArrowManager>().arrowBlocks = 1;
            GameObject button = SceneBuilder.New("Button", 3, 0.6f, b);
            SceneBuilder.Box(button, 0.5f, 0.2f, true);
            button.AddComponent<Animator>();
            button.AddComponent<Button>();
            GameObject box = SceneBuilder.New("Box", -3, 1);
            SceneBuilder.Box(box, 0.5f, 0.5f);
            box.AddComponent<Rigidbody2D>();
            box.AddComponent<Draggable>();
        });
        GameObject exit = GameObject.FindWithTag("Exit");
        Animator lights = exit.GetComponent<Animator>();
        Animator doors = exit.transform.FindChild("Doors").GetComponent<Animator>();
        int lightsAnimate = Animator.StringToHash("lightsAnimate");
        // A solid, non-trigger collider is a closed exit; the shift alone leaves it closed while
        // the button is up.
        Assert.False(exit.GetComponent<Collider2D>().isTrigger);

        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Assert.False(exit.GetComponent<Collider2D>().isTrigger);

        // The box dropped at (0, 0.85) presses the button, which opens the exit and starts the
        // lights and door animations.
        Drag("Box", 0, 0.85f);
        Assert.True(Find("Button").GetComponent<Animator>().GetBool(Animator.StringToHash("buttonPressed")));
        Assert.True(exit.GetComponent<Collider2D>().isTrigger);
        Assert.True(lights.GetBool(lightsAnimate));
        Assert.True(doors.GetBool(Animator.StringToHash("doorsAnimate")));

        // Taking the box away closes the exit again and stops the lights.
        Drag("Box", -3, 1);
        Assert.False(exit.GetComponent<Collider2D>().isTrigger);
        Assert.False(lights.GetBool(lightsAnimate));
    }

    [Fact]
    public void ArrowPairLostAfterAShiftClosesTheExit()
    {
        SceneBuilder.RegisterDemo();
        // The demo level is loaded with no frame run before the first shift.
        Engine.Open(SceneBuilder.Level);
        Collider2D exit = GameObject.FindWithTag("Exit").GetComponent<Collider2D>();
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Assert.True(exit.isTrigger);
        SceneBuilder.PressKey(KeyCode.LeftArrow);
        SceneBuilder.Settle();
        Assert.False(exit.isTrigger);
    }

    [Fact]
    public void CompleteALevel()
    {
        SceneBuilder.RegisterDemo();
        Scenes.Register(2, "Level2", () => LevelBasics());
        Scenes.Register(30, "LevelSelectionScene", () => { });
        Engine.Open(SceneBuilder.Level);
        Engine.Step();
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        // Holding right walks the player out: after 100 frames the GUI is gone, but the completed
        // dialog appears only within the next 100.
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Step(100);
        Assert.False(Find("GUI"));
        Assert.Null(Find("LevelCompletedDialog"));
        Engine.Step(100);

        Assert.NotNull(Find("LevelCompletedDialog"));
        // The dialog is added on top of level 1, whose index stays; this three-star clear with the
        // medal pays 50 coins and unlocks level 2.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(3, LevelCompleteManager.newResult);
        Assert.True(LevelCompleteManager.hasMedal);
        Assert.Equal(50, LevelCompleteManager.coins);
        Assert.Equal(50, Coins());
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Assert.True(PlayerPrefs.HasKey("Level1Medal"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.Equal("+50", Find("CoinsText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(3, Find("LevelCompletedDialog").transform.GetComponentsInChildren<SpriteRenderer>().Length);
        Assert.True(Find("Medal"));

        // Next level goes to index 2; after level 2 is completed too, the level-selection button
        // goes to index 30.
        Find("LevelCompletedDialog").GetComponent<LevelCompleteManager>().LoadNextLevel();
        Engine.Step();
        Assert.Equal(2, Application.loadedLevel);
        GameManager.getInstance().LevelCompleted();
        Engine.Step();
        Find("LevelCompletedDialog").GetComponent<LevelCompleteManager>().LoadLevelSelectionScene();
        Engine.Step();
        Assert.Equal(30, Application.loadedLevel);
    }

    /// <summary>
    /// Stars 3 / 2 / 1 shifts and the medal at 1 (or none): finishes the level after that many
    /// shifts, and returns the coins it paid.
    /// </summary>
    static int Finish(int shifts, bool useMedal = true)
    {
        // Each call reloads level 1 so the values set below are the ones LevelCompleted reads; two
        // frames run before the paid coins are read.
        Engine.Open(SceneBuilder.Level);
        StarSystem.getInstance().useMedal = useMedal;
        ShiftCounter.getInstance().currentShifts = shifts;
        GameManager.getInstance().LevelCompleted();
        Engine.Step(2);
        return LevelCompleteManager.coins;
    }

    [Fact]
    public void RepeatedClearsPayOnlyForWhatIsNew()
    {
        Scenes.Register(SceneBuilder.Level, "Level1", () => LevelBasics());
        Scenes.Register(40, "LevelCompletedDialog", SceneBuilder.LevelCompletedDialog);

        // Only what is new pays: 1 star pays 0, then 3 stars without the medal pay 30, a worse
        // 2-star run pays 0 and keeps 3 saved stars, the medal pays 20 and a repeat pays 0, 50
        // coins in all.
        Assert.Equal(0, Finish(3));
        Assert.Equal(1, GameManager.getInstance().starsCollected);
        Assert.Equal(2, GameManager.getInstance().unlockedLevels);
        Assert.Equal(30, Finish(1, false));
        Assert.Equal(3, GameManager.getInstance().starsCollected);
        Assert.Equal(0, Finish(2));
        Assert.Equal(3, PlayerPrefs.GetInt("Level1Stars"));
        Assert.Equal(20, Finish(1));
        Assert.Equal(1, GameManager.getInstance().medalsCollected);
        Assert.Equal(0, Finish(1));
        Assert.Equal(1, GameManager.getInstance().medalsCollected);
        Assert.Equal(3, GameManager.getInstance().starsCollected);
        Assert.Equal(50, Coins());
    }

    [Theory]
    [InlineData(true, 50)]
    [InlineData(false, 30)]
    public void FirstThreeStarClearPaysForTheMedalOrTheStarsAndNextLevelWaitsForItsStars(bool useMedal, int coins)
    {
        Scenes.Register(SceneBuilder.Level, "Level1", () =>
        {
            LevelBasics();
            // Level 2 now needs 4 stars, more than the 3 one level can give, so unlockedLevels
            // stays at 1.
            GameObject.FindWithTag("GameController").GetComponent<LevelManager>().starsToLevelUnlock[2] = 4;
        });
        Scenes.Register(40, "LevelCompletedDialog", SceneBuilder.LevelCompletedDialog);
        // With the medal this first three-star clear pays 50, without it 30.
        Assert.Equal(coins, Finish(1, useMedal));
        Assert.Equal(coins, Coins());
        Assert.Equal(1, GameManager.getInstance().unlockedLevels);
    }

    [Fact]
    public void ExitItemsAreHandedOutUpToTheAmountAndAllMustBeCollected()
    {
        // Room for two items: slots 0 and 1 are handed out, a third request gets -1, and the set
        // is collected only once both are, in any order; with room for none it counts as collected
        // from the start.
        CollectToOpenObjects items = new CollectToOpenObjects(2);
        Assert.Equal(0, items.RegisterObject());
        Assert.Equal(1, items.RegisterObject());
        Assert.Equal(-1, items.RegisterObject());
        items.Collected(1, true);
        Assert.False(items.allItemsCollected());
        items.Collected(0, true);
        Assert.True(items.allItemsCollected());
        Assert.True(new CollectToOpenObjects(0).allItemsCollected());
    }
}
