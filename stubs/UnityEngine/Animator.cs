// Stand-in for the Unity engine: the Animator. The host gives a controller of states, each entered by a trigger
// (or while a condition on the parameters holds), with a tag, a length and animation events; after its length
// the default state (the first) returns. Events call their method on the GameObject at their time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public int intParameter;
        public float floatParameter;
        public string stringParameter;
        public Object objectReferenceParameter;

        public AnimationEvent() { }

        public AnimationEvent(string functionName, float time)
        {
            this.functionName = functionName;
            this.time = time;
        }
    }

    public class AnimatorState
    {
        public string name;
        public string trigger;
        public string tag = "";
        public float length;
        public bool loop;
        public Func<Animator, bool> when;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();

        /// <summary>Adds a state; the first one added is the default state. Host-side: Unity builds these in its editor.</summary>
        public RuntimeAnimatorController AddState(string name, string trigger, string tag, float length, params AnimationEvent[] events)
        {
            states.Add(new AnimatorState { name = name, trigger = trigger, tag = tag ?? "", length = length, events = events.ToList() });
            return this;
        }

        /// <summary>Adds a state entered from the default state while the condition holds.</summary>
        public RuntimeAnimatorController AddConditionState(string name, string tag, Func<Animator, bool> when, params AnimationEvent[] events)
        {
            states.Add(new AnimatorState { name = name, tag = tag ?? "", when = when, loop = true, events = events.ToList() });
            return this;
        }
    }

    public struct AnimatorStateInfo
    {
        internal AnimatorState state;
        internal float time;

        public bool IsTag(string tag) => state != null && state.tag == tag;
        public bool IsName(string name) => state != null && state.name == name;
        public float length => state?.length ?? 0f;
        public float normalizedTime => state == null || state.length <= 0f ? 0f : time / state.length;
        public int tagHash => Animator.StringToHash(state?.tag ?? "");
        public int shortNameHash => Animator.StringToHash(state?.name ?? "");
    }

    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController _controller;
        [NonSerialized] private Dictionary<int, object> _parameters = new Dictionary<int, object>();
        [NonSerialized] private HashSet<int> _triggers = new HashSet<int>();
        [NonSerialized] private AnimatorState _state;
        [NonSerialized] private float _time;
        [NonSerialized] private bool _registered;

        public float speed { get; set; } = 1f;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return _controller; }
            set
            {
                _controller = value;
                Enter(value?.states.FirstOrDefault());
            }
        }

        public bool isInitialized => _controller != null && isActiveAndEnabled;

        internal override void Awaken()
        {
            if (_registered) return;
            _registered = true;
            PlayerLoop.Animators.Add(this);
            if (_state == null) Enter(_controller?.states.FirstOrDefault());
        }

        /// <summary>A hash that is the same in every run (FNV-1a).</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char ch in name) hash = (hash ^ ch) * 16777619;
                return (int)hash;
            }
        }

        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { _triggers.Add(id); }
        public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
        public void ResetTrigger(int id) { _triggers.Remove(id); }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { _parameters[id] = value; }
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => _parameters.TryGetValue(id, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { _parameters[id] = value; }
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => _parameters.TryGetValue(id, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { _parameters[id] = value; }
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => _parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;

        /// <summary>
        /// The layer index is ignored and the stub's single state is returned; Unity reports the
        /// state of the requested layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = _state, time = _time };

        public void Play(string stateName) { Enter(_controller?.states.FirstOrDefault(s => s.name == stateName)); }

        private void Enter(AnimatorState state)
        {
            _state = state;
            _time = 0f;
            if (state != null && isActiveAndEnabled) Fire(-1f, 0f);
        }

        private void Fire(float from, float to)
        {
            foreach (AnimationEvent e in _state.events.ToArray())
            {
                if (e.time > from && e.time <= to)
                {
                    // Only the object or string parameter is ever passed here. Unity passes the
                    // parameter matching the receiving method's type, so an int or float event
                    // parameter arrives in Unity but not in this stub.
                    object arg = e.objectReferenceParameter ?? (object)e.stringParameter;
                    gameObject.SendMessage(e.functionName, arg, SendMessageOptions.DontRequireReceiver);
                    if (destroyed || _state == null) return;
                }
            }
        }

        internal void Tick(float dt)
        {
            if (destroyed)
            {
                PlayerLoop.Animators.Remove(this);
                return;
            }
            if (_controller == null || !isActiveAndEnabled) return;
            AnimatorState next = _controller.states.FirstOrDefault(s => s.trigger != null && _triggers.Contains(StringToHash(s.trigger)));
            if (next != null)
            {
                _triggers.Remove(StringToHash(next.trigger));
                Enter(next);
                return;
            }
            AnimatorState first = _controller.states.FirstOrDefault();
            if (_state == first)
            {
                AnimatorState conditional = _controller.states.FirstOrDefault(s => s.when != null && s.when(this));
                if (conditional != null)
                {
                    Enter(conditional);
                    return;
                }
            }
            else if (_state != null && _state.when != null && !_state.when(this))
            {
                Enter(first);
                return;
            }
            if (_state == null) return;
            float before = _time;
            _time += dt * speed;
            Fire(before, _time);
            if (destroyed || _state == null || _state.length <= 0f || _time < _state.length) return;
            if (_state.loop)
            {
                // A looping state's time wraps back below its length, so normalizedTime stays
                // under 1 here. In Unity it keeps growing past 1, counting the loops.
                _time -= _state.length;
                Fire(-1f, _time);
            }
            else
            {
                Enter(first);
            }
        }
    }
}
