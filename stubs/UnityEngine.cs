// Stand-in for the Unity engine: only what the scripts use, plus the host's calls (Engine.Step,
// Engine.Clear, Input.PressKey, Input.SetAxis, UnityEvent.AddPersistentListener) that build a
// scene and run it frame by frame as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void Destroy(Object obj)
        {
            // Marks the object dead at once, while Unity destroys at the end of the frame;
            // components and children are marked too but stay in every list.
            obj.destroyed = true;
            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                foreach (Component component in gameObject.components) Destroy(component);
                foreach (Transform child in gameObject.transform.children) Destroy(child.gameObject);
            }
        }

        /// <summary>Copies the original's GameObject with its components and their field values.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            GameObject source = original.gameObject;
            // Copies only this GameObject, not its children, and each component shallowly, so
            // reference fields still point at the source's objects; Unity copies the hierarchy and
            // remaps those references. The rotation is ignored.
            GameObject copy = new GameObject(source.name + "(Clone)") { layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = position;
            copy.transform.localScale = source.transform.localScale;
            T result = null;
            foreach (Component component in source.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.awoken = clone.started = false;
                copy.Add(clone);
                if (component == original) result = (T)clone;
            }
            return result;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.components.OfType<T>().FirstOrDefault(c => c && (c as Component).gameObject.activeInHierarchy);
        }
    }

    public class GameObject : Object
    {
        public string name;
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        public bool activeSelf { get { return active; } }

        internal bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only sets the flag: components never woken get Awake at the next Engine.Step, and no
            // OnEnable or OnDisable is sent, unlike Unity.
            active = value;
        }

        internal void Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Step, where Unity runs it inside AddComponent on an
            // active object.
            T component = new T();
            Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.Where(c => c).OfType<T>().FirstOrDefault();
        }

        /// <summary>This object's components of type T and those of its active descendants.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = components.Where(c => c).OfType<T>().ToList();
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(this, null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now; the engine resumes it in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, where Unity returns a Coroutine.
            Engine.Resume(new Engine.Coroutine { owner = this, routine = routine });
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Sums local positions, ignoring the parent scale and rotation that Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        }
    }

    /// <summary>The host's side of the engine: it steps frames and clears the scene.</summary>
    public static class Engine
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public int frame;
            public float until;
        }

        internal static readonly List<Component> components = new List<Component>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static int frameCount;

        internal static void Resume(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext()) return;
            WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
            // Anything but a WaitForSeconds, null included, waits one frame; WaitForSeconds(2)
            // yielded at time 1 resumes in the first Step whose Time.time is at least 3.
            coroutine.frame = wait == null ? frameCount + 1 : frameCount;
            coroutine.until = wait == null ? 0f : Time.time + wait.seconds;
            coroutines.Add(coroutine);
        }

        /// <summary>One frame: Awake of new components, Start, Update, then the coroutines due.</summary>
        public static void Step(float seconds)
        {
            frameCount++;
            Time.time += seconds;
            Input.NextFrame();
            for (int i = 0; i < components.Count; i++)
            {
                Component component = components[i];
                if (!component.awoken && component && component.gameObject.activeInHierarchy)
                {
                    component.awoken = true;
                    component.Send("Awake");
                }
            }
            List<Behaviour> live = components.OfType<Behaviour>()
                .Where(b => b.awoken && b.enabled && b && b.gameObject.activeInHierarchy).ToList();
            foreach (Behaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                if (behaviour.enabled) behaviour.Send("Start");
            }
            foreach (Behaviour behaviour in live)
            {
                if (behaviour.enabled && behaviour && behaviour.gameObject.activeInHierarchy) behaviour.Send("Update");
            }
            List<Coroutine> waiting = coroutines;
            coroutines = new List<Coroutine>();
            foreach (Coroutine coroutine in waiting)
            {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) continue;
                if (frameCount >= coroutine.frame && Time.time >= coroutine.until) Resume(coroutine);
                else coroutines.Add(coroutine);
            }
        }

        public static void Clear()
        {
            foreach (Component component in components) component.destroyed = true;
            components.Clear();
            coroutines.Clear();
            frameCount = 0;
            Time.time = 0f;
            Input.Clear();
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The key goes down in the next frame, and only in that one.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // The set value comes back unsmoothed and an unknown axis gives 0, while Unity smooths
            // keyboard axes and throws for an axis it does not define.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            axes.Clear();
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>Set by the host; the stand-in device is an Android one unless it says otherwise.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys.OrderBy(k => k.time).ToArray();
        }

        /// <summary>Straight lines between the keys; beyond them, the end key's value.</summary>
        public float Evaluate(float time)
        {
            // Linear, unlike Unity, where keys made with Keyframe(time, value) have flat tangents
            // and ease between; the menu curve gives 0.1 at -0.5 here.
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}

namespace UnityEngine.Events
{
    public abstract class UnityEvent<T>
    {
        readonly List<Action<T>> persistentCalls = new List<Action<T>>();

        /// <summary>The host's call: what a scene file lists as this event's persistent listener.</summary>
        public void AddPersistentListener(Action<T> call)
        {
            persistentCalls.Add(call);
        }

        public int GetPersistentEventCount()
        {
            return persistentCalls.Count;
        }

        public string GetPersistentMethodName(int index)
        {
            return persistentCalls[index].Method.Name;
        }

        public void Invoke(T arg)
        {
            foreach (Action<T> call in persistentCalls.ToList()) call(arg);
        }
    }
}
