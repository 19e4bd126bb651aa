/*
 * Builds one menu in code: a GIUInputController bound to seven keys, four buttons on a 2x2 grid
 * with their AndroidTVSelector, an object carrying MoreGamePanelLoader, and a BallSpriteSpawner
 * with an unparented ball prefab. Everything is made in the constructor and handed out through the
 * public fields, which the host reads while stepping frames. Each button's StringEvent has one
 * persistent listener: a handler here that writes through Print and then calls the audio player or
 * the spawner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZalderexMoreGames;

/// <summary>
/// One small menu scene built from the real classes, as a scene file would build it: the remote
/// reader, four buttons in a 2x2 grid, their selector, a ball sprite spawner and a more-games object.
/// </summary>
public class MenuScene
{
    public readonly GIUInputController input;
    public readonly AndroidTVSelector selector;
    public readonly BallSpriteSpawner spawner;
    public readonly PackedSprite ballPrefab;
    public readonly GameObject moreGames;
    /// <summary>
    /// Keyed by button name; AddButton uses Add, so a repeated name throws ArgumentException.
    /// </summary>
    public readonly Dictionary<string, AndroidTVSelectedItem> buttons = new Dictionary<string, AndroidTVSelectedItem>();
    /// <summary>
    /// Every handler writes through this delegate, so assigning another Action&lt;string&gt;
    /// redirects all of their output.
    /// </summary>
    public Action<string> Print = Console.WriteLine;

    public MenuScene()
    {
        input = new GameObject("Input").AddComponent<GIUInputController>();
        input.androidTvAnimationCurve = new AnimationCurve(new Keyframe(-1f, 0f), new Keyframe(0f, 0.2f));
        input.okButton = Bind(KeyCode.Return, null);
        input.backButton = Bind(KeyCode.Escape, null);
        input.jumpButton = Bind(KeyCode.Space, null);
        // Left and right share the Horizontal axis and up and down share the Vertical one, while
        // OK, back and jump have key codes only.
        input.leftButton = Bind(KeyCode.LeftArrow, "Horizontal");
        input.rightButton = Bind(KeyCode.RightArrow, "Horizontal");
        input.upButton = Bind(KeyCode.UpArrow, "Vertical");
        input.downButton = Bind(KeyCode.DownArrow, "Vertical");

        // Grid: Play top left at (-100, 50), Stop top right, Spawn bottom left, Remove bottom
        // right.
        AndroidTVSelectedItem play = AddButton("Play", -100f, 50f, Play);
        AndroidTVSelectedItem stop = AddButton("Stop", 100f, 50f, Stop);
        AddButton("Spawn", -100f, -50f, Spawn);
        AddButton("Remove", 100f, -50f, Remove);
        play.thisDefaultSelected = true;
        // Play's Right link is the only one set; every other NextButtons stays as new
        // NextButtons() leaves it.
        play.nextButtons.Right = stop;

        selector = new GameObject("Selector").AddComponent<AndroidTVSelector>();
        // A copy of the values at this point, so a button added to the dictionary later is not in
        // selector.items.
        selector.items = buttons.Values.ToList();
        selector.otherItemsRoot = new GameObject[0];

        moreGames = new GameObject("MoreGames");
        moreGames.AddComponent<MoreGamePanelLoader>();

        spawner = new GameObject("Spawner").AddComponent<BallSpriteSpawner>();
        spawner.spriteDimensions = new Vector2(64f, 48f);
        spawner.gameObject.layer = 5;
        GameObject ball = new GameObject("Ball");
        ballPrefab = ball.AddComponent<PackedSprite>();
        ball.AddComponent<Pislogas>();
    }

    static InputKeyCode Bind(KeyCode key, string axis)
    {
        return new InputKeyCode {
            keyCodes = new List<KeyCode> { key },
            unityAxisInputNames = axis == null ? new List<string>() : new List<string> { axis }
        };
    }

    AndroidTVSelectedItem AddButton(string name, float x, float y, Action<string> onClick)
    {
        GameObject button = new GameObject(name);
        button.transform.localPosition = new Vector3(x, y, 0f);
        AndroidTVSelectedItem item = button.AddComponent<AndroidTVSelectedItem>();
        button.AddComponent<UIButton>();
        item.nextButtons = new NextButtons();
        item.buttonClick = new StringEvent();
        item.buttonClick.AddPersistentListener(onClick);
        buttons.Add(name, item);
        return item;
    }

    void Play(string passed)
    {
        Print("click Play: " + passed);
        AndroidNativeAudioPlayer.Play("click");
    }

    void Stop(string passed)
    {
        Print("click Stop: " + passed);
        AndroidNativeAudioPlayer.Stop("click");
    }

    void Spawn(string passed)
    {
        Print("click Spawn: " + passed);
        spawner.SpawnSprite(ballPrefab);
        // The newest sprite is taken to be the last PackedSprite found under the spawner; Last
        // throws InvalidOperationException if none is found.
        PackedSprite sprite = spawner.gameObject.GetComponentsInChildren<PackedSprite>().Last();
        // The last part is reference equality: it is true only when CBall.anims holds the spawned
        // clone's own Pislogas, not the prefab's.
        Print("spawned " + sprite.gameObject.name + " under " + sprite.transform.parent.gameObject.name
            + ", " + sprite.width + "x" + sprite.height + ", layer " + sprite.gameObject.layer
            + ", the ball holds its Pislogas: " + (CGame.gamelogic.ball.anims == sprite.GetComponent<Pislogas>()));
    }

    void Remove(string passed)
    {
        Print("click Remove: " + passed);
        spawner.DestroySprite();
    }
}
