/*
 * Checks AndroidTVSelector's focus handling on the MenuScene grid, where Play is top left, Stop
 * top right, Spawn bottom left and Remove bottom right, and only Play's Right link is set. The
 * cases cover when the first focus arrives, links against the nearest item in a direction,
 * isDirectNull, arrow items, OK with the later return of focus, a hidden focused item, items
 * loaded from otherItemsRoot and a selector that stays off. Timings are asserted in frames on both
 * sides of each edge.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AndroidTVSelectorTests
{
    [Fact]
    public void TheItemThatStartedSelectedTakesFocusAfterInputWaitTime()
    {
        TestScene test = new TestScene(true);
        test.Frames(28);
        Assert.Null(test.Focused);
        test.Frames(2);
        Assert.Same(test["Play"], test.Focused);
    }

    /// <summary>
    /// After Left returns to Play, hiding Stop makes Right skip the link and land on Remove, the
    /// only active item to the right.
    /// </summary>
    [Fact]
    public void ADirectionGoesToTheLinkedItemWhileItIsActive()
    {
        TestScene test = TestScene.Ready();
        test.Press(KeyCode.RightArrow);
        Assert.Same(test["Stop"], test.Focused);

        test.Press(KeyCode.LeftArrow);
        test["Stop"].gameObject.SetActive(false);
        test.Press(KeyCode.RightArrow);
        Assert.Same(test["Remove"], test.Focused);
    }

    /// <summary>
    /// Trace: Down from Play at (-100, 50) finds Spawn below it, Right then Remove, Left Spawn
    /// again and Up Play.
    /// </summary>
    [Fact]
    public void ADirectionWithNoLinkGoesToTheNearestItemThatWay()
    {
        TestScene test = TestScene.Ready();
        test.Press(KeyCode.DownArrow);
        Assert.Same(test["Spawn"], test.Focused);
        test.Press(KeyCode.RightArrow);
        Assert.Same(test["Remove"], test.Focused);
        test.Press(KeyCode.LeftArrow);
        Assert.Same(test["Spawn"], test.Focused);
        test.Press(KeyCode.UpArrow);
        Assert.Same(test["Play"], test.Focused);
    }

    [Fact]
    public void IsDirectNullStopsTheSearch()
    {
        TestScene test = TestScene.Ready();
        test["Play"].nextButtons.isDirectNull = true;
        test.Press(KeyCode.DownArrow);
        Assert.Same(test["Play"], test.Focused);
    }

    /// <summary>
    /// The RightArrow link is clicked at once, while the move along Right to Stop comes between
    /// frames 13 and 16.
    /// </summary>
    [Fact]
    public void AnArrowItemIsClickedAndTheMoveWaitsHalfASecond()
    {
        TestScene test = TestScene.Ready();
        test["Play"].nextButtons.RightArrow = test["Remove"];
        test.Press(KeyCode.RightArrow);
        Assert.Equal(new[] { "click Remove: Remove" }, test.printed);
        test.Frames(13);
        Assert.Same(test["Play"], test.Focused);
        test.Frames(3);
        Assert.Same(test["Stop"], test.Focused);
    }

    /// <summary>
    /// OK clicks and unselects Play; selection returns between frames 58 and 61, and the auto click
    /// fires once within the next 60.
    /// </summary>
    [Fact]
    public void OkClicksAndFocusComesBackTwoSecondsLaterOnce()
    {
        TestScene test = TestScene.Ready();
        List<string> autoClicks = new List<string>();
        test["Play"].isSelectedAutoClick = true;
        test["Play"].selectedClick = new StringEvent();
        test["Play"].selectedClick.AddPersistentListener(autoClicks.Add);
        test.Press(KeyCode.Return);
        Assert.Equal(new[] { "click Play: Play" }, test.printed);
        Assert.False(test["Play"].Selected);
        test.Frames(58);
        Assert.False(test["Play"].Selected);
        test.Frames(3);
        Assert.True(test["Play"].Selected);
        test.Frames(60);
        Assert.Single(autoClicks);
    }

    [Fact]
    public void AHiddenFocusedItemHandsFocusOn()
    {
        TestScene test = TestScene.Ready();
        test["Play"].gameObject.SetActive(false);
        test.Frames(18);
        Assert.Same(test["Stop"], test.Focused);
        Assert.True(test["Stop"].Selected);
    }

    /// <summary>
    /// The null root is expected to be skipped, and two runs of LoadOtherItems to add the child's
    /// item only once, at index 4, between frames 59 and 61.
    /// </summary>
    [Fact]
    public void LoadOtherItemsAddsTheOtherRootsItemsOnce()
    {
        TestScene test = TestScene.Ready();
        GameObject root = new GameObject("Root");
        GameObject child = new GameObject("Child");
        child.transform.parent = root.transform;
        AndroidTVSelectedItem item = child.AddComponent<AndroidTVSelectedItem>();
        test.scene.selector.otherItemsRoot = new[] { null, root };
        test.scene.selector.StartCoroutine(test.scene.selector.LoadOtherItems());
        test.scene.selector.StartCoroutine(test.scene.selector.LoadOtherItems());
        test.Frames(59);
        Assert.Equal(4, test.scene.selector.items.Count);
        test.Frames(2);
        Assert.Equal(5, test.scene.selector.items.Count);
        Assert.Same(item, test.scene.selector.items[4]);
    }

    [Fact]
    public void OffATvBoxTheSelectorStaysDisabled()
    {
        TestScene test = new TestScene(false);
        test.Frames(40);
        test.Press(KeyCode.RightArrow);
        Assert.False(test.scene.selector.enabled);
        Assert.Null(test.Focused);
        Assert.False(test["Play"].Selected);
    }
}
