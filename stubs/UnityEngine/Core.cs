// Stand-in for Unity's object model (UnityEngine: Object, GameObject, Component, Transform,
// RectTransform, Behaviour, MonoBehaviour, ScriptableObject, coroutine yields, Time, Debug,
// Application, attributes). The frame loop that drives it is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name = "";
        internal bool Destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value ?? "";
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

        public static void Destroy(Object obj) => Engine.Destroy(obj);

        // There is only one scene and it is never unloaded, so every object already survives.
        public static void DontDestroyOnLoad(Object target) => Engine.Kept.Add(target);

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in Engine.AllObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.Components)
                {
                    if (c is T t) return t;
                }
            }
            return null;
        }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            var aNull = ReferenceEquals(a, null) || a.Destroyed;
            var bNull = ReferenceEquals(b, null) || b.Destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && Destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> ComponentList = new List<Component>();
        internal bool ActiveSelf = true;
        private string _tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.Attach(this);
            ComponentList.Add(t);
            transform = t;
            Engine.Register(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public IReadOnlyList<Component> Components => ComponentList;
        public int layer { get; set; }

        public string tag
        {
            get => _tag;
            set => _tag = value ?? "Untagged";
        }

        public bool activeSelf => ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transform; t != null; t = t.ParentTransform)
                {
                    if (!t.gameObject.ActiveSelf) return false;
                }
                return !Destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (ActiveSelf == value) return;
            var was = activeInHierarchy;
            ActiveSelf = value;
            Engine.ActivationChanged(this, was);
        }

        public bool CompareTag(string value) => _tag == value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            if (c is Transform rect)
            {
                // A RectTransform takes the place of the plain Transform, keeping its place in the tree.
                transform.MoveTo(rect);
                ComponentList[ComponentList.IndexOf(transform)] = rect;
                transform = rect;
                rect.Attach(this);
                return rect;
            }
            c.Attach(this);
            Engine.FillDefaults(c);
            ComponentList.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in ComponentList)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in ComponentList)
            {
                if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            // Returns this object's own component even when the object is inactive; Unity's
            // GetComponentInChildren returns components only from active GameObjects, this one
            // included. Inactive children are skipped here as in Unity.
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.Children)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;

        internal void Attach(GameObject go) => gameObject = go;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform ParentTransform;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal void MoveTo(Transform other)
        {
            other.localPosition = localPosition;
            other.localRotation = localRotation;
            other.localScale = localScale;
            other.ParentTransform = ParentTransform;
            other.Children.AddRange(Children);
            foreach (var c in Children) c.ParentTransform = other;
            if (ParentTransform != null) ParentTransform.Children[ParentTransform.Children.IndexOf(this)] = other;
        }

        public Transform parent
        {
            get => ParentTransform;
            set => SetParent(value, true);
        }

        public int childCount => Children.Count;
        public Transform GetChild(int index) => Children[index];

        public IEnumerator GetEnumerator() => Children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var pos = position;
            var rot = rotation;
            var scale = lossyScale;
            var was = gameObject.activeInHierarchy;
            ParentTransform?.Children.Remove(this);
            ParentTransform = p;
            p?.Children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.ActivationChanged(gameObject, was);
        }

        private static float Div(float a, float b) => Math.Abs(b) < 1e-6f ? a : a / b;

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return ParentTransform == null ? local : ParentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var inParent = ParentTransform == null ? p : ParentTransform.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 position
        {
            get => ParentTransform == null ? localPosition : ParentTransform.TransformPoint(localPosition);
            set => localPosition = ParentTransform == null ? value : ParentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => ParentTransform == null ? localRotation : ParentTransform.rotation * localRotation;
            set => localRotation = ParentTransform == null ? value : Quaternion.Inverse(ParentTransform.rotation) * value;
        }

        public Vector3 lossyScale => ParentTransform == null ? localScale : Vector3.Scale(ParentTransform.lossyScale, localScale);

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 up => rotation * Vector3.up;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
    }

    /// <summary>
    /// Adds nothing to Transform; Unity's RectTransform also carries anchors, pivot and size for UI
    /// layout, none of which exist here.
    /// </summary>
    public sealed class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        // Stops only the routines that were started by that method name, as Unity does.
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.AddInvoke(this, methodName, time, repeatRate);

        public void CancelInvoke() => Engine.CancelInvoke(this, null);

        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only fills serialized defaults; Unity's CreateInstance also sends Awake and OnEnable
            // to the new ScriptableObject, which never happens here.
            var obj = (T)Activator.CreateInstance(typeof(T), true);
            Engine.FillDefaults(obj);
            return obj;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        public virtual bool isDone { get; protected set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal Stack<IEnumerator> Routines = new Stack<IEnumerator>();
        internal string MethodName;
        internal float ResumeAt;
        internal int ResumeFrame;
        internal AsyncOperation WaitOperation;
        internal Coroutine WaitCoroutine;
        internal bool Done;
    }

    public static class Time
    {
        /// <summary>
        /// Both are fixed at one simulated frame of 1/60 s; Unity measures deltaTime from the real
        /// last frame, and its fixedDeltaTime is a separate setting that defaults to 0.02 s.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            var line = message?.ToString() ?? "Null";
            Engine.Log.Add(line);
            Engine.Output?.Invoke(line);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        /// <summary>
        /// Null until Engine.Reset sets it; Unity gives a fixed folder for each application.
        /// </summary>
        public static string persistentDataPath { get; internal set; }

        /// <summary>
        /// Always Android, whatever machine runs the code; Unity reports the platform that is
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// Only stored: frames here are always 1/60 s of simulated time, while Unity uses this
        /// value to cap the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Only logs the address; Unity opens it in the device's browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("[url] " + url);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) => menuItem = itemName;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
