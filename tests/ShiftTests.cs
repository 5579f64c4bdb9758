using UnityEngine;
using Xunit;

public class ShiftTests : EngineTest
{
    [Fact]
    public void ShiftByArrowKey()
    {
        SceneBuilder.RegisterDemo();
        Engine.Open(SceneBuilder.Level);
        Engine.Step();
        SceneBuilder.PressKey(KeyCode.RightArrow);
        Assert.True(ShiftController.getInstance().IsMoving);
        SceneBuilder.Settle();
        Near(new Vector3(3, 0, 0), GameObject.Find("A").transform.position);
        Near(new Vector3(0, 0, 0), GameObject.Find("B").transform.position);
        Near(new Vector3(3, 1, 0), GameObject.FindWithTag("Player").transform.position);
        Assert.Equal(1, ShiftCounter.getInstance().currentShifts);
    }
}
