// Stand-in for the Android device behind Unity's AndroidJavaClass and AndroidJavaObject: it
// answers only what the scripts ask. The host gives the device its features in AndroidDevice.Features.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly object javaObject;
        readonly Type javaClass;

        internal AndroidJavaObject(object javaObject, Type javaClass)
        {
            this.javaObject = javaObject;
            this.javaClass = javaClass;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(javaClass.GetMethod(methodName).Invoke(javaObject, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(javaClass.GetField(fieldName).GetValue(null));
        }

        static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(value, value.GetType());
            return (T)value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(null, AndroidDevice.Classes[className])
        {
        }
    }

    /// <summary>The device's Java classes, by the names that the scripts ask for.</summary>
    public static class AndroidDevice
    {
        /// <summary>
        /// Starts empty, so hasSystemFeature answers false for every feature until the host adds
        /// one, where a real device reports its own.
        /// </summary>
        public static readonly HashSet<string> Features = new HashSet<string>();

        internal static readonly Dictionary<string, Type> Classes = new Dictionary<string, Type>
        {
            { "android.media.AudioManager", typeof(AudioManager) },
            { "com.unity3d.player.UnityPlayer", typeof(UnityPlayer) },
        };

        public class AudioManager
        {
            public const int STREAM_MUSIC = 3;
            public const int USE_DEFAULT_STREAM_TYPE = int.MinValue;
        }

        public class UnityPlayer
        {
            public static readonly Activity currentActivity = new Activity();
        }

        public class Activity
        {
            int volumeControlStream = AudioManager.USE_DEFAULT_STREAM_TYPE;

            public void setVolumeControlStream(int streamType)
            {
                volumeControlStream = streamType;
            }

            public int getVolumeControlStream()
            {
                return volumeControlStream;
            }

            public PackageManager getPackageManager()
            {
                return new PackageManager();
            }
        }

        public class PackageManager
        {
            public bool hasSystemFeature(string name)
            {
                return Features.Contains(name);
            }
        }
    }
}
