// Stand-in for the Unity engine's object model and player loop (UnityEngine): not Unity, only the
// members that the game's scripts call, so that they run outside the engine. The host drives the
// frames through Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Deferred to the end of the frame, or to the frame after the delay.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject can be destroyed here, and any other object fails the cast;
            // Unity's Destroy also takes a component or an asset.
            Engine.Doomed.Add(new KeyValuePair<GameObject, double>((GameObject)obj, Engine.Now + t));
        }

        public static GameObject Instantiate(GameObject original)
        {
            // Only this object's components are copied, not its children, and the clone is always
            // active; Unity copies the whole hierarchy and keeps the active state.
            return original.Clone();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        internal virtual Object Copy()
        {
            return (Object)MemberwiseClone();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.activeSelf = true;
            // Every object gets a RectTransform here, where a GameObject made with new in Unity
            // gets a plain Transform.
            this.transform = this.AddComponent<RectTransform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; }

        public Transform transform { get; private set; }

        public void SetActive(bool value)
        {
            this.activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)this.AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds first the components that the type and its bases require and the object lacks.
        /// </summary>
        public Component AddComponent(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (RequireComponent required in t.GetCustomAttributes(typeof(RequireComponent), false))
                {
                    foreach (Type needed in required.Types.Where(n => this.GetComponent(n) == null))
                    {
                        this.AddComponent(needed);
                    }
                }
            }

            return this.Attach((Component)Activator.CreateInstance(type));
        }

        public T GetComponent<T>()
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return this.components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// A live, active copy of every component with its field values, Awake called as on a new one.
        /// </summary>
        internal GameObject Clone()
        {
            GameObject copy = new GameObject(this.name + "(Clone)");
            copy.components.Clear();
            foreach (Component component in this.components)
            {
                // MemberwiseClone is shallow, so fields referring to the original's objects still
                // point at them; Unity redirects references inside the copied hierarchy to the
                // copies.
                Component twin = (Component)component.Copy();
                if (component == this.transform)
                {
                    copy.transform = (Transform)twin;
                }
                copy.Attach(twin);
            }
            return copy;
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            this.components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                // Awake runs even on an inactive object, unlike Unity, which waits until it is
                // activated.
                behaviour.Send("Awake");
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// The player loop never reads enabled, so a disabled script still gets Update, OnGUI and
        /// coroutine steps, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component
    {
        private List<Transform> children = new List<Transform>();

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 eulerAngles;

        public Transform parent { get; private set; }

        public int childCount
        {
            get { return this.children.Count; }
        }

        public Transform GetChild(int index)
        {
            return this.children[index];
        }

        /// <summary>
        /// The child goes last among its new siblings, so it is drawn above them.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (this.parent != null)
            {
                this.parent.children.Remove(this);
            }
            this.parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            this.eulerAngles = new Vector3(this.eulerAngles.x + eulers.x, this.eulerAngles.y + eulers.y, (this.eulerAngles.z + eulers.z) % 360);
        }

        internal override Object Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parent = null;
            return copy;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(params Type[] types)
        {
            this.Types = types;
        }

        public Type[] Types { get; private set; }
    }

    public sealed class Coroutine
    {
        internal IEnumerator Routine;
        internal string Name;
        internal int ResumeFrame;
        internal double ResumeAt;
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class WaitForSecondsRealtime
    {
        public WaitForSecondsRealtime(float time)
        {
            this.Seconds = time;
        }

        internal float Seconds { get; private set; }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
        private List<Coroutine> coroutines = new List<Coroutine>();
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return this.Run(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return this.Run((IEnumerator)this.Message(methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            this.coroutines.RemoveAll(c => c.Name == methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            this.coroutines.Remove(routine);
        }

        /// <summary>
        /// Calls a message method, public or private, when the script has it; an exception is logged
        /// and the frame goes on, as in Unity.
        /// </summary>
        internal void Send(string methodName)
        {
            MethodInfo method = this.Message(methodName);
            try
            {
                if (method != null)
                {
                    method.Invoke(this, null);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal void StepCoroutines()
        {
            foreach (Coroutine c in this.coroutines.ToList())
            {
                if (this.coroutines.Contains(c) && c.ResumeFrame <= Engine.FrameCount && c.ResumeAt <= Engine.Now)
                {
                    this.Step(c);
                }
            }
        }

        internal override Object Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.coroutines = new List<Coroutine>();
            return copy;
        }

        private MethodInfo Message(string methodName)
        {
            string key = this.GetType().FullName + "." + methodName;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            return method;
        }

        private Coroutine Run(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { Routine = routine, Name = methodName };
            this.coroutines.Add(c);
            this.Step(c);
            return c;
        }

        private void Step(Coroutine c)
        {
            bool running;
            try
            {
                running = c.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                running = false;
            }
            if (!running)
            {
                this.coroutines.Remove(c);
                return;
            }
            WaitForSecondsRealtime wait = c.Routine.Current as WaitForSecondsRealtime;
            // Any other yielded value resumes on the next frame; Unity resumes WaitForEndOfFrame
            // later in the same frame and waits for a nested coroutine to finish.
            c.ResumeFrame = Engine.FrameCount + 1;
            c.ResumeAt = wait != null ? Engine.Now + wait.Seconds : 0;
        }
    }

    /// <summary>
    /// The player loop, not a Unity type: the host calls Frame once a frame.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every live object, in the order made.
        /// </summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();

        internal static readonly List<KeyValuePair<GameObject, double>> Doomed = new List<KeyValuePair<GameObject, double>>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static double lastFrame;

        internal static int FrameCount { get; private set; }

        internal static double Now
        {
            get { return clock.Elapsed.TotalSeconds; }
        }

        /// <summary>
        /// Start for new scripts, then Update, coroutine steps, animations and OnGUI, then the
        /// destroys that are due.
        /// </summary>
        public static void Frame()
        {
            float deltaTime = (float)(Now - lastFrame);
            lastFrame = Now;
            FrameCount++;

            foreach (MonoBehaviour b in Behaviours().Where(b => !b.Started))
            {
                b.Started = true;
                b.Send("Start");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                b.Send("Update");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                b.StepCoroutines();
            }
            foreach (Animation a in Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Animation>()).Where(a => a != null).ToList())
            {
                a.Tick(deltaTime);
            }
            GUI.Drawn.Clear();
            foreach (MonoBehaviour b in Behaviours())
            {
                b.Send("OnGUI");
            }

            foreach (KeyValuePair<GameObject, double> due in Doomed.Where(d => d.Value <= Now).ToList())
            {
                Doomed.Remove(due);
                if (Objects.Remove(due.Key))
                {
                    // Only this object goes; its children stay in Objects and keep running,
                    // whereas Unity destroys them with it.
                    due.Key.transform.SetParent(null);
                    foreach (MonoBehaviour b in due.Key.components.OfType<MonoBehaviour>())
                    {
                        b.Send("OnDestroy");
                    }
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }
    }
}
