/*
 * Stand-in for the Unity engine's object model: Object with its "destroyed equals null" test,
 * GameObject with its components and active state, Component, Behaviour and MonoBehaviour.
 * Message methods (Awake, OnEnable, Start, Update, OnClick, ...) are found by name, private ones
 * included, and called in the engine's order by PlayerLoop. Placeholders (what Resources.Load
 * gives and what fills empty references) answer GetComponent<T>() with a blank T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string m_name = string.Empty;
        public virtual string name { get { return m_name; } set { m_name = value ?? string.Empty; } }
        internal bool m_destroyed;

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = PlayerLoop.Clone(source);
            return original is Component c ? clone.GetComponent(c.GetType()) : clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject clone = PlayerLoop.Clone(source, position, rotation);
            return original is Component c ? clone.GetComponent(c.GetType()) : clone;
        }

        public static void Destroy(Object obj) { PlayerLoop.Destroy(obj); }
        public static void Destroy(Object obj, float t) { PlayerLoop.Destroy(obj, t); }
        public static void DestroyObject(Object obj) { PlayerLoop.Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj) { PlayerLoop.DontDestroyOnLoad(obj); }

        public static Object FindObjectOfType(Type type)
        {
            return PlayerLoop.ActiveComponents().FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T[] FindObjectsOfType<T>() where T : Object { return PlayerLoop.ActiveComponents().OfType<T>().ToArray(); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_placeholder;
        internal bool m_dontDestroyOnLoad;
        internal bool m_asset;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_components.Add(new Transform { m_gameObject = this });
            PlayerLoop.Register(this);
            foreach (Type type in components) AddComponent(type);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_components.Add(new Transform { m_gameObject = this });
            m_asset = asset;
            if (!asset) PlayerLoop.Register(this);
        }

        public Transform transform { get { return (Transform)m_components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || m_asset) return false;
                for (Transform t = transform; t != null; t = t.parent) if (!t.gameObject.m_activeSelf) return false;
                return true;
            }
        }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            PlayerLoop.ChangeActive(this, () => m_activeSelf = value);
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = this;
            m_components.Add(component);
            PlayerLoop.ComponentAdded(component);
            return component;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            // On a placeholder, a missing type other than Transform or an abstract type is added
            // and returned, where Unity's GetComponent gives null for a component the object does
            // not have.
            if (m_placeholder && !m_destroyed && !type.IsAbstract && typeof(Component).IsAssignableFrom(type) && type != typeof(Transform))
            {
                // As if it had been on the prefab: awake already, even where the object is now hidden.
                Component added = AddComponent(type);
                if (added is MonoBehaviour m && !m_asset) PlayerLoop.Awaken(m);
                return added;
            }
            return null;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(string type)
        {
            return m_components.FirstOrDefault(c => !c.m_destroyed && c.GetType().Name == type);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            return transform.Subtree().Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.m_components).Where(c => !c.m_destroyed).OfType<T>().ToArray();
        }

        /// <summary>
        /// The options argument is ignored: with RequireReceiver and no method of that name nothing
        /// is logged here, unlike Unity, which logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in m_components.ToList()) if (c is MonoBehaviour m) PlayerLoop.Send(m, methodName, value);
        }

        /// <summary>
        /// Options are ignored here as well, and only objects active in the hierarchy of the
        /// subtree receive the message.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour m in GetComponentsInChildren<MonoBehaviour>()) PlayerLoop.Send(m, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return PlayerLoop.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() where T : class { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.SendMessage(methodName, value, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_gameObject.BroadcastMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                bool active = m_gameObject != null && m_gameObject.activeInHierarchy;
                m_enabled = value;
                if (active && this is MonoBehaviour m)
                {
                    if (value) PlayerLoop.Enable(m); else PlayerLoop.Call(m, "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { PlayerLoop.StopAllCoroutines(this); }
        public static void print(object message) { Debug.Log(message); }
    }
}
