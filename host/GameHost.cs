/*
 * Does the engine's part for the game: starts the login and game server stand-ins on this machine
 * and points the clients at them, fills the scene table, loads the first scene and runs the
 * frames, and carries out the typed commands:
 *   wait <seconds>                   let the game run that long
 *   click <object> [message]         send the message (OnClick by default), as a touch would;
 *                                    "name#2" is the second active object of that name
 *   call <component> <method> [arg]  call a method, as a button wired in the scene would; the
 *                                    argument is a number, a word, or an object's name
 *   screen                           print each active label's object path and text
 *   quit
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using StandIn;
using UnityEngine;

public class GameHost : IDisposable
{
    public Accounts m_accounts = new Accounts();
    public LoginServerStandIn m_loginServer;
    public GameServerStandIn m_gameServer;
    NetworkManager m_network;

    public GameHost(string deviceID)
    {
        // The clients' socket callbacks run on the thread pool; enough threads keep them from
        // waiting behind the frame loop.
        int workers, ports;
        ThreadPool.GetMinThreads(out workers, out ports);
        ThreadPool.SetMinThreads(Math.Max(workers, 16), Math.Max(ports, 16));

        PlayerLoop.Reset();
        m_loginServer = new LoginServerStandIn(m_accounts);
        m_gameServer = new GameServerStandIn(m_accounts);
        VallaDor.NetClient.m_connectAddress = IPAddress.Loopback;
        VallaDor.NetClient.m_connectPorts[LoginServerStandIn.m_port] = m_loginServer.m_listenPort;
        VallaDor.NetClient.m_connectPorts[GameServerStandIn.m_port] = m_gameServer.m_listenPort;
        SystemInfo.deviceUniqueIdentifier = deviceID;
        GameScenes.Register();
        PlayerLoop.LoadSceneNow(GameScenes.m_firstScene);
    }

    public void Dispose()
    {
        NetworkManager network = UnityEngine.Object.FindObjectOfType<NetworkManager>();
        if (network != null)
        {
            network.m_loginNetClient.Disconnect();
            network.m_gameNetClient.Disconnect();
        }
        PlayerLoop.Reset();
        m_loginServer.Dispose();
        m_gameServer.Dispose();
    }

    /// <summary>
    /// One frame: the servers answer what reached them, then the engine runs a frame. While a
    /// client connects, or replies are on their way, the frame waits a little for the network, so
    /// the game's clock does not run ahead of it.
    /// </summary>
    public void Frame()
    {
        int sent = m_loginServer.m_sentCount + m_gameServer.m_sentCount;
        m_loginServer.Poll();
        m_gameServer.Poll();

        if (m_network == null)
            m_network = UnityEngine.Object.FindObjectOfType<NetworkManager>();
        bool connecting = m_network != null && (m_network.m_loginNetClient.m_state == LoginNetClient.State.CONNECTING
            || m_network.m_gameNetClient.m_state == GameNetClient.State.CONNECTING || m_network.m_gameNetClient.m_state == GameNetClient.State.GETINFO);
        Thread.Sleep(connecting || sent != m_loginServer.m_sentCount + m_gameServer.m_sentCount ? 5 : 1);

        PlayerLoop.Frame();
    }

    public void Wait(float seconds)
    {
        for (float time = 0; time < seconds && Application.isQuitting == false; time += PlayerLoop.StepSeconds)
        {
            Frame();
        }
    }

    /// <summary>Runs frames until the condition holds, for at most the seconds given.</summary>
    public bool WaitUntil(Func<bool> condition, float seconds = 120f)
    {
        for (float time = 0; time < seconds; time += PlayerLoop.StepSeconds)
        {
            if (condition())
                return true;
            Frame();
        }
        return condition();
    }

    public static GameObject FindActive(string name)
    {
        int index = 1;
        int mark = name.LastIndexOf('#');
        if (mark > 0 && int.TryParse(name.Substring(mark + 1), out index))
            name = name.Substring(0, mark);

        return PlayerLoop.Roots().SelectMany(g => g.GetComponentsInChildren<Transform>())
            .Select(t => t.gameObject).Where(g => g.name == name).Skip(index - 1).FirstOrDefault();
    }

    public void Click(string name, string message = "OnClick")
    {
        GameObject go = FindActive(name);
        if (go == null)
            throw new ArgumentException("No active object named " + name);
        go.SendMessage(message);
        Frame();
    }

    public object Call(string component, string method, string argument = null)
    {
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == component);
        if (target == null)
            throw new ArgumentException("No active " + component);

        MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (info == null)
            throw new ArgumentException(component + " has no " + method);

        object[] arguments = argument == null ? null : new[] { Convert(argument, info.GetParameters()[0].ParameterType) };
        object result = info.Invoke(target, arguments);
        Frame();
        return result;
    }

    static object Convert(string argument, Type type)
    {
        if (type == typeof(GameObject))
            return FindActive(argument);
        if (typeof(Component).IsAssignableFrom(type))
            return FindActive(argument).GetComponent(type);
        if (type.IsEnum)
            return Enum.Parse(type, argument);
        return System.Convert.ChangeType(argument, type);
    }

    /// <summary>Each active, non-empty label as "path: text", in scene order.</summary>
    public string Screen()
    {
        return string.Join("\n", PlayerLoop.Roots().SelectMany(g => g.GetComponentsInChildren<UILabel>())
            .Where(l => l.enabled && string.IsNullOrEmpty(l.text) == false)
            .Select(l => PlayerLoop.PathOf(l.transform) + ": " + l.text.Replace("\n", "\\n")));
    }

    /// <summary>Carries out one typed command; false once the host should stop.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;

        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(float.Parse(words[1]));
                    break;
                case "click":
                    Click(words[1], words.Length > 2 ? words[2] : "OnClick");
                    break;
                case "call":
                    string[] rest = words[2].Split(new[] { ' ' }, 2);
                    Call(words[1], rest[0], rest.Length > 1 ? rest[1] : null);
                    break;
                case "screen":
                    Console.WriteLine(Screen());
                    break;
                case "quit":
                    return false;
                default:
                    Console.WriteLine("commands: wait <seconds>, click <object> [message], call <component> <method> [argument], screen, quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Exception inner = e is TargetInvocationException ? e.InnerException : e;
            Console.WriteLine("! " + inner.GetType().Name + ": " + inner.Message);
        }

        return Application.isQuitting == false;
    }
}
