// What the tests share: a game started as the player starts it (its own scenes and prefabs), with PlayerPrefs in a
// temporary folder, the params served from stubs/params by a local server, frames stepped without sleeping and the
// output kept in Log.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame : IDisposable
{
    public static readonly string ParamsFolder = FindParams();
    public static readonly string ParamsUrl = Serve();

    public readonly string Folder = Path.Combine(Path.GetTempPath(), "sudoku-test-" + Guid.NewGuid().ToString("N"));
    public readonly StringWriter Log = new StringWriter();
    public Session Session;

    /// <summary>
    /// A new app launch; prefs (key, value) are kept before it starts, as an earlier run left them. Without answered
    /// it does not wait for the params' answer.
    /// </summary>
    public static TestGame Start(int width = 750, int height = 1334, string paramsUrl = null, bool answered = true, params object[] prefs)
    {
        var game = new TestGame();
        Environment.SetEnvironmentVariable("DGPARAMS_URL", paramsUrl ?? ParamsUrl);
        EngineHost.Out = game.Log;
        EngineHost.PersistentDataPath = game.Folder;
        for (int i = 0; i < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is int) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
            else if (prefs[i + 1] is float) PlayerPrefs.SetFloat((string)prefs[i], (float)prefs[i + 1]);
            else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
        }
        game.Session = Session.Start(game.Folder, width, height);
        // The params come back on a thread: frames run until DGParamManager has logged them, then the Game scene.
        if (answered) game.WaitForParams();
        // The Game scene loads at 1 s and the leaf follows 0.6 s later.
        game.Session.Wait(Math.Max(0.1f, 1.8f - Time.realtimeSinceStartup));
        return game;
    }

    public void WaitForParams()
    {
        for (int i = 0; i < 500 && !Log.ToString().Contains("获取在线参数"); i++)
        {
            Session.Wait(1f / 60);
            Thread.Sleep(10);
        }
    }

    public void Run(params string[] commands)
    {
        foreach (string command in commands) Session.Run(command);
    }

    public void Wait(float seconds) { Session.Wait(seconds); }

    public string Show() { return Session.Show(); }

    public GameObject Find(string name) { return Session.Find(name); }

    public T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    public bool Active(string name) { return Find(name).activeInHierarchy; }

    /// <summary>Starts a new game of that mode (4, 6, 9) and difficulty (1-5 stars) from the menu.</summary>
    public void NewGame(int mode, int stars)
    {
        PlayerPrefs.SetInt("UserIsFirstPlayGame", 1);
        Run("tap Canvas/MenuPanel/Palace" + mode);
        Wait(0.5f);
        for (int i = 0; i < 5; i++) Run("tap Canvas/DifficultyPanel/Minus");
        for (int i = 1; i < stars; i++) Run("tap Canvas/DifficultyPanel/Add");
        Run("tap Canvas/DifficultyPanel/Play");
        Wait(2.5f);
    }

    /// <summary>A private field of a script, as the tests read the rules' inner state.</summary>
    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        EngineHost.Out = TextWriter.Null;
        try
        {
            Directory.Delete(Folder, true);
        }
        catch (IOException)
        {
        }
    }

    static string FindParams()
    {
        for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string candidate = Path.Combine(dir.FullName, "stubs", "params");
            if (Directory.Exists(candidate)) return candidate;
        }
        throw new DirectoryNotFoundException("stubs/params");
    }

    /// <summary>Serves stubs/params on 127.0.0.1, as `python3 -m http.server` does for the player.</summary>
    static string Serve()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string file = Path.Combine(ParamsFolder, context.Request.Url.AbsolutePath.TrimStart('/'));
                if (File.Exists(file))
                {
                    byte[] body = File.ReadAllBytes(file);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return "http://127.0.0.1:" + port + "/gameserver/app/v1/gameParam/YOUR_APP_ID";
    }
}
