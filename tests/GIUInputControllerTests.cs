/*
 * Checks GIUInputController's one-shot reads. A key counts only in the frame it goes down, and on
 * a TV box an axis push counts once per latch set until the axis eases off. Off a TV box, axes are
 * ignored. Also covers the vertical event and the removal of the more-games objects on a TV box.
 */
using UnityEngine;
using Xunit;
using ZalderexMoreGames;
using ButtunType = GIUInputController.ButtunType;

public class GIUInputControllerTests
{
    [Fact]
    public void AKeyCountsOncePerKeyDown()
    {
        TestScene test = new TestScene(false);
        test.Press(KeyCode.Return);
        Assert.True(GIUInputController.Instance.InputActive(ButtunType.Ok));
        Assert.False(GIUInputController.Instance.InputActive(ButtunType.Back));
        test.Frames(1);
        Assert.False(GIUInputController.Instance.InputActive(ButtunType.Ok));
    }

    [Fact]
    public void OnATvBoxAnAxisCountsOncePerPushInEachLatchSet()
    {
        new TestScene(true);
        GIUInputController input = GIUInputController.Instance;
        Input.SetAxis("Horizontal", 1f);
        // On a full right push, Left stays off and Right counts on the first read only, while
        // latch set 1 counts the same push separately.
        Assert.False(input.InputActive(ButtunType.Left));
        Assert.True(input.InputActive(ButtunType.Right));
        Assert.False(input.InputActive(ButtunType.Right));
        Assert.True(input.InputActive(ButtunType.Right, 1));

        // Easing to 0.5 and then 0.2 counts nothing but re-arms set 0, so the next full push
        // counts again.
        Input.SetAxis("Horizontal", 0.5f);
        Assert.False(input.InputActive(ButtunType.Right));
        Input.SetAxis("Horizontal", 0.2f);
        Assert.False(input.InputActive(ButtunType.Right));
        Assert.False(input.InputActive(ButtunType.Right));
        Input.SetAxis("Horizontal", 1f);
        Assert.True(input.InputActive(ButtunType.Right));

        // After ResetInput the held push counts again for set 0, while set 1, last read during the
        // earlier push, still does not.
        input.ResetInput();
        Assert.True(input.InputActive(ButtunType.Right));
        Assert.False(input.InputActive(ButtunType.Right, 1));
    }

    [Fact]
    public void OffATvBoxAxesAreNotRead()
    {
        new TestScene(false);
        Input.SetAxis("Vertical", -1f);
        Assert.False(GIUInputController.Instance.InputActive(ButtunType.Down));
    }

    [Fact]
    public void VerticalInputEventFiresForUpAndForDown()
    {
        TestScene test = new TestScene(false);
        int fired = 0;
        test.scene.input.VerticalInputEvent += () => fired++;
        test.Frames(2);
        test.Press(KeyCode.UpArrow);
        test.Press(KeyCode.DownArrow);
        // Right is horizontal, so only the up and down presses fire the event.
        test.Press(KeyCode.RightArrow);
        Assert.Equal(2, fired);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OnATvBoxTheMoreGamesObjectsAreDestroyed(bool tv)
    {
        // Clear is used on its own rather than a TestScene, which would step a frame before the
        // panel exists.
        TestScene.Clear(tv);
        MenuScene scene = new MenuScene();
        MoreGamesPanelController panel = new GameObject("Panel").AddComponent<MoreGamesPanelController>();
        Engine.Step(1f / 30f);
        Assert.Equal(!tv, (bool)scene.moreGames);
        Assert.Equal(!tv, (bool)panel.gameObject);
    }
}
