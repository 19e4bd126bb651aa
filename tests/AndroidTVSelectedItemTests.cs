/*
 * Checks what an AndroidTVSelectedItem shows and fires in a TestScene: its scale while focused,
 * the UIButton state on OK and on losing focus, and the arguments its click events pass.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AndroidTVSelectedItemTests
{
    [Fact]
    public void WhileSelectedTheScaleFollowsTheCurveAndIsOneOnceFocusLeaves()
    {
        TestScene test = new TestScene(true);
        test.Frames(15);
        Vector3 scale = test["Play"].transform.localScale;
        Assert.Equal(1.1f, scale.x, 3);
        Assert.Equal(1.1f, scale.y, 3);
        Assert.Equal(1f, scale.z, 3);

        test.Frames(15);
        test.Press(KeyCode.RightArrow);
        Assert.Equal(1f, test["Play"].transform.localScale.x);
        Assert.Equal(1f, test["Play"].transform.localScale.z);
    }

    [Fact]
    public void TheButtonShowsStateOneOnOkAndZeroWhenFocusLeaves()
    {
        TestScene test = TestScene.Ready();
        UIButton button = test["Play"].GetComponent<UIButton>();
        test.Press(KeyCode.Return);
        Assert.Equal(1, button.shownState);
        test.Press(KeyCode.RightArrow);
        Assert.Equal(0, button.shownState);
    }

    /// <summary>
    /// An empty StringEvent has a persistent count of 0, and indexing its method names would throw
    /// ArgumentOutOfRangeException; the press must still not throw.
    /// </summary>
    [Fact]
    public void OkOnAnItemWithNoListenersDoesNotThrow()
    {
        TestScene test = TestScene.Ready();
        test["Play"].buttonClick = new StringEvent();
        Assert.Null(Record.Exception(() => test.Press(KeyCode.Return)));
    }

    /// <summary>
    /// The added listener comes second; both run, and each gets "Play", the method name of the
    /// first listener, MenuScene.Play, not "Add".
    /// </summary>
    [Fact]
    public void TheClickPassesTheFirstPersistentListenersMethodName()
    {
        TestScene test = TestScene.Ready();
        List<string> passed = new List<string>();
        test["Play"].buttonClick.AddPersistentListener(passed.Add);
        test.Press(KeyCode.Return);
        Assert.Equal(new[] { "click Play: Play" }, test.printed);
        Assert.Equal(new[] { "Play" }, passed);
    }

    /// <summary>
    /// Here List.Add is the first and only listener, so its name "Add" is what is passed, on the
    /// second frame after the press and not the first.
    /// </summary>
    [Fact]
    public void WithAutoClickSelectedClickFiresShortlyAfterFocusArrives()
    {
        TestScene test = TestScene.Ready();
        List<string> passed = new List<string>();
        test["Stop"].isSelectedAutoClick = true;
        test["Stop"].selectedClick = new StringEvent();
        test["Stop"].selectedClick.AddPersistentListener(passed.Add);
        test.Press(KeyCode.RightArrow);
        test.Frames(1);
        Assert.Empty(passed);
        test.Frames(1);
        Assert.Equal(new[] { "Add" }, passed);
    }
}
