/*
 * Checks ladders, a ladder state that swaps with a platform shift, UFO teleporters and the
 * teleport power-up. Each runs in a level built in code, driven by key presses, drags, direct
 * calls and pointer events sent through EventTrigger. The power-up keeps its count of uses in
 * PlayerPrefs, and its buttons are reached through PlayerTeleport's static fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LadderAndTeleportTests : EngineTest
{
    [Fact]
    public void Ladders()
    {
        Open(() =>
        {
            LevelBasics();
            SceneBuilder.Platform("A", 0, 0);
            // A 0.6 by 2 trigger centred at (0, 1.5) spans y 0.5 to 2.5, so the player built at
            // (0, 1) starts inside it and the first frame applies the ladder state.
            GameObject ladder = SceneBuilder.New("Ladder", 0, 1.5f);
            SceneBuilder.Box(ladder, 0.6f, 2, true);
            ladder.AddComponent<EdgeCollider2D>().enabled = false;
            ladder.AddComponent<Ladder>();
            ladder.AddComponent<LadderCantSwipe>();
            ladder.AddComponent<LadderEdges>();
            GameObject top = SceneBuilder.New("TopEdge", 0, 1.4f);
            top.AddComponent<EdgeCollider2D>().size = new Vector2(0.6f, 0);
            top.AddComponent<LadderPlayerIgnoreCollision>();
            // A second Ladder at x 6 never touches the player; the near ladder's state still holds
            // with it in the scene.
            SceneBuilder.Box(SceneBuilder.New("FarLadder", 6, 1.5f), 0.6f, 2, true).gameObject.AddComponent<Ladder>();
        });
        Engine.Step();
        GameObject player = GameObject.FindWithTag("Player");
        Assert.Equal(0, player.GetComponent<Rigidbody2D>().gravityScale);
        Assert.False(Find("GUI").GetComponent<TouchSwipeController>().enabled);
        Assert.True(Find("Ladder").GetComponent<EdgeCollider2D>().enabled);
        Assert.True(Find("TopEdge").GetComponent<Collider2D>().IsTouching(player.GetComponent<Collider2D>()));

        // Ten frames of upward input bring the player to the ladder's centre height, past the top
        // edge, which then stops touching it.
        Find("Ladder").GetComponent<Ladder>().SetInput(1);
        Engine.Step(10);
        Near(new Vector3(0, 1.5f, 0), player.transform.position);
        Assert.False(Find("TopEdge").GetComponent<Collider2D>().IsTouching(player.GetComponent<Collider2D>()));

        Find("Ladder").GetComponent<Ladder>().SetInput(0);
        // Input goes back to 0 before the drag to x 3, out of the ladder, which restores gravity,
        // swiping and the disabled edge.
        Drag("Player", 3, 1);
        Assert.Equal(1, player.GetComponent<Rigidbody2D>().gravityScale);
        Assert.True(Find("GUI").GetComponent<TouchSwipeController>().enabled);
        Assert.False(Find("Ladder").GetComponent<EdgeCollider2D>().enabled);
    }

    [Fact]
    public void LadderTopWithNothingAboveHoldsThePlayerAndARotateSwapsTheLadderState()
    {
        Open(() =>
        {
            LevelBasics();
            SceneBuilder.Platform("A", 0, 0, Platform.ShiftState.ROTATESIDE);
            GameObject b = SceneBuilder.Platform("B", 3, 0);
            SceneBuilder.New("DefaultLadderState", 3, 0, b);
            // B carries two ladder states with only the default one active, for
            // DownLadderStateController to swap.
            SceneBuilder.New("RotatedLadderState", 3, 0, b).SetActive(false);
            b.AddComponent<DownLadderStateController>();
            GameObject upEdge = SceneBuilder.New("UpEdge", -3, 2);
            SceneBuilder.Box(upEdge, 1, 0.5f, true);
            upEdge.AddComponent<LadderUpEdge>();
        });
        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Transform b = Find("B").transform;
        Assert.False(b.FindChild("DefaultLadderState").gameObject.activeSelf);
        Assert.True(b.FindChild("RotatedLadderState").gameObject.activeSelf);

        Transform player = GameObject.FindWithTag("Player").transform;
        // (-2.8, 2.2) lies inside the 1 by 0.5 UpEdge trigger, which spans x -3.5 to -2.5 and y
        // 1.75 to 2.25; two frames later the player is held at its centre.
        player.position = new Vector2(-2.8f, 2.2f);
        Engine.Step(2);
        Near(new Vector3(-3, 2, 0), player.position);
    }

    [Fact]
    public void UfoTeleporters()
    {
        Sprite on = new Sprite(), off = new Sprite();
        Open(() =>
        {
            LevelBasics();
            GameObject a = SceneBuilder.Platform("A", 0, 0);
            GameObject b = SceneBuilder.Platform("B", 3, 0, Platform.ShiftState.ROTATESIDE);
            UfoManager manager = SceneBuilder.New("UfoManager", 0, 0).AddComponent<UfoManager>();
            // The UFOs are children of the platforms, so a shift carries them along.
            manager.ufo1 = SceneBuilder.New("Ufo1", 0, 0.75f, a);
            manager.ufo2 = SceneBuilder.New("Ufo2", 3, 0.75f, b);
            foreach (GameObject ufo in new[] { manager.ufo1, manager.ufo2 })
            {
                SceneBuilder.Box(ufo, 0.5f, 0.5f, true);
                ufo.AddComponent<Ufo>();
                ufo.AddComponent<SpriteRenderer>();
            }
            manager.active = on;
            manager.unactive = off;
        });
        UfoManager ufos = Find("UfoManager").GetComponent<UfoManager>();
        Transform player = GameObject.FindWithTag("Player").transform;
        // Teleport moves the player onto the other UFO, here Ufo2 at (3, 0.75).
        ufos.Teleport();
        Near(new Vector3(3, 0.75f, 0), player.position);

        SceneBuilder.PressKey(KeyCode.LeftArrow);
        SceneBuilder.Settle();
        // With A turned by 180 degrees both UFOs show the off sprite and Teleport leaves the
        // player in place; shifting back turns them on again.
        Assert.True(Find("A").GetComponent<Platform>().rotatedBy180);
        Assert.Same(off, ufos.ufo1.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(off, ufos.ufo2.GetComponent<SpriteRenderer>().sprite);
        Vector3 before = player.position;
        ufos.Teleport();
        Near(before, player.position);

        SceneBuilder.PressKey(KeyCode.RightArrow);
        SceneBuilder.Settle();
        Assert.Same(on, ufos.ufo1.GetComponent<SpriteRenderer>().sprite);
    }

    static GameObject ButtonPrefab(string name)
    {
        // An asset object carrying an EventTrigger, so clicks can reach its copies through
        // EventTrigger.Send.
        GameObject bt = GameObject.Asset(name);
        bt.AddComponent<EventTrigger>();
        bt.AddComponent<RectTransform>();
        return bt;
    }

    static void Tap(float x, float y)
    {
        // One touch in its Began phase at screen pixels (x, y), then one frame.
        Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) });
        Engine.Step();
    }

    static void Choose(string answer)
    {
        // Send ignores an object that is not active in the hierarchy, so this click acts only
        // while the confirmation window is shown.
        EventTrigger.Send(GameObject.Find("Confirm").transform.FindChild(answer).gameObject, EventTriggerType.PointerClick);
    }

    [Fact]
    public void PlayerTeleportPowerUp()
    {
        PlayerPrefs.SetInt("PlayerTeleport", 2);
        Open(() =>
        {
            LevelBasics();
            SceneBuilder.Platform("A", 0, 0);
            PlayerTeleport teleport = SceneBuilder.New("Teleport", 0, 0).AddComponent<PlayerTeleport>();
            teleport.btTeleport = ButtonPrefab("bt");
            teleport.undoBtTeleport = ButtonPrefab("undo");
            teleport.confirmationWindow = GameObject.Asset("Confirm");
            teleport.confirmationWindow.AddComponent<Canvas>();
            foreach (string child in new[] { "ok", "not" })
            {
                GameObject choice = new GameObject(child);
                choice.transform.SetParent(teleport.confirmationWindow.transform);
                choice.AddComponent<EventTrigger>();
            }
        });
        Transform player = GameObject.FindWithTag("Player").transform;
        // Clicking bt shows ubt and makes the player kinematic.
        EventTrigger.Send(PlayerTeleport.bt, EventTriggerType.PointerClick);
        Assert.True(PlayerTeleport.ubt.activeSelf);
        Assert.True(player.GetComponent<Rigidbody2D>().isKinematic);
        Engine.Step(3);
        // After three frames a tap at (600, 300) moves the player at once to (4.1667, 1.25);
        // refusing puts it back at (0, 1) and keeps both uses.
        Tap(600, 300);
        Near(new Vector3(4.1667f, 1.25f, 0), player.position);
        Choose("not");
        Near(new Vector3(0, 1, 0), player.position);
        Assert.Equal(2, PlayerPrefs.GetInt("PlayerTeleport"));

        // No new click on bt here: the tap after the refusal still moves the player, and
        // confirming spends one use.
        Engine.Step(3);
        Tap(600, 300);
        Choose("ok");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerTeleport"));
        Assert.True(PlayerTeleport.bt.activeSelf);
        Assert.False(player.GetComponent<Rigidbody2D>().isKinematic);

        EventTrigger.Send(PlayerTeleport.bt, EventTriggerType.PointerClick);
        Engine.Step(3);
        Tap(600, 300);
        Choose("ok");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerTeleport"));
        // One frame after the last use is spent, both buttons compare as false and the power-up is
        // locked again.
        Engine.Step();
        Assert.False(PlayerTeleport.bt);
        Assert.False(PlayerTeleport.ubt);
        Assert.False(PlayerTeleport.isUnlocked);
    }
}
