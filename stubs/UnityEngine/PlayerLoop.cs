/*
 * Stand-in for the engine's player loop, which the real engine runs and this one leaves to whoever
 * hosts it (Frame). Each frame advances a fixed simulated time step, calls Start once before a
 * behaviour's first Update, then Update, resumes coroutines, calls LateUpdate, and at
 * the end of the frame carries out destroys and a pending scene load. An exception in a message is
 * logged and recorded in Errors, and the loop goes on, as the engine does.
 *
 * Scenes are the table that the host fills (Scenes): loading one destroys every object not kept by
 * DontDestroyOnLoad and creates the scene's root objects. Serialized references that a scene object
 * or a placeholder leaves null are filled, once and without cycles, with blank placeholders of the
 * field's type named after the field. Placeholders of the project's own behaviours that a scene
 * object refers to start inactive, as the panels it shows on demand do; the rest start active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SceneDefinition
    {
        public List<KeyValuePair<string, Type[]>> m_roots = new List<KeyValuePair<string, Type[]>>();
        public Action m_setup;
    }

    public static class PlayerLoop
    {
        /// <summary>Scene name -> root objects (name and components) and the scene's own settings.</summary>
        public static Dictionary<string, SceneDefinition> Scenes = new Dictionary<string, SceneDefinition>();
        public static float StepSeconds = 1f / 30f;
        /// <summary>Array fields are filled with this many placeholders: six, the equip slots.</summary>
        public static int PlaceholderArrayLength = 6;
        public static List<string> Errors = new List<string>();

        static List<GameObject> s_objects = new List<GameObject>();
        static List<MonoBehaviour> s_pendingAwake;
        static List<Object> s_pendingDestroy = new List<Object>();
        static List<KeyValuePair<Object, float>> s_delayedDestroy = new List<KeyValuePair<Object, float>>();
        static string s_pendingScene;
        static List<Coroutine> s_coroutines = new List<Coroutine>();
        static Dictionary<string, GameObject> s_resources = new Dictionary<string, GameObject>();
        static Dictionary<Tuple<Type, string, int>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

        /// <summary>Drops every object (which then equals null), coroutine and scene, and starts the clock again.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) c.m_destroyed = true;
            }
            s_objects.Clear();
            s_pendingDestroy.Clear();
            s_delayedDestroy.Clear();
            s_coroutines.Clear();
            s_resources.Clear();
            s_pendingScene = null;
            s_pendingAwake = null;
            Scenes.Clear();
            Errors.Clear();
            Time.Reset();
            Application.Reset();
        }

        internal static void Register(GameObject go) { s_objects.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return s_objects.Where(g => !g.m_destroyed).ToList(); }

        internal static IEnumerable<Component> ActiveComponents()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_components).Where(c => !c.m_destroyed).ToList();
        }

        public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

        public static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        //
        // messages
        //

        static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            var key = Tuple.Create(type, name, argumentCount);
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argumentCount && !m.ContainsGenericParameters);
                if (found != null) break;
            }
            s_methods[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour target, string name)
        {
            MethodInfo method = FindMethod(target.GetType(), name, 0);
            if (method != null) Invoke(target, method, null);
        }

        internal static void Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo method = FindMethod(target.GetType(), name, 1);
            if (method != null && (value == null ? !method.GetParameters()[0].ParameterType.IsValueType : method.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                Invoke(target, method, new[] { value });
                return;
            }
            method = FindMethod(target.GetType(), name, 0);
            if (method != null) Invoke(target, method, null);
        }

        static object Invoke(object target, MethodInfo method, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e.ToString());
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        //
        // life cycle
        //

        internal static void ComponentAdded(Component component)
        {
            GameObject go = component.gameObject;
            if (go.m_placeholder || s_pendingAwake != null) FillReferences(component, new List<Type> { component.GetType() });

            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || go.m_asset) return;
            if (s_pendingAwake != null) s_pendingAwake.Add(behaviour);
            else if (go.activeInHierarchy) Enable(behaviour);
        }

        internal static void Awaken(MonoBehaviour behaviour)
        {
            if (!behaviour.m_awoken)
            {
                behaviour.m_awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            Awaken(behaviour);
            if (behaviour.m_enabled && !behaviour.m_destroyed && behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnEnable");
        }

        internal static void ChangeActive(GameObject root, Action change)
        {
            List<GameObject> tree = root.transform.Subtree().ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            change();
            for (int i = 0; i < tree.Count; ++i)
            {
                bool now = tree[i].activeInHierarchy;
                if (now && !before[i])
                {
                    foreach (MonoBehaviour m in tree[i].m_components.OfType<MonoBehaviour>().ToList())
                        if (tree[i].activeInHierarchy && !m.m_destroyed) Enable(m);
                }
                else if (!now && before[i])
                {
                    foreach (MonoBehaviour m in tree[i].m_components.OfType<MonoBehaviour>().ToList())
                    {
                        if (m.m_enabled && m.m_awoken && !m.m_destroyed) Call(m, "OnDisable");
                        StopAllCoroutines(m);
                    }
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !s_pendingDestroy.Contains(obj)) s_pendingDestroy.Add(obj);
        }

        internal static void Destroy(Object obj, float delay)
        {
            s_delayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component component = (Component)obj;
                if (component is MonoBehaviour m && m.m_awoken)
                {
                    if (m.m_enabled && component.gameObject.activeInHierarchy) Call(m, "OnDisable");
                    Call(m, "OnDestroy");
                    StopAllCoroutines(m);
                }
                component.m_destroyed = true;
                component.gameObject.m_components.Remove(component);
                return;
            }

            List<GameObject> tree = go.transform.Subtree().ToList();
            foreach (GameObject g in tree)
            {
                bool active = g.activeInHierarchy;
                foreach (MonoBehaviour m in g.m_components.OfType<MonoBehaviour>().ToList())
                {
                    if (!m.m_awoken) continue;
                    if (active && m.m_enabled) Call(m, "OnDisable");
                    Call(m, "OnDestroy");
                    StopAllCoroutines(m);
                }
            }
            go.transform.Detach();
            foreach (GameObject g in tree)
            {
                g.m_destroyed = true;
                foreach (Component c in g.m_components) c.m_destroyed = true;
                s_objects.Remove(g);
            }
        }

        internal static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.m_dontDestroyOnLoad = true;
        }

        //
        // scenes and assets
        //

        public static string LoadedScene { get; private set; } = string.Empty;

        internal static void LoadScene(string name) { s_pendingScene = name; }

        /// <summary>Loads a scene at once, as the engine loads the first one.</summary>
        public static void LoadSceneNow(string name)
        {
            SceneDefinition scene;
            if (!Scenes.TryGetValue(name, out scene))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }

            foreach (GameObject root in Roots().Where(g => !g.m_dontDestroyOnLoad).ToList()) DestroyNow(root);
            LoadedScene = name;
            Debug.Log("Loaded scene " + name);

            s_pendingAwake = new List<MonoBehaviour>();
            foreach (var root in scene.m_roots) new GameObject(root.Key, root.Value);
            if (scene.m_setup != null) scene.m_setup();
            List<MonoBehaviour> awake = s_pendingAwake;
            s_pendingAwake = null;
            foreach (MonoBehaviour m in awake)
                if (!m.m_awoken && !m.m_destroyed && m.gameObject.activeInHierarchy) Enable(m);
        }

        internal static GameObject Load(string path)
        {
            GameObject prefab;
            if (!s_resources.TryGetValue(path, out prefab))
            {
                prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
                prefab.m_placeholder = true;
                s_resources[path] = prefab;
            }
            return prefab;
        }

        static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsNotSerialized) return false;
            return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static bool IsReferenceType(Type type)
        {
            return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract);
        }

        static bool StartsActive(Type type)
        {
            return type == typeof(GameObject) || type == typeof(Transform) || type.Namespace == "UnityEngine"
                || typeof(UIRect).IsAssignableFrom(type) || typeof(UIWidgetContainer).IsAssignableFrom(type);
        }

        static void FillReferences(Component component, List<Type> chain)
        {
            foreach (FieldInfo field in SerializedFields(component.GetType()))
            {
                if (field.GetValue(component) != null) continue;
                Type type = field.FieldType;
                if (type.IsArray && IsReferenceType(type.GetElementType()) && !chain.Contains(type.GetElementType()))
                {
                    Array array = Array.CreateInstance(type.GetElementType(), PlaceholderArrayLength);
                    for (int i = 0; i < array.Length; ++i) array.SetValue(Placeholder(component, field.Name + i, type.GetElementType(), chain), i);
                    field.SetValue(component, array);
                }
                else if (IsReferenceType(type) && !chain.Contains(type))
                {
                    field.SetValue(component, Placeholder(component, field.Name, type, chain));
                }
            }
        }

        static object Placeholder(Component owner, string name, Type type, List<Type> chain)
        {
            GameObject go = new GameObject(name, false);
            go.m_placeholder = true;
            go.m_activeSelf = StartsActive(type) || owner.gameObject.m_placeholder;
            go.transform.SetParent(owner.transform, false);
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;

            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = go;
            go.m_components.Add(component);
            FillReferences(component, new List<Type>(chain) { type });
            if (component is MonoBehaviour m)
            {
                if (s_pendingAwake != null) s_pendingAwake.Add(m);
                else if (go.activeInHierarchy) Enable(m);
            }
            return component;
        }

        internal static GameObject Clone(GameObject source, Vector3? position = null, Quaternion? rotation = null)
        {
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;

            // Serialized values are copied by reference: arrays whose elements are not Object
            // subclasses, lists and serializable class instances end up shared between original
            // and clone, unlike Unity, which gives the clone its own copies. Only direct Object
            // references and arrays of Object subclasses are remapped to point inside the clone.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                foreach (FieldInfo field in SerializedFields(pair.Key.GetType()))
                    field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));

            foreach (GameObject g in clone.transform.Subtree().ToList())
                foreach (MonoBehaviour m in g.m_components.OfType<MonoBehaviour>().ToList())
                    if (g.activeInHierarchy && !m.m_destroyed) Enable(m);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.m_placeholder = source.m_placeholder;
            go.m_activeSelf = source.m_activeSelf;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (parent != null) go.transform.SetParent(parent, false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.m_components.Where(c => !(c is Transform) && !c.m_destroyed))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_children.ToList()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (value is Array array && value.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                Array copy = Array.CreateInstance(value.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; ++i) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        //
        // coroutines and invokes
        //

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine { m_owner = owner };
            coroutine.m_stack.Push(routine);
            s_coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        static void Step(Coroutine coroutine)
        {
            while (coroutine.m_stack.Count > 0)
            {
                IEnumerator top = coroutine.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); coroutine.m_stack.Clear(); break; }
                if (coroutine.m_done) return;
                if (!moved) { coroutine.m_stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { coroutine.m_stack.Push(nested); continue; }
                coroutine.m_waitFor = current;
                coroutine.m_waitFrame = Time.frameCount;
                coroutine.m_resumeTime = current is WaitForSeconds w ? Time.time + w.m_seconds : 0f;
                return;
            }
            coroutine.m_done = true;
            s_coroutines.Remove(coroutine);

            // Whoever waited on this coroutine goes on at once, as in the engine.
            foreach (Coroutine waiting in s_coroutines.Where(c => c.m_waitFor == coroutine && Time.frameCount > c.m_waitFrame).ToList())
                if (!waiting.m_done) Step(waiting);
        }

        static bool Ready(Coroutine coroutine)
        {
            if (Time.frameCount <= coroutine.m_waitFrame) return false;
            if (coroutine.m_waitFor is WaitForSeconds) return Time.time >= coroutine.m_resumeTime;
            if (coroutine.m_waitFor is Coroutine inner) return inner.m_done;
            // Any yielded value other than WaitForSeconds or a Coroutine (a nested IEnumerator is
            // pushed in Step) lets the routine go on in the next frame. A yielded AsyncOperation,
            // for instance, does not wait for the operation to finish as it would in Unity.
            return true;
        }

        internal static void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine == null) return;
            coroutine.m_stack.Clear();
            coroutine.m_done = true;
            s_coroutines.Remove(coroutine);

            // Whoever waited on this coroutine goes on at once, as in the engine.
            foreach (Coroutine waiting in s_coroutines.Where(c => c.m_waitFor == coroutine && Time.frameCount > c.m_waitFrame).ToList())
                if (!waiting.m_done) Step(waiting);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_coroutines.Where(c => c.m_owner == (object)owner).ToList()) StopCoroutine(c);
        }


        //
        // the frame
        //

        static List<MonoBehaviour> Running()
        {
            return ActiveComponents().OfType<MonoBehaviour>().Where(m => m.m_enabled).ToList();
        }

        static bool Alive(MonoBehaviour m) { return !m.m_destroyed && m.m_enabled && m.gameObject.activeInHierarchy; }

        /// <summary>Runs one frame of the player loop.</summary>
        public static void Frame()
        {
            Time.Advance(StepSeconds);

            for (int pass = 0; pass < 8; ++pass)
            {
                List<MonoBehaviour> starting = Running().Where(m => m.m_awoken && !m.m_started).ToList();
                if (starting.Count == 0) break;
                foreach (MonoBehaviour m in starting)
                {
                    if (!Alive(m) || m.m_started) continue;
                    m.m_started = true;
                    Call(m, "Start");
                }
            }

            // This loop never calls FixedUpdate, unlike Unity, which calls it on enabled
            // behaviours at the fixed physics rate before Update.
            foreach (MonoBehaviour m in Running()) if (m.m_started && Alive(m)) Call(m, "Update");

            foreach (Coroutine c in s_coroutines.ToList())
            {
                if (c.m_done || !s_coroutines.Contains(c)) continue;
                if (c.m_owner.m_destroyed || !c.m_owner.gameObject.activeInHierarchy) { StopCoroutine(c); continue; }
                if (Ready(c)) Step(c);
            }

            foreach (MonoBehaviour m in Running()) if (m.m_started && Alive(m)) Call(m, "LateUpdate");

            foreach (var delayed in s_delayedDestroy.Where(d => d.Value <= Time.time).ToList())
            {
                s_delayedDestroy.Remove(delayed);
                Destroy(delayed.Key);
            }

            while (s_pendingDestroy.Count > 0)
            {
                Object obj = s_pendingDestroy[0];
                s_pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }

            if (s_pendingScene != null)
            {
                string scene = s_pendingScene;
                s_pendingScene = null;
                LoadSceneNow(scene);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_waitFor;
        internal int m_waitFrame;
        internal float m_resumeTime;
        internal bool m_done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }
}
