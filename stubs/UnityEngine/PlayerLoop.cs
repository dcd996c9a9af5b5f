// Stand-in for the Unity engine: the player loop (Start, FixedUpdate, physics, Update, Invoke, coroutines,
// animators, LateUpdate, OnGUI, end of frame, destroys, scene loads), one frame = fixedDeltaTime x timeScale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class PlayerLoop
    {
        internal static bool building;
        internal static bool creatingPersistent;
        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Invocation> Invokes = new List<Invocation>();
        private static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static readonly List<(Object obj, float time)> Destroys = new List<(Object, float)>();
        internal static readonly List<Animator> Animators = new List<Animator>();
        internal static readonly List<Collider2D> Colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> Bodies = new List<Rigidbody2D>();
        private static readonly List<MonoBehaviour> Unstarted = new List<MonoBehaviour>();
        internal static int pendingScene = -1;
        internal static AsyncOperation pendingOperation;

        private class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        internal static void Register(GameObject go) { Objects.Add(go); }

        internal static void Track(MonoBehaviour mb)
        {
            Behaviours.Add(mb);
            Unstarted.Add(mb);
        }

        /// <summary>Every object, prefabs too; the callers keep those active in the hierarchy, which a prefab's parts never are.</summary>
        internal static IReadOnlyList<GameObject> AllObjects() => Objects;

        internal static void Clear()
        {
            foreach (GameObject go in Objects.ToArray()) go.destroyed = true;
            Objects.Clear();
            Unstarted.Clear();
            Colliders.Clear();
            Bodies.Clear();
            Behaviours.Clear();
            Invokes.Clear();
            Coroutines.Clear();
            Destroys.Clear();
            Animators.Clear();
            pendingScene = -1;
            pendingOperation = null;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            Invokes.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            Invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method) => Invokes.Any(i => i.target == (object)target && (method == null || i.method == method));

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            Coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in Coroutines)
            {
                if (co.owner == (object)owner && co.stack.Contains(routine)) co.stopped = true;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in Coroutines)
            {
                if (co.owner == (object)owner) co.stopped = true;
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            StopCoroutines(owner);
            CancelInvoke(owner, null);
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> due)
        {
            foreach (Coroutine co in Coroutines.ToArray())
            {
                if (co.stopped || co.done || co.owner.destroyed) continue;
                if (due(co)) co.Advance();
            }
            Coroutines.RemoveAll(co => co.stopped || co.done || co.owner.destroyed);
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float time)
        {
            Destroys.Add((obj, time));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var subtree = new List<GameObject>();
                go.CollectSubtree(subtree);
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is Behaviour b && b.enableCalled && g.activeInHierarchy) b.CallDisable();
                    }
                }
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c is MonoBehaviour mb && mb.awoken) Messages.Call(mb, "OnDestroy", null);
                    }
                }
                go.transform.SetParent(null, true);
                foreach (GameObject g in subtree)
                {
                    foreach (Component c in g.components)
                    {
                        c.destroyed = true;
                        if (c is MonoBehaviour mb) StopAll(mb);
                    }
                    g.destroyed = true;
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Behaviour b && b.enableCalled && comp.gameObject.activeInHierarchy) b.CallDisable();
                if (comp is MonoBehaviour mb && mb.awoken) Messages.Call(mb, "OnDestroy", null);
                comp.destroyed = true;
                if (comp is MonoBehaviour m) StopAll(m);
                comp.gameObject.components.Remove(comp);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // ---- Frame ----

        private static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        private static void Call(Func<MonoBehaviour, Action> message)
        {
            foreach (MonoBehaviour mb in Behaviours.ToArray())
            {
                Action call = message(mb);
                if (call == null || !mb.started || !Runs(mb)) continue;
                try
                {
                    call();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour mb in Unstarted.ToArray())
            {
                if (Runs(mb))
                {
                    mb.started = true;
                    Unstarted.Remove(mb);
                    Messages.Call(mb, "Start", null);
                }
            }
            // Runs exactly one FixedUpdate and one physics step each frame when time runs, with
            // Time.deltaTime as the step. Unity instead runs FixedUpdate zero or more times per
            // frame, at fixedDeltaTime intervals, to keep pace with game time.
            if (Time.timeScale > 0f)
            {
                Call(mb => mb.loop.fixedUpdate);
                Physics2D.Step(Time.deltaTime);
                ResumeCoroutines(co => co.wait is WaitForFixedUpdate && Time.frameCount > co.yieldFrame);
            }
            Call(mb => mb.loop.update);
            foreach (Invocation inv in Invokes.ToArray())
            {
                if (!Invokes.Contains(inv) || inv.time > Time.time) continue;
                if (inv.target.destroyed)
                {
                    Invokes.Remove(inv);
                    continue;
                }
                if (inv.repeat > 0f) inv.time += inv.repeat;
                else Invokes.Remove(inv);
                Messages.Call(inv.target, inv.method, null);
            }
            ResumeCoroutines(co => co.IsDue());
            foreach (Animator animator in Animators.ToArray()) animator.Tick(Time.deltaTime);
            Call(mb => mb.loop.lateUpdate);
            Input.ReleaseForGUI();
            Call(mb => mb.loop.onGUI);
            Event.current = null;
            ResumeCoroutines(co => co.wait is WaitForEndOfFrame);
            if (Destroys.Count > 0)
            {
                foreach (var d in Destroys.ToArray())
                {
                    if (d.time > Time.time) continue;
                    Destroys.Remove(d);
                    DestroyNow(d.obj);
                }
                Prune();
            }
            Input.EndFrame();
            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = -1;
                pendingOperation = null;
                SceneManager.LoadNow(scene);
                if (op != null) op.isDone = true;
            }
        }

        /// <summary>Destroys every object of the current scene (prefabs and persistent objects stay).</summary>
        internal static void UnloadScene()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.persistent && !go.prefab) DestroyNow(go);
            }
            Prune();
        }

        /// <summary>Forgets what was destroyed.</summary>
        private static void Prune()
        {
            Objects.RemoveAll(go => go.destroyed);
            Behaviours.RemoveAll(mb => mb.destroyed);
            Unstarted.RemoveAll(mb => mb.destroyed);
            Colliders.RemoveAll(c => c.destroyed);
            Bodies.RemoveAll(b => b.destroyed);
            Destroys.RemoveAll(d => d.obj.destroyed);
        }

        /// <summary>Runs a builder with Awake and OnEnable held back until all of its objects stand, as a scene load does.</summary>
        internal static void Build(Action builder)
        {
            int first = Objects.Count;
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in Objects.Skip(first).ToArray())
            {
                if (!go.destroyed && go.transform.parent == null) go.Activate();
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;
        internal bool stopped;

        internal bool IsDue()
        {
            if (Time.frameCount <= yieldFrame) return false;
            switch (wait)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= resumeAt - 1e-5f;
                case Coroutine inner: return inner.done || inner.stopped;
                case AsyncOperation op: return op.isDone;
                case WaitForEndOfFrame _: return false;
                case WaitForFixedUpdate _: return false;
                default: return true;
            }
        }

        /// <summary>Runs the routine to its next yield; a nested IEnumerator runs at once, as in Unity.</summary>
        internal void Advance()
        {
            wait = null;
            while (stack.Count > 0 && !stopped)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = current;
                yieldFrame = Time.frameCount;
                if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }
}
