using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts and the engine stand-in keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example's menu scene on a cleared engine, on a TV box or a phone, stepped in 1/30 s frames.</summary>
class TestScene
{
    public readonly MenuScene scene;
    public readonly List<string> printed = new List<string>();

    public TestScene(bool tv)
    {
        Clear(tv);
        scene = new MenuScene();
        scene.Print = printed.Add;
        Frames(1);
    }

    /// <summary>A cleared scene on a TV box or a phone.</summary>
    public static void Clear(bool tv)
    {
        Engine.Clear();
        AndroidDevice.Features.Clear();
        if (tv) AndroidDevice.Features.Add("android.software.leanback");
    }

    public AndroidTVSelectedItem this[string name] { get { return scene.buttons[name]; } }

    public AndroidTVSelectedItem Focused { get { return scene.selector.GetSelectedItem(); } }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(1f / 30f);
    }

    public void Press(KeyCode key)
    {
        Input.PressKey(key);
        Frames(1);
    }

    /// <summary>Past the selector's inputWaitTime, with Play focused.</summary>
    public static TestScene Ready()
    {
        TestScene test = new TestScene(true);
        test.Frames(30);
        return test;
    }
}
