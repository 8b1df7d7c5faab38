using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using FairyGUI;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the server stand-in on a free port and the app in a fresh scene, as the host does.
public abstract class AppTest : IDisposable
{
    protected const string Login = "send SendTokenToUnity {\"token\":\"t1\",\"userId\":\"u1\",\"latitude\":\"31.2\",\"longitude\":\"121.4\",\"city\":\"上海\",\"udid\":\"d1\"}";
    protected readonly string Data = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly AppServer server;
    protected HostScene App;

    protected AppTest()
    {
        Console.SetOut(output);
        ResetStatics();
        server = new AppServer(Path.Combine(AppContext.BaseDirectory, "data"), FreePort());
        server.Start();
        App = new HostScene(Data, ServerUrl);
    }

    // A new run of the app on the same data folder.
    protected void Restart(string serverUrl)
    {
        ResetStatics();
        App = new HostScene(Data, serverUrl);
    }

    protected string ServerUrl { get { return server.Url; } }
    protected string Output { get { return output.ToString(); } }
    protected static List<string> Calls { get { return AndroidJavaObject.calls; } }
    protected static GObject Ui(string name) { return HostScene.Ui(name); }
    protected static GameObject Find(string path) { return GameObject.Find(path); }
    protected static bool Shown(string name) { return HostScene.Shown(Ui(name)); }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines) App.Run(line);
    }

    // Starts the app and lets its first requests finish.
    protected void Start(params string[] more)
    {
        Run("frames 1", "wait");
        Run(more);
    }

    protected static int FreePort()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static readonly Dictionary<FieldInfo, object> initialStatics = typeof(MainController).Assembly.GetTypes()
        .Where(t => t.Namespace == null && !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsInitOnly && !f.IsLiteral)
        .ToDictionary(f => f, f => f.GetValue(null));

    // The app's statics, as a new process has them.
    private static void ResetStatics()
    {
        foreach (var field in initialStatics) field.Key.SetValue(null, field.Value);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public void Dispose()
    {
        Loop.Reset();
        server.Stop();
        Console.SetOut(console);
        if (Directory.Exists(Data)) Directory.Delete(Data, true);
    }
}
