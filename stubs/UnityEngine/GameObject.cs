// Stand-in for the Unity engine: GameObject, Component, Transform, Behaviour and MonoBehaviour with Unity's lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool prefab;
        internal bool persistent;
        internal bool awakeDone;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            _transform = rect ? new RectTransform() : new Transform();
            _transform.owner = this;
            components.Add(_transform);
            persistent = PlayerLoop.creatingPersistent;
            PlayerLoop.Register(this);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !destroyed && activeSelfValue && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentSilently(componentType);
            if (activeInHierarchy && !PlayerLoop.building)
            {
                awakeDone = true;
                c.Awaken();
                if (c is Behaviour b && b.enabled) b.CallEnable();
            }
            return c;
        }

        internal Component AddComponentSilently(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            if (typeof(Transform).IsAssignableFrom(type)) return type.IsInstanceOfType(_transform) ? _transform : null;
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (c is Collider2D collider) PlayerLoop.Colliders.Add(collider);
            if (c is Rigidbody2D body) PlayerLoop.Bodies.Add(body);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        /// <summary>
        /// This stub searches inactive objects too. Unity's GetComponentInChildren, by default,
        /// returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in _transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Inactive children are included here. Unity's GetComponentsInChildren leaves them out
        /// unless includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>(GetComponents<T>());
            foreach (Transform child in _transform.children) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return list.ToArray();
        }

        public void SetActive(bool value)
        {
            if (destroyed || value == activeSelfValue) return;
            bool wasActive = activeInHierarchy;
            activeSelfValue = value;
            if (wasActive && !activeInHierarchy) Deactivated();
            else if (!wasActive && activeInHierarchy) Activate();
        }

        /// <summary>Runs Awake (once) and OnEnable over the active part of this subtree.</summary>
        internal void Activate()
        {
            if (!activeInHierarchy || PlayerLoop.building) return;
            var list = new List<GameObject>();
            CollectActive(list);
            foreach (GameObject go in list)
            {
                if (go.awakeDone || !go.activeInHierarchy) continue;
                go.awakeDone = true;
                foreach (Component c in go.components.ToArray()) if (!go.destroyed && go.activeInHierarchy) c.Awaken();
            }
            foreach (GameObject go in list)
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && !b.destroyed && go.activeInHierarchy) b.CallEnable();
                }
            }
        }

        private void Deactivated()
        {
            var list = new List<GameObject>();
            CollectSubtree(list);
            foreach (GameObject go in list)
            {
                if (go != this && !go.activeSelfValue) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && b.enableCalled) b.CallDisable();
                    if (c is MonoBehaviour mb) PlayerLoop.StopAll(mb);
                }
            }
        }

        private void CollectActive(List<GameObject> list)
        {
            if (!activeSelfValue || destroyed) return;
            list.Add(this);
            foreach (Transform child in _transform.children.ToArray()) child.gameObject.CollectActive(list);
        }

        internal void CollectSubtree(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in _transform.children.ToArray()) child.gameObject.CollectSubtree(list);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) received |= Messages.Call(mb, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        /// <summary>
        /// Only plain names are compared here. Unity's Find treats a name containing '/' as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => PlayerLoop.AllObjects().FirstOrDefault(go => go.activeInHierarchy && go.name == name);

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array below. Unity throws a
        /// UnityException for a tag missing from its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.AllObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public bool CompareTag(string tag) => owner.tag == tag;
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        internal virtual void Awaken() { }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        [NonSerialized] internal bool enableCalled;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (owner == null || !owner.activeInHierarchy || this is MonoBehaviour mb && !mb.awoken) return;
                if (value) CallEnable();
                else if (enableCalled) CallDisable();
            }
        }

        public bool isActiveAndEnabled => _enabled && owner != null && owner.activeInHierarchy;

        internal virtual void CallEnable() { enableCalled = true; }
        internal virtual void CallDisable() { enableCalled = false; }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        [NonSerialized] internal Messages.Loop loop;

        internal override void Awaken()
        {
            if (awoken) return;
            awoken = true;
            loop = Messages.LoopOf(this);
            PlayerLoop.Track(this);
            Messages.Call(this, "Awake", null);
        }

        internal override void CallEnable()
        {
            base.CallEnable();
            Messages.Call(this, "OnEnable", null);
        }

        internal override void CallDisable()
        {
            base.CallDisable();
            Messages.Call(this, "OnDisable", null);
        }

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }

        public bool IsInvoking(string methodName) => PlayerLoop.IsInvoking(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Messages.Find(GetType(), methodName, 0).Invoke(this, null));

        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutine(this, routine); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.stopped = true; }

        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }

        public static void print(object message) { Debug.Log(message); }
    }

    /// <summary>Calls a script's methods by name, private ones too, as Unity's messages do.</summary>
    internal static class Messages
    {
        /// <summary>A script's per-frame methods, bound once.</summary>
        internal class Loop
        {
            public Action fixedUpdate;
            public Action update;
            public Action lateUpdate;
            public Action onGUI;
        }

        internal static Loop LoopOf(MonoBehaviour target) => new Loop
        {
            fixedUpdate = Bind(target, "FixedUpdate"),
            update = Bind(target, "Update"),
            lateUpdate = Bind(target, "LateUpdate"),
            onGUI = Bind(target, "OnGUI")
        };

        private static Action Bind(MonoBehaviour target, string name)
        {
            MethodInfo m = Find(target.GetType(), name, 0);
            return m == null || m.ReturnType != typeof(void) ? null : (Action)Delegate.CreateDelegate(typeof(Action), target, m);
        }

        private static readonly Dictionary<(Type, string, int), MethodInfo> Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (Cache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (parameters < 0 || x.GetParameters().Length == parameters));
            }
            Cache[key] = m;
            return m;
        }

        /// <summary>Calls the method with no argument, or with the value where it takes one; false if there is none.</summary>
        internal static bool Call(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = value == null ? Find(target.GetType(), name, 0) ?? Find(target.GetType(), name, 1) : Find(target.GetType(), name, 1) ?? Find(target.GetType(), name, 0);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                if (m.Invoke(target, args) is IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }
}
