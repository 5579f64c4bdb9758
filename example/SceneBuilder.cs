/*
 * Builds in code the objects that the game's scenes hold, from the project's own components, and
 * plays the host's part (keys, swipes, frames). The example and the tests share it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class SceneBuilder
{
    public const int Level = 1;

    /// <summary>
    /// The example level: the player on platform A, B to its right and C beyond with the exit. A's
    /// arrow points right and C's left, so the pair links once A stands beside C.
    /// </summary>
    public static void RegisterDemo()
    {
        Scenes.Register(Level, "Level1", () =>
        {
            GameController();
            ShiftSystem(10);
            GameObject a = Platform("A", 0, 0);
            Platform("B", 3, 0);
            GameObject c = Platform("C", 6, 0);
            Player(0, 1);
            Arrow(a, Vector2.right);
            Arrow(c, Vector2.left);
            Exit(c, 1).gameObject.AddComponent<ArrowManager>().arrowBlocks = 1;
            Gui();
            Camera();
        });
        Scenes.Register(40, "LevelCompletedDialog", LevelCompletedDialog);
    }

    public static GameObject New(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
            go.transform.SetParent(parent.transform);
        go.transform.position = new Vector2(x, y);
        return go;
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    public static GameObject GameController()
    {
        GameObject go = New("GameController", 0, 0, null, "GameController");
        GameManager gm = go.AddComponent<GameManager>();
        gm.totalLevels = 20;
        gm.coinsFor3Stars = 30;
        gm.coinsForMedal = 50;
        gm.coinsForTimeTrial = 20;
        gm.maxStarsPossible = 60;
        gm.maxMedalsPossible = 20;
        LevelManager lm = go.AddComponent<LevelManager>();
        lm.starsToLevelUnlock = new int[25];
        lm.medalsToLevelUnlock = new int[25];
        lm.coinsToLevelUnlock = new int[25];
        go.AddComponent<HashIDs>();
        return go;
    }

    /// <summary>
    /// The level's ShiftSystem, with stars at 3, 2 and 1 shifts and the medal at 1.
    /// </summary>
    public static GameObject ShiftSystem(int shiftLimit)
    {
        GameObject go = New("ShiftSystem", 0, 0, null, "ShiftSystem");
        go.AddComponent<Shift>();
        go.AddComponent<ShiftController>();
        go.AddComponent<ShiftCounter>();
        go.AddComponent<ShiftLimit>().shiftLimit = shiftLimit;
        StarSystem stars = go.AddComponent<StarSystem>();
        stars.oneStarMaxShifts = 3;
        stars.twoStartsMaxShifts = 2;
        stars.threeStartsMaxShifts = 1;
        stars.medalMaxShifts = 1;
        stars.useMedal = true;
        go.AddComponent<DefaultShiftState>();
        go.AddComponent<CantSwipeShiftState>();
        go.AddComponent<RotationShiftState>();
        go.AddComponent<ReflectionShiftState>();
        go.AddComponent<ReflectRotateShiftState>();
        return go;
    }

    /// <summary>
    /// A 2 by 1 platform on layer 8.
    /// </summary>
    public static GameObject Platform(string name, float x, float y, Platform.ShiftState state = global::Platform.ShiftState.DEFAULT)
    {
        GameObject go = New(name, x, y, null, "Platform");
        go.layer = 8;
        Box(go, 2, 1);
        go.AddComponent<Platform>().shiftState = state;
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    /// <summary>
    /// The player, 0.5 by 1 in the world once its sprite scale is applied.
    /// </summary>
    public static GameObject Player(float x, float y)
    {
        GameObject go = New("Player", x, y, null, "Player");
        go.transform.localScale = new Vector2(0.1024689f, 0.1072459f);
        Box(go, 0.5f / 0.1024689f, 1f / 0.1072459f);
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<Animator>();
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Player>();
        return go;
    }

    public static Arrow Arrow(GameObject platform, Vector2 direction)
    {
        Arrow arrow = New("Arrow", platform.transform.position.x, platform.transform.position.y, platform).AddComponent<Arrow>();
        arrow.direction = direction;
        return arrow;
    }

    /// <summary>
    /// An exit standing on the platform, closed until its amountToOpen items are collected.
    /// </summary>
    public static ExitController Exit(GameObject platform, int amountToOpen)
    {
        GameObject go = New("Exit", platform.transform.position.x, platform.transform.position.y + 1, platform, "Exit");
        Box(go, 1, 1);
        go.AddComponent<Animator>();
        ExitController exit = go.AddComponent<ExitController>();
        exit.requireKey = true;
        exit.amountToOpen = amountToOpen;
        exit.doors = New("Doors", 0, 0, go).transform;
        exit.doors.gameObject.AddComponent<Animator>();
        return exit;
    }

    public static GameObject Gui()
    {
        GameObject gui = New("GUI", 0, 0);
        gui.AddComponent<StandaloneInput>();
        gui.AddComponent<TouchSwipeController>();
        GameObject counter = New("ShiftCounterText", 0, 0, gui);
        counter.AddComponent<Text>();
        counter.AddComponent<TextShiftCounter>();
        return gui;
    }

    public static Camera Camera()
    {
        return New("Main Camera", 0, 0, null, "MainCamera").AddComponent<Camera>();
    }

    public static GameObject Prefab(string name)
    {
        GameObject go = GameObject.Asset(name);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite();
        return go;
    }

    public static void LevelCompletedDialog()
    {
        GameObject dialog = New("LevelCompletedDialog", 0, 0);
        dialog.AddComponent<LevelCompleteManager>();
        LCStarGenerator stars = dialog.AddComponent<LCStarGenerator>();
        stars.position = New("StarsPosition", -1, 0, dialog).transform;
        stars.offset = Vector3.right;
        stars.fillStar = Prefab("fillStar");
        stars.emptyStar = Prefab("emptyStar");
        GameObject medal = New("Medal", 0, 1, dialog);
        medal.SetActive(false);
        dialog.AddComponent<LCMedalGenerator>().medalGM = medal;
        GameObject coins = New("CoinsText", 0, -1, dialog);
        coins.AddComponent<Text>();
        coins.AddComponent<LCCoinsText>();
    }

    /// <summary>
    /// An arrow key pressed and released while the player stands still.
    /// </summary>
    public static void PressKey(KeyCode key)
    {
        Input.HoldKey(key);
        Engine.Step();
        Input.ReleaseKey(key);
        Engine.Step();
    }

    /// <summary>
    /// One finger touching down at from, moving, and lifting at to, a frame each.
    /// </summary>
    public static void Swipe(Vector2 from, Vector2 to)
    {
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = from });
        Engine.Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = (from + to) / 2 });
        Engine.Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = to });
        Engine.Step();
    }

    /// <summary>
    /// Runs frames until no shift is moving.
    /// </summary>
    public static void Settle()
    {
        for (int i = 0; i < 300 && ShiftController.getInstance().IsMoving; i++)
            Engine.Step();
        Engine.Step();
    }
}
