/*
 * Lets Unity code choose which Android audio stream the hardware volume keys adjust, by calling
 * setVolumeControlStream on the current Unity activity.
 */
using UnityEngine;

public class AndroidVolumeControls {

	/// <summary>
	/// Both stream constants are read through JNI from AudioManager when the class is first
	/// initialized, not hardcoded.
	/// </summary>
	private static int streamMusic = new AndroidJavaClass("android.media.AudioManager").GetStatic<int>("STREAM_MUSIC");
    private static int streamDefault = new AndroidJavaClass("android.media.AudioManager").GetStatic<int>("USE_DEFAULT_STREAM_TYPE");
	
	public enum StreamType
	{
		Default = 0,
		StreamMusic = 1,
	}

	public static void SetVolumeControlStream(StreamType streamType)
	{
		int stream = streamDefault;
		switch (streamType)
		{
			case StreamType.Default:
				stream = streamDefault;
				break;
			case StreamType.StreamMusic:
				stream = streamMusic;
				break;
			default:
				stream = streamDefault;
				break;
		}
		
		new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
				.Call("setVolumeControlStream", stream);
	}
}
