// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// components on objects, the life messages found by name, activation, destruction at the end of the frame.
// No rendering, physics or audio output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int instanceId = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        public override string ToString() => name + " (" + GetType().Name + ")";
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => instanceId;

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            if (t > 0f) { EngineLoop.Schedule(Time.time + t, () => Destroy(obj)); return; }
            EngineLoop.QueueDestroy(obj);
        }
        /// <summary>
        /// The allowDestroyingAssets flag is ignored here, and assets get no check at all, unlike
        /// Unity, which refuses to destroy an asset unless that flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { if (!IsNull(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.keptAcrossLoads = true;
        }

        public static T Instantiate<T>(T original, Transform parent = null, bool worldPositionStays = false) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
        /// <summary>
        /// worldPositionStays is never passed to the cloner, so it has no effect in this stub,
        /// unlike Unity, where it decides whether the clone keeps its world position or its local
        /// one under the new parent.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent = null, bool worldPositionStays = false)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return Cloner.CloneObject(go, parent);
            if (original is Component c)
            {
                var clone = Cloner.CloneObject(c.gameObject, parent);
                return clone.GetComponent(c.GetType());
            }
            var copy = (Object)original.MemberwiseClone();
            copy.GiveNewId();
            copy.name = original.name + "(Clone)";
            return copy;
        }
        internal void GiveNewId() { Unsafe.SetId(this, ++nextId); }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type, bool includeInactive = false) => FindObjectsOfType(type, includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            var found = new List<Object>();
            foreach (var go in EngineLoop.SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
                foreach (var c in go.components)
                    if (!IsNull(c) && type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }

        static class Unsafe
        {
            static readonly FieldInfo idField = typeof(Object).GetField(nameof(instanceId), BindingFlags.Instance | BindingFlags.NonPublic);
            public static void SetId(Object o, int id) => idField.SetValue(o, id);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keptAcrossLoads;
        internal bool isAsset;
        internal SceneManagement.Scene ownerScene;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset, bool rect)
        {
            this.name = name;
            isAsset = asset;
            AddComponentInternal(rect ? typeof(RectTransform) : typeof(Transform), false);
            if (!asset) { ownerScene = SceneManagement.SceneManager.GetActiveScene(); EngineLoop.Register(this); }
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset) return false;
                for (var t = transform; t != null; t = t.parentInternal)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) Life.HierarchyActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform)) return EnsureRectTransform();
            foreach (var rt in RequireComponent.Of(type)) if (GetComponent(rt) == null) AddComponent(rt);
            return AddComponentInternal(type, true);
        }
        internal RectTransform EnsureRectTransform()
        {
            if (components[0] is RectTransform r) return r;
            var old = transform;
            var rect = new RectTransform();
            rect.CopyFrom(old);
            rect.gameObjectRef = this;
            components[0] = rect;
            old.destroyed = true;
            return rect;
        }
        internal Component AddComponentInternal(Type type, bool runLife)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            if (runLife && !isAsset) Life.Added(c);
            return c;
        }

        static T As<T>(Component c) => c == null ? default : (T)(object)c;
        public T GetComponent<T>() => As<T>(GetComponent(typeof(T)));
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!IsNull(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => components.Where(c => !IsNull(c) && c is T).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => As<T>(GetComponentInChildren(typeof(T), includeInactive));
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var go in transform.Walk(includeInactive)) { var c = go.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.Walk(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        public T GetComponentInParent<T>() => As<T>(GetComponentInParent(typeof(T)));
        public Component GetComponentInParent(Type type)
        {
            // Inactive objects in the parent chain are searched too in this stub, unlike Unity,
            // whose GetComponentInParent without includeInactive skips components on inactive
            // objects.
            for (var t = transform; t != null; t = t.parentInternal) { var c = t.gameObject.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            // includeInactive is ignored, so every object up the chain is searched, where Unity
            // skips inactive ones unless it is true.
            for (var t = transform; t != null; t = t.parentInternal) l.AddRange(t.gameObject.GetComponents<T>());
            return l.ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool any = false;
            // Components get the message whether or not the object is active, unlike Unity, which
            // sends no message to an inactive object.
            foreach (var c in components.ToArray()) if (!IsNull(c)) any |= Life.Call(c, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        /// <summary>The message sent to every active object of the hierarchy (a scene's button calls it in the host's tables).</summary>
        public void BroadcastMessage(string methodName)
        {
            // No receiver is ever required here, so a message nobody handles logs nothing, unlike
            // Unity, whose BroadcastMessage requires a receiver by default and logs an error.
            foreach (var go in transform.Walk(false)) go.SendMessage(methodName, null, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            bool path = name.Contains('/');
            foreach (var go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (!path ? go.name == name : go.transform.PathEndsWith(name.TrimStart('/'), name.StartsWith("/"))) return go;
            }
            return null;
        }

        internal bool dying;
        internal override void DestroyNow()
        {
            if (destroyed) return;
            // As the engine does, the whole hierarchy is disabled before any part of it is destroyed.
            if (!dying && activeInHierarchy) Life.HierarchyActiveChanged(this, false);
            foreach (var g in transform.Walk(true)) g.dying = true;
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) if (!(c is Transform)) c.DestroyNow();
            transform.SetParentInternal(null);
            transform.destroyed = true;
            destroyed = true;
            EngineLoop.Unregister(this);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef?.transform;
        public override string name { get => gameObjectRef != null ? gameObjectRef.name : base.name; set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Destroying a Transform destroys its whole object in this stub, where Unity refuses
            // and logs an error saying to destroy the GameObject instead.
            if (this is Transform) { gameObject?.DestroyNow(); return; }
            Life.Removed(this);
            destroyed = true;
            gameObjectRef?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!destroyed && gameObject != null && gameObject.activeInHierarchy) Life.EnabledChanged(this, value);
            }
        }
        public bool isActiveAndEnabled => enabledFlag && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!isActiveAndEnabled)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartCoroutine(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Life.Find(GetType(), methodName, value == null ? 0 : 1);
            // A missing or non-iterator method, or an inactive or disabled behaviour, gives null
            // here with nothing logged, where Unity logs an error that the coroutine couldn't be
            // started.
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) return null;
            var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return isActiveAndEnabled ? EngineLoop.StartCoroutine(this, e, methodName) : null;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) => EngineLoop.StopCoroutines(this, c => c.MethodName == methodName);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, -1f);
        public void CancelInvoke(string methodName) => EngineLoop.CancelInvokes(this, methodName);
    }

    /// <summary>Calls the life messages (Awake, OnEnable, Start, OnDisable, OnDestroy) by name, as the engine does.</summary>
    internal static class Life
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static readonly HashSet<Component> awoken = new HashSet<Component>();
        internal static readonly HashSet<Component> started = new HashSet<Component>();
        internal static readonly List<Component> startPending = new List<Component>();
        internal static bool suspended;

        public static MethodInfo Find(Type type, string name, int args = -1)
        {
            var key = (type, name, args);
            if (cache.TryGetValue(key, out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && (args < 0 || x.GetParameters().Length == args || (args == 1 && x.GetParameters().Length == 0)));
            cache[key] = m;
            return m;
        }

        public static bool Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            var m = Find(c.GetType(), name, hasArg || arg != null ? 1 : 0);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                var result = m.Invoke(c, args);
                if (result is IEnumerator e && c is MonoBehaviour mb && mb.isActiveAndEnabled) EngineLoop.StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            return true;
        }

        static bool Lives(Component c) => c is MonoBehaviour;

        public static void Added(Component c)
        {
            if (suspended || !Lives(c) || !c.gameObject.activeInHierarchy) return;
            Awake(c);
            if (!c.destroyed && ((Behaviour)c).enabled) Enable(c);
        }

        static void Awake(Component c)
        {
            if (!awoken.Add(c)) return;
            Call(c, "Awake");
        }

        static void Enable(Component c)
        {
            Call(c, "OnEnable");
            if (!started.Contains(c) && !startPending.Contains(c)) startPending.Add(c);
        }

        public static void EnabledChanged(Behaviour b, bool on)
        {
            if (!Lives(b)) return;
            if (on) { Awake(b); Enable(b); }
            else Disable(b);
        }

        static void Disable(Component c)
        {
            Call(c, "OnDisable");
            if (c is MonoBehaviour mb) EngineLoop.StopCoroutines(mb, x => true);
        }

        public static void HierarchyActiveChanged(GameObject go, bool active)
        {
            if (suspended) return;
            var list = new List<GameObject>();
            Collect(go, list);
            if (active)
            {
                foreach (var g in list) foreach (var c in g.components.ToArray()) if (Lives(c) && !c.destroyed && g.activeInHierarchy) Awake(c);
                foreach (var g in list) foreach (var c in g.components.ToArray()) if (Lives(c) && !c.destroyed && g.activeInHierarchy && ((Behaviour)c).enabled) Enable(c);
            }
            else
                foreach (var g in list) foreach (var c in g.components.ToArray()) if (Lives(c) && !c.destroyed && ((Behaviour)c).enabled && awoken.Contains(c)) Disable(c);
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag) Collect(child.gameObject, list);
        }

        public static void Removed(Component c)
        {
            if (!Lives(c)) return;
            if (awoken.Contains(c))
            {
                if (((Behaviour)c).enabled && c.gameObject.activeInHierarchy && !c.gameObject.dying) Disable(c);
                Call(c, "OnDestroy");
            }
            awoken.Remove(c); started.Remove(c); startPending.Remove(c);
            EngineLoop.StopCoroutines((MonoBehaviour)c, x => true);
            EngineLoop.CancelInvokes((MonoBehaviour)c, null);
        }

        public static void RunStarts()
        {
            while (startPending.Count > 0)
            {
                var batch = startPending.ToArray();
                startPending.Clear();
                foreach (var c in batch)
                {
                    if (c.destroyed || !((Behaviour)c).isActiveAndEnabled || !started.Add(c)) continue;
                    Call(c, "Start");
                }
            }
        }
    }
}
