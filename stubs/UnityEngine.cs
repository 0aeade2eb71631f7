// Stand-in for the Unity engine (namespace UnityEngine): only what src/ and the example call. The engine
// is not rebuilt; objects, components, activation, messages, coroutines and cloning behave as in the
// engine, while animation and fading only record what they were asked to do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Clones the GameObject tree and its components under the parent: serialized fields (public or
        /// [SerializeField], no delegates) are copied, references into the original tree point at the clone's
        /// own objects, and every other field keeps the fresh value its constructor gives.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool instantiateInWorldSpace)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Behaviour))
            {
                for (var type = pair.Key.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !typeof(Delegate).IsAssignableFrom(field.FieldType))
                        {
                            var value = field.GetValue(pair.Key);
                            field.SetValue(pair.Value, value is Object reference && map.TryGetValue(reference, out var copy) ? copy : value);
                        }
                    }
                }
            }

            clone.name = original.name + "(Clone)";
            clone.transform.parent = parent;
            if (clone.activeInHierarchy)
            {
                clone.Propagate(true);
            }

            return clone;
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name) { activeSelf = original.activeSelf };
            map[original] = clone;
            map[original.transform] = clone.transform;
            foreach (var component in original.components.OfType<Behaviour>())
            {
                map[component] = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
            }

            foreach (var child in original.transform.children)
            {
                CloneTree(child.gameObject, map).transform.parent = clone.transform;
            }

            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// On an active object the new component wakes and is enabled at once, as in the engine.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type));
            if (activeInHierarchy && component is Behaviour behaviour)
            {
                behaviour.Activate(true);
            }

            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Active objects only, as the engine's default.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }

            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Propagate(!was);
            }
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Tells the behaviours of this object and of its self-active children that they became active or
        /// inactive in the hierarchy.
        /// </summary>
        internal void Propagate(bool active)
        {
            foreach (var behaviour in components.OfType<Behaviour>().ToList())
            {
                behaviour.Activate(active);
            }

            foreach (var child in transform.children.Where(child => child.gameObject.activeSelf).ToList())
            {
                child.gameObject.Propagate(active);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool m_Enabled = true;
        private bool awoken;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    if (gameObject.activeInHierarchy)
                    {
                        CallMessage(value ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// Awake comes once, on the first activation, enabled or not; OnEnable and OnDisable only when enabled.
        /// </summary>
        internal virtual void Activate(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                CallMessage("Awake");
            }

            if (m_Enabled)
            {
                CallMessage(active ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Calls the most derived method of that name, private ones included, as the engine's messages do.
        /// </summary>
        internal void CallMessage(string methodName)
        {
            for (var type = GetType(); type != typeof(Behaviour); type = type.BaseType)
            {
                var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (method != null)
                {
                    method.Invoke(this, null);
                    return;
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once; Engine.Frame resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            coroutine.Resume();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.running.Remove(routine);
        }

        internal override void Activate(bool active)
        {
            base.Activate(active);
            if (!active)
            {
                Engine.running.RemoveAll(coroutine => coroutine.owner == this);
            }
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private float resumeTime;
        private int startFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// null waits for the next frame, WaitForSeconds for the first frame at or after its time.
        /// </summary>
        internal bool Due
        {
            get { return Time.frameCount > startFrame && Time.time >= resumeTime; }
        }

        internal void Resume()
        {
            Engine.running.Remove(this);
            if (routine.MoveNext())
            {
                startFrame = Time.frameCount;
                resumeTime = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f);
                Engine.running.Add(this);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>
    /// Blank placeholder art: a name and nothing to draw.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/{path}.txt from the build output, where the game's project copies its resources.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt"))) as T;
        }
    }

    /// <summary>
    /// Records its triggers instead of animating.
    /// </summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    /// <summary>
    /// Records that it plays instead of animating.
    /// </summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    /// <summary>
    /// The host's part of the engine: the player loop's frames and the event system's clicks.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();

        /// <summary>
        /// Advances time by one frame and resumes the coroutines whose wait is over.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (var coroutine in running.Where(coroutine => coroutine.Due).ToList())
            {
                if (running.Contains(coroutine))
                {
                    coroutine.Resume();
                }
            }
        }

        /// <summary>
        /// A pointer click on the object reaches its click handlers that are active and enabled.
        /// </summary>
        public static void Click(GameObject target)
        {
            foreach (var component in target.components.OfType<Behaviour>().Where(component => component.isActiveAndEnabled).ToList())
            {
                (component as EventSystems.IPointerClickHandler)?.OnPointerClick(new EventSystems.PointerEventData());
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Nothing is drawn; CrossFadeAlpha records the alpha it fades to.
    /// </summary>
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public readonly List<float> alphaFades = new List<float>();

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            alphaFades.Add(alpha);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }
}
