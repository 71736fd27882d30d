/*
 * Stand-in for the rest of the engine that src/ calls: the simulated clock (Time), the console log
 * (Debug), Application, Screen, SystemInfo, Input (no keys), Resources (blank placeholders named
 * by their path), the attributes, and the components that have nothing to draw or play here
 * (Camera, Renderer, Material, Animator, AudioSource, ...). NavMeshAgent plans the straight path to
 * a destination; whoever moves the object walks it.
 */
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float step)
        {
            ++frameCount;
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Debug
    {
        /// <summary>Where the log goes; the console unless a host points it elsewhere.</summary>
        public static Action<string> Output = Console.WriteLine;

        public static void Log(object message) { Output("[Log] " + message); }
        public static void LogWarning(object message) { Output("[Warning] " + message); }
        public static void LogError(object message) { Output("[Error] " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
    }

    public enum RuntimePlatform { Android = 11 }

    public enum SystemLanguage { English = 10, Korean = 23 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>The device's language; whoever hosts the stand-in says which.</summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Korean;
        public static bool isQuitting { get; private set; }
        public static string lastOpenedURL { get; private set; }

        public static void Quit()
        {
            isQuitting = true;
            Debug.Log("Application.Quit");
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("Application.OpenURL " + url);
        }

        /// <summary>Loads the scene at the end of the frame, as the engine does.</summary>
        public static void LoadLevel(string name) { PlayerLoop.LoadScene(name); }

        internal static void Reset()
        {
            isQuitting = false;
            lastOpenedURL = null;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public static class SystemInfo
    {
        /// <summary>The device's id; whoever hosts the stand-in says which device it is.</summary>
        public static string deviceUniqueIdentifier { get; set; } = string.Empty;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>No touch screen or keys here: no key is ever released.</summary>
    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return false; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return PlayerLoop.Load(path); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Material(Shader shader) { }
        public Color color { get; set; } = Color.white;
    }

    public class RenderTexture : Object
    {
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material(null);
    }

    public class SpriteRenderer : Renderer
    {
    }

    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        public DepthTextureMode depthTextureMode { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }
        public void Stop() { }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }

    public class NavMeshAgent : Behaviour
    {
        /// <summary>The straight line from where the agent stands to the target.</summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            path.corners = new[] { transform.position, targetPosition };
            return true;
        }
    }
}
