using UnityEngine;

public enum PlatformTypes {
    ANDROID_TV,
    OTHER
}

/// <summary>
/// Tells an Android TV box from any other device by asking the device each time.
/// </summary>
public class PlatformChecker {

    public static PlatformTypes PlatformType {
        get {
            if (Application.platform == RuntimePlatform.Android &&
                new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
                    .Call<AndroidJavaObject>("getPackageManager").Call<bool>("hasSystemFeature", "android.software.leanback")) {
                return PlatformTypes.ANDROID_TV;
            }
            return PlatformTypes.OTHER;
        }
    }
}
