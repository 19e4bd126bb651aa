/*
 * Maps clip names to native sound ids and remembers, for each sound id, the stream id of its
 * latest play so clips can be stopped or paused by name. Initialize creates the native pool and
 * must run before Load. Calling it again first unloads every sound and releases the pool. Load
 * fills soundIDs, Play fills streamIDs, and Stop and Pause read both. An unknown name resolves to
 * sound id 0, and a stream id of 0 means there is nothing to stop or pause.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AndroidNativeAudioPlayer
{
    /// <summary>
    /// Clip name, as passed to Load without the extension, mapped to the id returned by the native
    /// load.
    /// </summary>
    static Dictionary<string, int> soundIDs = new Dictionary<string, int>();
    /// <summary>
    /// Sound id mapped to the stream id of its most recent Play; a new play of the same sound
    /// overwrites the older stream id.
    /// </summary>
    static Dictionary<int, int> streamIDs = new Dictionary<int, int>();
    static bool initialized = false;

    public static void Initialize()
    {
        if (initialized)
        {
            UnLoadAll();
        }
        AndroidNativeAudio.makePool(2);
        initialized = true;
    }

    /// <summary>
    /// A name already loaded is skipped, so the extension given on the first Load for that name is
    /// the one that counts.
    /// </summary>
    public static void Load(string clipName,string extersion=".wav" )
    {
        if (!soundIDs.ContainsKey(clipName))
        {
            int id = AndroidNativeAudio.load(clipName+ extersion);
            soundIDs.Add(clipName, id);
        }
    }

    public static void UnLoadAll()
    {
        foreach(var id in soundIDs.Values)
        {
            AndroidNativeAudio.unload(id);
        }
        // The pool is released only after each loaded id has been unloaded.
        AndroidNativeAudio.releasePool();
        streamIDs.Clear();
        soundIDs.Clear();
        initialized = false;
    }

    public static void Play(string clipName, float volume = 1f, int priority = 1,
        int loop = 0, float rate = 1f)
    {
        int soundID = GetSoundIdByClipName(clipName);
        // The volume argument is sent twice, once for the left channel and once for the right.
        int streamID = AndroidNativeAudio.play(soundID, volume, volume, priority, loop, rate);

        // Only the newest stream is kept, so after two plays of one clip, Stop reaches just the
        // second stream.
        if (!streamIDs.ContainsKey(soundID))
        {
            streamIDs.Add(soundID, streamID);
        }
        else
        {
            streamIDs[soundID] = streamID;
        }
    }

    public static void Stop(string clipName)
    {
        int soundID = GetSoundIdByClipName(clipName);
        int streamID = GetStreamIdBySoundId(soundID);
        // A stream id of 0 means the clip was never played since the maps were last cleared.
        if (streamID != 0)
        {
            AndroidNativeAudio.stop(streamID);
        }
    }

    public static void Pause(string clipName)
    {
        int soundID = GetSoundIdByClipName(clipName);
        int streamID = GetStreamIdBySoundId(soundID);
        if (streamID != 0)
        {
            AndroidNativeAudio.pause(streamID);
        }
    }


    // 以 ClipName 獲取該音效 ID
    private static int GetSoundIdByClipName(string clipName)
    {
        int soundID = 0;
        if (soundIDs.TryGetValue(clipName, out soundID))
        {
            return soundID;
        }
        else
        {
            return 0;
        }
    }
    // 以 SoundID 獲取該音效正在播放的 StreamID
    // (如果是已有緩衝音效再次播放，為了能掌控該音效的控制性，是以 StreamID 為基準操作)
    private static int GetStreamIdBySoundId(int soundId)
    {
        int streamID = 0;
        if (streamIDs.TryGetValue(soundId, out streamID))
        {
            return streamID;
        }
        else
        {
            return 0;
        }
    }
}
