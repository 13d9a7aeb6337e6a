// Stand-in for Unity's legacy animation (UnityEngine.Animation): named clips with a length, events
// and at most one curve, the alpha of the object's graphic; not Unity, only the members that the
// game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        public float length;

        public List<AnimationEvent> events = new List<AnimationEvent>();

        /// <summary>
        /// The graphic's alpha at the clip's start and end, or null when the clip leaves it alone.
        /// </summary>
        public float[] alpha;
    }

    public sealed class AnimationEvent
    {
        public float time;

        public string functionName;
    }

    public sealed class AnimationState
    {
        public float speed = 1f;

        public float time;

        public string name;

        public AnimationClip clip;

        public bool enabled;

        internal bool Fresh;

        public float length
        {
            get { return this.clip.length; }
        }
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationClip clip;

        public AnimationState this[string name]
        {
            get { return this.states[name]; }
        }

        public bool isPlaying
        {
            get { return this.states.Values.Any(s => s.enabled); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            this.states[newName] = new AnimationState { clip = clip, name = newName };
        }

        public bool Play()
        {
            return this.Play(this.clip.name);
        }

        /// <summary>
        /// Plays from the state's time at its speed, stopping any other clip.
        /// </summary>
        public bool Play(string animation)
        {
            foreach (AnimationState state in this.states.Values)
            {
                state.enabled = state.name == animation;
                state.Fresh = state.enabled;
            }
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in this.states.Values)
            {
                state.enabled = false;
                state.time = 0;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.states.Values.GetEnumerator();
        }

        /// <summary>
        /// Moves the playing clip on; each event whose time is reached or passed, in either
        /// direction, is sent to every script of the object. Leaving 0..length ends the clip.
        /// </summary>
        internal void Tick(float deltaTime)
        {
            AnimationState state = this.states.Values.FirstOrDefault(s => s.enabled);
            if (state == null)
            {
                return;
            }
            float from = state.time, to = from + deltaTime * state.speed;
            bool fresh = state.Fresh;
            state.Fresh = false;
            state.time = to;

            Graphic graphic = this.GetComponent<Graphic>();
            if (state.clip.alpha != null && graphic != null && state.length > 0)
            {
                float t = System.Math.Clamp(to / state.length, 0, 1);
                graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, state.clip.alpha[0] + (state.clip.alpha[1] - state.clip.alpha[0]) * t);
            }

            foreach (AnimationEvent e in state.clip.events)
            {
                bool reached = state.speed >= 0
                    ? (e.time > from || fresh && e.time == from) && e.time <= to
                    : (e.time < from || fresh && e.time == from) && e.time >= to;
                if (reached)
                {
                    foreach (MonoBehaviour behaviour in this.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        behaviour.Send(e.functionName);
                    }
                }
            }

            if (state.enabled && (to < 0 || to > state.length))
            {
                state.enabled = false;
                state.time = 0;
            }
        }

        internal override Object Copy()
        {
            Animation copy = (Animation)base.Copy();
            copy.states = new Dictionary<string, AnimationState>();
            foreach (AnimationState state in this.states.Values)
            {
                copy.AddClip(state.clip, state.name);
            }
            return copy;
        }
    }
}
