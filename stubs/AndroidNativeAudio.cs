// Stand-in for the native sound-pool plug-in AndroidNativeAudio: it keeps the pool's books as
// Android's SoundPool does, and its calls in Calls, where a test or the example can read them.
using System.Collections.Generic;

public static class AndroidNativeAudio
{
    public enum StreamState { Playing, Paused, Stopped }

    public static readonly Dictionary<int, string> Sounds = new Dictionary<int, string>();
    public static readonly Dictionary<int, StreamState> Streams = new Dictionary<int, StreamState>();
    public static readonly List<string> Calls = new List<string>();
    static int nextSoundID = 1;
    static int nextStreamID = 1;

    /// <summary>A new pool: it holds no sounds and hands out IDs from 1 again.</summary>
    public static void makePool(int maxStreams)
    {
        Sounds.Clear();
        Streams.Clear();
        nextSoundID = nextStreamID = 1;
        Calls.Add("makePool(" + maxStreams + ")");
    }

    public static int load(string audioFile)
    {
        int soundID = nextSoundID++;
        Sounds.Add(soundID, audioFile);
        Calls.Add("load(" + audioFile + ") = " + soundID);
        return soundID;
    }

    public static void unload(int soundID)
    {
        Sounds.Remove(soundID);
        Calls.Add("unload(" + soundID + ")");
    }

    public static void releasePool()
    {
        Sounds.Clear();
        Streams.Clear();
        Calls.Add("releasePool()");
    }

    /// <summary>A new stream ID, or 0 when the sound ID names no loaded sound.</summary>
    public static int play(int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
    {
        int streamID = 0;
        if (Sounds.ContainsKey(soundID))
        {
            streamID = nextStreamID++;
            Streams.Add(streamID, StreamState.Playing);
        }
        Calls.Add("play(" + soundID + ") = " + streamID);
        return streamID;
    }

    public static void stop(int streamID)
    {
        SetState(streamID, StreamState.Stopped);
        Calls.Add("stop(" + streamID + ")");
    }

    public static void pause(int streamID)
    {
        SetState(streamID, StreamState.Paused);
        Calls.Add("pause(" + streamID + ")");
    }

    static void SetState(int streamID, StreamState state)
    {
        if (Streams.ContainsKey(streamID)) Streams[streamID] = state;
    }
}
