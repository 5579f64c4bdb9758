/*
 * Drives platform shifting in small built levels: player walking, shifts started by arrow keys,
 * swipes and InputPlayer, the rotate and reflect shift states, level and per-platform shift
 * limits, and keeping objects on moving platforms. Each test opens a level through Demo or Open
 * with a builder and sends input through SceneBuilder helpers or the Input stubs. It then calls
 * SceneBuilder.Settle to let a shift finish before asserting positions and the ShiftController and
 * ShiftCounter singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShiftTests : EngineTest
{
    /// <summary>
    /// Registers the demo scene, opens the level and steps one frame so the player and platforms
    /// exist before input is sent.
    /// </summary>
    static void Demo()
    {
        SceneBuilder.RegisterDemo();
        Engine.Open(SceneBuilder.Level);
        Engine.Step();
    }

    [Fact]
    public void WalkThePlayer()
    {
        Demo();
        GameObject player = GameObject.FindWithTag("Player");
        Animator animator = player.GetComponent<Animator>();
        // Holding the horizontal axis at 1 for 11 frames should move the player to x 0.5 and set
        // playerRun. Reversing the axis flips localScale.x negative, and releasing it clears the
        // flag.
        Input.SetAxisRaw("Horizontal", 1);
        Engine.Step(11);
        Near(new Vector3(0.5f, 1, 0), player.transform.position);
        Assert.True(animator.GetBool(Animator.StringToHash("playerRun")));
        Input.SetAxisRaw("Horizontal", -1);
        Engine.Step(2);
        Assert.True(player.transform.localScale.x < 0);
        Input.SetAxisRaw("Horizontal", 0);
        Engine.Step(2);
        Assert.False(animator.GetBool(Animator.StringToHash("playerRun")));

        // A right-arrow press followed by InputPlayer.HandleInput(1) starts a shift, and the
        // player is expected to travel with platform A at a fixed offset.
        SceneBuilder.PressKey(KeyCode.RightArrow);
        Find("GUI").AddComponent<InputPlayer>().HandleInput(1);
        Engine.Step(5);
        Assert.True(ShiftController.getInstance().IsMoving);
        Near(Find("A").transform.position + new Vector3(0.45f, 1, 0), player.transform.position);
    }

    [Fact]
    public void ShiftByArrowKey()
    {
        Demo();
        SceneBuilder.PressKey(KeyCode.RightArrow);
        // The counter stays at 0 while the shift is in progress and reaches 1 only after it
        // settles; A and B swap places and the player rides on A to (3, 1).
        Assert.True(ShiftController.getInstance().IsMoving);
        Assert.Equal(0, ShiftCounter.getInstance().currentShifts);
        SceneBuilder.Settle();
        Near(new Vector3(3, 0, 0), Find("A").transform.position);
        Near(new Vector3(0, 0, 0), Find("B").transform.position);
        Near(new Vector3(3, 1, 0), GameObject.FindWithTag("Player").transform.position);
        Assert.Equal(1, ShiftCounter.getInstance().currentShifts);
    }

    [Fact]
    public void ShiftBySwipe()
    {
        Demo();
        // A 90-pixel horizontal swipe and a raw began/ended touch pair are sent first, and no
        // shift is expected to be in progress after them. The later swipe, 300 across and 100 up,
        // shifts A horizontally to x 3.
        SceneBuilder.Swipe(new Vector2(100, 240), new Vector2(190, 240));
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(100, 240) });
        Engine.Step();
        Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = new Vector2(400, 240) });
        Engine.Step();
        Assert.False(ShiftController.getInstance().IsMoving);

        SceneBuilder.Swipe(new Vector2(100, 240), new Vector2(400, 340));
        SceneBuilder.Settle();
        Near(new Vector3(3, 0, 0), Find("A").transform.position);
        Assert.Equal(1, ShiftCounter.getInstance().currentShifts);
    }

    [Fact]
    public void SwipesSteeperThanAQuarterTurnShiftVertically()
    {
        Open(() =>
        {
            LevelBasics();
            SceneBuilder.Platform("A", 0, 0);
            SceneBuilder.Platform("Up", 0, 3);
            SceneBuilder.Platform("Down", 0, -3);
        });
        // A swipe of 100 across and 300 up shifts vertically, carrying A to y 3; the swipe back,
        // 100 left and 300 down, returns A to the origin and puts Up at y 3.
        SceneBuilder.Swipe(new Vector2(100, 100), new Vector2(200, 400));
        SceneBuilder.Settle();
        Near(new Vector3(0, 3, 0), Find("A").transform.position);
        SceneBuilder.Swipe(new Vector2(300, 400), new Vector2(200, 100));
        SceneBuilder.Settle();
        Near(new Vector3(0, 0, 0), Find("A").transform.position);
        Near(new Vector3(0, 3, 0), Find("Up").transform.position);
    }

    /// <summary>
    /// Each row pairs a shift state of A with its expected effect on B once B moves onto A's spot:
    /// whether B is rotated by 180, its x scale, and the directions of an up arrow and a right
    /// arrow on B. Rotation alone flips only the up arrow, reflection flips only the right arrow
    /// and the x scale, and the combined state flips both.
    /// </summary>
    [Theory]
    [InlineData(Platform.ShiftState.ROTATESIDE, true, 1, -1, 1)]
    [InlineData(Platform.ShiftState.REFLECTSIDE, false, -1, 1, -1)]
    [InlineData(Platform.ShiftState.REFLECTROTATESIDE, true, -1, -1, -1)]
    public void RotateReflectAndReflectRotateShifts(Platform.ShiftState state, bool rotated, float scaleX, float upArrowY, float rightArrowX)
    {
        Arrow up = null, right = null;
        Open(() =>
        {
            LevelBasics();
            SceneBuilder.Platform("A", 0, 0, state);
            GameObject b = SceneBuilder.Platform("B", 3, 0);
            up = SceneBuilder.Arrow(b, Vector2.up);
            right = SceneBuilder.Arrow(b, Vector2.right);
        });
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Transform b = Find("B").transform;
        Near(Vector3.zero, b.position);
        Assert.Equal(rotated, b.GetComponent<Platform>().rotatedBy180);
        Assert.Equal(scaleX, b.localScale.x);
        Assert.Equal(new Vector2(0, upArrowY), up.direction);
        Assert.Equal(new Vector2(rightArrowX, 0), right.direction);
    }

    [Fact]
    public void ShiftCountingAndLimits()
    {
        // A has its own limit of 3, with one number sprite per remaining shift; the level opened
        // with LevelBasics(2) starts its counter text at "0 / 2".
        Sprite[] numbers = { new Sprite(), new Sprite(), new Sprite() };
        Open(() =>
        {
            LevelBasics(2);
            PlatformShiftLimit own = SceneBuilder.Platform("A", 0, 0).AddComponent<PlatformShiftLimit>();
            own.limit = 3;
            own.numbers = numbers;
            SceneBuilder.Platform("B", 3, 0);
        });
        Text text = Find("ShiftCounterText").GetComponent<Text>();
        SpriteRenderer number = Find("A").transform.FindChild("New Game Object").GetComponent<SpriteRenderer>();
        Assert.Equal("0 / 2", text.text);
        // The number sprite follows A's remaining shifts as numbers[remaining - 1]: 3 left shows
        // numbers[2], 2 left numbers[1], 1 left numbers[0].
        Assert.Same(numbers[2], number.sprite);

        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Assert.Equal("1 / 2", text.text);
        Assert.Same(numbers[1], number.sprite);
        Assert.NotEqual(Color.red, text.color);

        SceneBuilder.PressKey(KeyCode.LeftArrow);
        SceneBuilder.Settle();
        Assert.Equal("2 / 2", text.text);
        Assert.Same(numbers[0], number.sprite);
        // Reaching the level limit turns the counter red and sets every platform to CANTSWIPE.
        Assert.Equal(Color.red, text.color);
        foreach (GameObject platform in GameObject.FindGameObjectsWithTag("Platform"))
            Assert.Equal(Platform.ShiftState.CANTSWIPE, platform.GetComponent<Platform>().shiftState);
        bool blinked = false;
        // The step sits in the loop's increment, so the first check runs before any frame; over 60
        // frames the counter text must be disabled at least once, showing it blinks.
        for (int i = 0; i < 60; i++, Engine.Step())
            blinked |= !text.enabled;
        Assert.True(blinked);

        // A further press is ignored: A stays at the origin and the count stays at 2.
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Near(Vector3.zero, Find("A").transform.position);
        Assert.Equal(2, ShiftCounter.getInstance().currentShifts);
    }

    [Fact]
    public void PlatformAtItsOwnLimitLocks()
    {
        Sprite locked = new Sprite();
        Open(() =>
        {
            LevelBasics();
            PlatformShiftLimit own = SceneBuilder.Platform("A", 0, 0).AddComponent<PlatformShiftLimit>();
            own.limit = 1;
            own.numbers = new[] { new Sprite() };
            own.cantSwipeSprite = locked;
            SceneBuilder.Platform("B", 3, 0);
        });
        // With a limit of 1, one shift swaps A's sprite for cantSwipeSprite and removes its number
        // child, and the next press leaves A at x 3.
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Transform a = Find("A").transform;
        Assert.Same(locked, a.GetComponent<SpriteRenderer>().sprite);
        Assert.Null(a.FindChild("New Game Object"));
        SceneBuilder.PressKey(KeyCode.LeftArrow);
        SceneBuilder.Settle();
        Near(new Vector3(3, 0, 0), a.position);
    }

    static void KeepObjectsScene()
    {
        LevelBasics();
        GameObject a = SceneBuilder.Platform("A", 0, 0);
        SceneBuilder.Platform("B", 3, 0);
        // AtRisk is a child of A near its right edge, and Loose sits free above B's position. Both
        // get a box, a Rigidbody2D and Draggable so they can be moved with Drag.
        GameObject atRisk = SceneBuilder.New("AtRisk", 1.2f, 0.75f, a);
        GameObject loose = SceneBuilder.New("Loose", 3, 0.75f);
        foreach (GameObject box in new[] { atRisk, loose })
        {
            SceneBuilder.Box(box, 0.5f, 0.5f);
            box.AddComponent<Rigidbody2D>();
            box.AddComponent<Draggable>();
        }
    }

    [Fact]
    public void KeepObjectsOnPlatforms()
    {
        Open(KeepObjectsScene);
        // AtRisk starts listed in objectsAtRisk; after the shift it is expected at x 3.8, and
        // Loose is reparented to B and carried with it to x 0.
        Assert.Contains(Find("AtRisk").transform, ShiftController.getInstance().objectsAtRisk);
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Near(new Vector3(3.8f, 0.75f, 0), Find("AtRisk").transform.position);
        Assert.Same(Find("B").transform, Find("Loose").transform.parent);
        Near(new Vector3(0, 0.75f, 0), Find("Loose").transform.position);

        // The scene is reopened fresh, then both boxes are dragged. With AtRisk at x -0.6 the risk
        // list is empty, and the shift moves it by A's 3 units to x 2.4.
        Open(KeepObjectsScene);
        Drag("Loose", 1.6f, 0.75f);
        Drag("AtRisk", -0.6f, 0.75f);
        Assert.Empty(ShiftController.getInstance().objectsAtRisk);
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Near(new Vector3(2.4f, 0.75f, 0), Find("AtRisk").transform.position);
    }
}
