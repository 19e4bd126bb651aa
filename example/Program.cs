/*
 * Sets up in a fixed order: the TV feature first, as PlatformType asks the device on every read,
 * then the menu, the click sound and the music stream for the volume keys, and one frame is
 * stepped before the volume stream and the more-games object are reported. Each accepted input
 * line then steps one frame, or as many as a wait asks for, and Step prints the sound-pool calls
 * made since the last frame and any new focus.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the menu scene, then reads one command a line (a KeyCode name,
/// "axis NAME VALUE", "wait SECONDS", "hide NAME", "show NAME"), steps 1/30 s frames and prints
/// what changed. With the argument "tv" the device is an Android TV box.
/// </summary>
public static class Program
{
    const int FramesPerSecond = 30;
    static MenuScene scene;
    static AndroidTVSelectedItem focused;
    /// <summary>
    /// Index of the first AndroidNativeAudio.Calls entry not yet printed.
    /// </summary>
    static int soundPoolCalls;

    public static void Main(string[] args)
    {
        if (Array.IndexOf(args, "tv") >= 0) AndroidDevice.Features.Add("android.software.leanback");
        Console.WriteLine("device: " + PlatformChecker.PlatformType);
        scene = new MenuScene();
        AndroidNativeAudioPlayer.Initialize();
        AndroidNativeAudioPlayer.Load("click");
        AndroidVolumeControls.SetVolumeControlStream(AndroidVolumeControls.StreamType.StreamMusic);
        Step();
        Console.WriteLine("volume keys adjust stream " + new AndroidJavaClass("com.unity3d.player.UnityPlayer")
            .GetStatic<AndroidJavaObject>("currentActivity").Call<int>("getVolumeControlStream"));
        Console.WriteLine("more games: " + (scene.moreGames ? "still there" : "removed"));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs of spaces make no empty words; a blank line has none and falls through to "not
            // a command".
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = 1;
            KeyCode key;
            float value = 0f;
            bool number = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            // Enum.TryParse also takes numbers, so IsDefined rejects one that names no key, such
            // as "5", while "13" still presses Return.
            if (words.Length == 1 && Enum.TryParse(words[0], out key) && Enum.IsDefined(key))
                Input.PressKey(key);
            else if (words.Length == 3 && words[0] == "axis" && number)
                Input.SetAxis(words[1], value);
            else if (words.Length == 2 && words[0] == "wait" && number && value >= 0f)
                frames = (int)Math.Round(value * FramesPerSecond);
            else if (words.Length == 2 && (words[0] == "hide" || words[0] == "show") && scene.buttons.ContainsKey(words[1]))
                scene.buttons[words[1]].gameObject.SetActive(words[0] == "show");
            else
            {
                Console.WriteLine("not a command: " + line);
                continue;
            }
            for (int i = 0; i < frames; i++) Step();
        }
    }

    static void Step()
    {
        Engine.Step(1f / FramesPerSecond);
        for (; soundPoolCalls < AndroidNativeAudio.Calls.Count; soundPoolCalls++)
            Console.WriteLine("sound pool: " + AndroidNativeAudio.Calls[soundPoolCalls]);
        AndroidTVSelectedItem now = scene.selector.GetSelectedItem();
        // Losing focus prints nothing but sets focused to null, so a later return to the same item
        // is printed again.
        if (now != focused && now != null) Console.WriteLine("focus: " + now.gameObject.name);
        focused = now;
    }
}
