// Stand-in for the Unity player loop: the scene's object list, the messages (Awake, OnEnable,
// Start, Update, OnDisable, OnApplicationPause and the physics messages) found by name,
// coroutines, Invoke by name, Instantiate and Destroy, all on simulated time in frames of 1/60 s.
// The host and the tests drive it; the other stand-ins hook into its frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> Invokes = new List<InvokeEntry>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool _loading;

        internal static readonly HashSet<Object> Kept = new HashSet<Object>();

        /// <summary>Every Debug.Log line since the last reset.</summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>Exceptions thrown by the game's messages since the last reset (logged, as Unity does).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Where Debug.Log lines are printed (the console by default).</summary>
        public static Action<string> Output = Console.WriteLine;

        public static event Action Resetting;
        public static event Action FixedUpdate;
        public static event Action LateUpdate;

        private sealed class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due;
            public float Repeat;
        }

        public static IEnumerable<GameObject> AllObjects => Objects.Where(o => !o.Destroyed).ToList();

        /// <summary>
        /// Matches on the object's own name only; Unity's GameObject.Find also takes a path such as
        /// a parent's name, a slash and a child's name.
        /// </summary>
        public static GameObject Find(string name) => Objects.FirstOrDefault(o => !o.Destroyed && o.name == name && o.activeInHierarchy);

        public static void Reset(string persistentDataPath, int seed)
        {
            foreach (var o in Objects) Destroyed(o);
            Objects.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Kept.Clear();
            Log.Clear();
            Errors.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Load();
            Random.InitState(seed);
            Resetting?.Invoke();
        }

        private static void Destroyed(GameObject o)
        {
            o.Destroyed = true;
            foreach (var c in o.ComponentList) c.Destroyed = true;
        }

        public static void BeginLoad() => _loading = true;

        public static void EndLoad()
        {
            _loading = false;
            foreach (var go in Objects.ToList())
            {
                if (go.Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.ComponentList.ToList()) Wake(c);
                foreach (var c in go.ComponentList.ToList()) Enable(c);
            }
        }

        /// <summary>One frame: fixed update hooks (input, physics), Start, Update, invokes, coroutines, late hooks (tweens).</summary>
        public static void Step()
        {
            Time.frameCount++;
            Time.time = Time.frameCount * FrameTime;
            // Only this event's handlers run in the fixed part of the frame; a MonoBehaviour's own
            // FixedUpdate and LateUpdate methods are never called by name, while Unity sends both
            // (FixedUpdate once per fixed step).
            FixedUpdate?.Invoke();
            foreach (var b in LiveBehaviours())
            {
                if (!b.Started && b.isActiveAndEnabled && !b.Destroyed)
                {
                    b.Started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (var b in LiveBehaviours())
            {
                if (b.Started && b.isActiveAndEnabled && !b.Destroyed) Call(b, "Update", null);
            }
            foreach (var inv in Invokes.ToList())
            {
                if (!Invokes.Contains(inv) || inv.Due > Time.time + 1e-4f) continue;
                if (inv.Repeat >= 0) inv.Due += Math.Max(inv.Repeat, FrameTime);
                else Invokes.Remove(inv);
                Call(inv.Owner, inv.Method, null);
            }
            foreach (var co in Coroutines.ToList())
            {
                if (co.Done) continue;
                if (co.ResumeFrame > Time.frameCount || co.ResumeAt > Time.time + 1e-4f) continue;
                if (co.WaitOperation != null && !co.WaitOperation.isDone) continue;
                if (co.WaitCoroutine != null && !co.WaitCoroutine.Done) continue;
                Advance(co);
            }
            Coroutines.RemoveAll(c => c.Done);
            LateUpdate?.Invoke();
        }

        public static void Run(float seconds)
        {
            var frames = (int)Math.Round(seconds / FrameTime);
            for (var i = 0; i < frames; i++) Step();
        }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in Objects.ToList())
            {
                if (go.Destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.ComponentList)
                {
                    if (c is MonoBehaviour b) list.Add(b);
                }
            }
            return list;
        }

        /// <summary>
        /// Silently does nothing when no component has the method; Unity's SendMessage, with its
        /// default RequireReceiver option, logs an error in that case.
        /// </summary>
        public static void SendMessage(GameObject go, string method, object arg)
        {
            foreach (var c in go.ComponentList.ToList())
            {
                if (c is MonoBehaviour b && !b.Destroyed) Call(b, method, arg);
            }
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var b in LiveBehaviours()) Call(b, "OnApplicationPause", paused);
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (Methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            Methods[(type, name)] = found;
            return found;
        }

        private static void Call(MonoBehaviour b, string method, object arg)
        {
            var m = FindMethod(b.GetType(), method);
            if (m == null)
            {
                return;
            }
            try
            {
                var result = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine) StartCoroutine(b, routine, method);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Output?.Invoke("[exception] " + b.GetType().Name + "." + method + ": " + e.InnerException);
            }
        }

        internal static void Register(GameObject go) => Objects.Add(go);

        internal static void ComponentAdded(Component c)
        {
            if (_loading || !c.gameObject.activeInHierarchy) return;
            Wake(c);
            Enable(c);
        }

        private static void Wake(Component c)
        {
            if (c is MonoBehaviour b && !b.Awoken && !b.Destroyed)
            {
                b.Awoken = true;
                Call(b, "Awake", null);
            }
        }

        private static void Enable(Component c)
        {
            if (c is MonoBehaviour b && b.enabled && !b.Destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
        }

        private static void Disable(Component c)
        {
            if (c is MonoBehaviour b && b.enabled && !b.Destroyed)
            {
                Call(b, "OnDisable", null);
                StopCoroutines(b, null);
                CancelInvoke(b, null);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (_loading || !b.gameObject.activeInHierarchy || !(b is MonoBehaviour mb)) return;
            if (b.enabled)
            {
                Wake(mb);
                Call(mb, "OnEnable", null);
            }
            else
            {
                Call(mb, "OnDisable", null);
            }
        }

        /// <summary>Runs Awake/OnEnable or OnDisable down the tree of an object whose activeInHierarchy changed.</summary>
        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            if (_loading || go.Destroyed) return;
            var now = go.activeInHierarchy;
            if (now == wasActive) return;
            Walk(go.transform, now);
        }

        // The root is walked whatever its own flag; below it, objects that are themselves inactive keep their state.
        private static void Walk(Transform t, bool activating)
        {
            var go = t.gameObject;
            var components = go.ComponentList.ToList();
            if (activating)
            {
                foreach (var c in components) Wake(c);
                foreach (var c in components)
                {
                    if (go.activeInHierarchy) Enable(c);
                }
            }
            else
            {
                foreach (var c in components) Disable(c);
            }
            foreach (var child in t.Children.ToList())
            {
                if (child.gameObject.ActiveSelf) Walk(child, activating);
            }
        }

        /// <summary>
        /// Acts at once, so the object compares equal to null right after the call; Unity defers
        /// destruction to the end of the current frame and sends OnDestroy, which is never sent
        /// here.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Walk(go.transform, false);
                go.transform.ParentTransform?.Children.Remove(go.transform);
                MarkTree(go.transform);
            }
            else if (obj is Component c)
            {
                if (c.gameObject.activeInHierarchy) Disable(c);
                c.gameObject.ComponentList.Remove(c);
                c.Destroyed = true;
            }
            else
            {
                obj.Destroyed = true;
            }
        }

        private static void MarkTree(Transform t)
        {
            Destroyed(t.gameObject);
            Objects.Remove(t.gameObject);
            foreach (var child in t.Children) MarkTree(child);
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            // An owner that is inactive or destroyed gets a Coroutine that Advance marks done at
            // once, with no error; Unity logs an error and starts nothing for an inactive
            // GameObject.
            var co = new Coroutine { Owner = owner, MethodName = name };
            co.Routines.Push(routine);
            Coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            co.WaitOperation = null;
            co.WaitCoroutine = null;
            co.ResumeAt = 0;
            while (co.Routines.Count > 0)
            {
                if (co.Owner.Destroyed || !co.Owner.gameObject.activeInHierarchy)
                {
                    co.Done = true;
                    return;
                }
                var top = co.Routines.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Errors.Add(e);
                    Output?.Invoke("[exception] coroutine of " + co.Owner.GetType().Name + ": " + e);
                    co.Done = true;
                    return;
                }
                if (!more)
                {
                    co.Routines.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        co.Routines.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        co.ResumeAt = Time.time + wait.Seconds;
                        co.ResumeFrame = Time.frameCount + 1;
                        return;
                    case AsyncOperation op:
                        co.WaitOperation = op;
                        co.ResumeFrame = Time.frameCount + 1;
                        return;
                    case Coroutine other:
                        co.WaitCoroutine = other;
                        co.ResumeFrame = Time.frameCount + 1;
                        return;
                    default:
                        co.ResumeFrame = Time.frameCount + 1;
                        return;
                }
            }
            co.Done = true;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in Coroutines)
            {
                if (co.Owner == owner && (name == null || co.MethodName == name)) co.Done = true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + time, Repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            Invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method));

        // ---- serialized fields and Instantiate ----

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

        private static bool IsEngineType(Type t) => t.Assembly == typeof(Engine).Assembly;

        private static IEnumerable<FieldInfo> FieldsOf(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                                && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        private static bool IsSerializableClass(Type t) =>
            t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
            && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
            && !t.IsGenericType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        /// <summary>Gives unset serialized lists, arrays, strings and [Serializable] class fields their empty value, as Unity's loader does.</summary>
        public static void FillDefaults(object obj) => FillDefaults(obj, 0);

        private static void FillDefaults(object obj, int depth)
        {
            if (obj == null || IsEngineType(obj.GetType()) || depth > 8) return;
            foreach (var f in FieldsOf(obj.GetType()))
            {
                if (!IsSerialized(f) || f.GetValue(obj) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    var inner = Activator.CreateInstance(t, true);
                    FillDefaults(inner, depth + 1);
                    f.SetValue(obj, inner);
                }
            }
        }

        internal static Object Clone(Object original)
        {
            var sourceRoot = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>();
            var wasLoading = _loading;
            _loading = true;
            var root = CloneTree(sourceRoot.transform, null, map);
            root.name = sourceRoot.name + "(Clone)";
            root.transform.localPosition = sourceRoot.transform.position;
            root.transform.localRotation = sourceRoot.transform.rotation;
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
            }
            _loading = wasLoading;
            if (root.activeInHierarchy) Walk(root.transform, true);
            return (Object)map[original];
        }

        private static GameObject CloneTree(Transform source, Transform parent, Dictionary<object, object> map)
        {
            var src = source.gameObject;
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.ActiveSelf = src.ActiveSelf;
            map[src] = go;
            if (source is RectTransform) go.AddComponent<RectTransform>();
            var t = go.transform;
            t.localPosition = source.localPosition;
            t.localRotation = source.localRotation;
            t.localScale = source.localScale;
            if (parent != null)
            {
                t.ParentTransform = parent;
                parent.Children.Add(t);
            }
            map[source] = t;
            foreach (var c in src.ComponentList)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(go);
                go.ComponentList.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.Children) CloneTree(child, t, map);
            return go;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            if (src is Behaviour sb) ((Behaviour)dst).enabled = sb.enabled;
            foreach (var f in FieldsOf(src.GetType()))
            {
                if (f.IsStatic || f.IsInitOnly && !IsEngineType(f.DeclaringType)) continue;
                if (!IsEngineType(f.DeclaringType) && !IsSerialized(f)) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, IsEngineType(f.DeclaringType), map));
            }
        }

        private static object CopyValue(object value, Type type, bool engineField, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var clone) ? clone : o;
                case string _:
                case Delegate _:
                    return value;
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), null, engineField, map), i);
                    return copy;
                case IList list when IsList(value.GetType()):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(CopyValue(item, null, engineField, map));
                    return newList;
            }
            var t = value.GetType();
            if (t.IsValueType || t.IsEnum) return value;
            if (IsSerializableClass(t) || engineField && t.IsClass && !(value is IEnumerable) &&
                t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                // Unity copies serialized data into the clone; a stand-in's own state objects start fresh.
                var inner = Activator.CreateInstance(t, true);
                if (!engineField) CopyFields(value, inner, map);
                return inner;
            }
            return value;
        }
    }
}
