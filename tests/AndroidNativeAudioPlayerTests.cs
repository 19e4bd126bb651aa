/*
 * Checks AndroidNativeAudioPlayer against the pool's record in AndroidNativeAudio: which sound and
 * stream IDs each call reaches and which native calls it makes. xUnit builds a new instance for
 * each test, so the constructor gives every test a freshly initialized pool and an empty Calls
 * list, and each expected list begins after that Initialize.
 */
using Xunit;
using StreamState = AndroidNativeAudio.StreamState;

public class AndroidNativeAudioPlayerTests
{
    public AndroidNativeAudioPlayerTests()
    {
        AndroidNativeAudioPlayer.Initialize();
        AndroidNativeAudio.Calls.Clear();
    }

    /// <summary>
    /// The plays get streams 1 and 2; Pause and Stop are expected to reach only stream 2, leaving
    /// stream 1 Playing.
    /// </summary>
    [Fact]
    public void StopAndPauseReachTheLatestPlayOfAClip()
    {
        AndroidNativeAudioPlayer.Load("click");
        AndroidNativeAudioPlayer.Play("click");
        AndroidNativeAudioPlayer.Play("click");
        AndroidNativeAudioPlayer.Pause("click");
        Assert.Equal(StreamState.Playing, AndroidNativeAudio.Streams[1]);
        Assert.Equal(StreamState.Paused, AndroidNativeAudio.Streams[2]);
        AndroidNativeAudioPlayer.Stop("click");
        Assert.Equal(StreamState.Stopped, AndroidNativeAudio.Streams[2]);
    }

    [Fact]
    public void AClipLoadedTwiceKeepsItsFirstId()
    {
        AndroidNativeAudioPlayer.Load("click");
        AndroidNativeAudioPlayer.Load("click", ".ogg");
        AndroidNativeAudioPlayer.Play("click");
        Assert.Equal(new[] { "load(click.wav) = 1", "play(1) = 1" }, AndroidNativeAudio.Calls);
    }

    [Fact]
    public void AnUnknownOrNeverPlayedClipMakesNoNativeStopOrPause()
    {
        AndroidNativeAudioPlayer.Load("click");
        AndroidNativeAudioPlayer.Stop("click");
        AndroidNativeAudioPlayer.Pause("click");
        AndroidNativeAudioPlayer.Stop("jump");
        AndroidNativeAudioPlayer.Pause("jump");
        Assert.Equal(new[] { "load(click.wav) = 1" }, AndroidNativeAudio.Calls);
    }

    /// <summary>
    /// Trace: the loads get IDs 1 and 2 and jump's play stream 1; the second Initialize unloads
    /// both and remakes the pool, after which Stop("jump") makes no call and Play("click") sends
    /// sound ID 0, which gets stream 0.
    /// </summary>
    [Fact]
    public void ASecondInitializeUnloadsEverything()
    {
        AndroidNativeAudioPlayer.Load("click");
        AndroidNativeAudioPlayer.Load("jump");
        AndroidNativeAudioPlayer.Play("jump");
        AndroidNativeAudioPlayer.Initialize();
        AndroidNativeAudioPlayer.Stop("jump");
        AndroidNativeAudioPlayer.Play("click");
        Assert.Equal(new[] { "load(click.wav) = 1", "load(jump.wav) = 2", "play(2) = 1",
            "unload(1)", "unload(2)", "releasePool()", "makePool(2)", "play(0) = 0" }, AndroidNativeAudio.Calls);
    }
}
