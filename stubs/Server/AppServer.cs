/*
 * Stand-in for the app's server: an HttpListener on 127.0.0.1 (also named localhost) answering the paths the app's ModelRequest calls
 * and serving the files (bundles, music, videos, covers, the page of more experiences) of its data folder.
 * Passcode bindings are kept while it runs. "{base}" in its data stands for its own URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

public class AppServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly string dataFolder;
    private readonly Dictionary<string, string> holders = new Dictionary<string, string>();
    private readonly Random random = new Random();

    public string Url { get; }

    public AppServer(string dataFolder, int port)
    {
        this.dataFolder = dataFolder;
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Prefixes.Add("http://localhost:" + port + "/");
    }

    public void Start()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop() { listener.Close(); }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (Exception) { return; }
            try { Handle(context); }
            catch (Exception e) { Reply(context, 500, Encoding.UTF8.GetBytes(e.Message)); }
        }
    }

    private JsonNode Data(string file)
    {
        return JsonNode.Parse(File.ReadAllText(Path.Combine(dataFolder, file)).Replace("{base}", Url));
    }

    private void Handle(HttpListenerContext context)
    {
        var query = context.Request.QueryString;
        string path = context.Request.Url.AbsolutePath;
        switch (path)
        {
            case "/GetModelListData":
                Answer(context, 0, Data("models.json")[query["type"] ?? "0"]?.DeepClone() ?? new JsonArray());
                break;
            case "/GetRequestData":
                AnswerPasscode(context, query["password"] ?? "", query["userId"] ?? "");
                break;
            case "/GetBindCupData":
                JsonObject passcodes = Data("passcodes.json").AsObject();
                var held = new JsonArray();
                lock (holders)
                {
                    foreach (var pair in holders.Where(h => h.Value == query["userId"]))
                    {
                        held.Add(new JsonObject { ["name"] = passcodes[pair.Key]["text"].GetValue<string>(), ["password"] = pair.Key });
                    }
                }
                Answer(context, 0, held);
                break;
            case "/GetSingaporeData":
                Answer(context, 0, new JsonObject { ["videoAList"] = Data("videos.json") });
                break;
            case "/GetNewYearWishes":
                JsonArray wishes = Data("wishes.json")[query["type"] ?? ""]?.AsArray() ?? new JsonArray();
                if (wishes.Count == 0) Answer(context, 1002, null);
                else lock (random) Answer(context, 0, wishes[random.Next(wishes.Count)].DeepClone());
                break;
            default:
                string file = Path.GetFullPath(Path.Combine(dataFolder, "files", path.TrimStart('/')));
                if (file.StartsWith(Path.GetFullPath(dataFolder)) && File.Exists(file)) Reply(context, 200, File.ReadAllBytes(file));
                else Reply(context, 404, Encoding.UTF8.GetBytes("not found"));
                break;
        }
    }

    // An unknown passcode answers 1001; one nobody holds is bound to the asker ("0"); held by another: "1"; by the asker: "2".
    private void AnswerPasscode(HttpListenerContext context, string password, string userId)
    {
        JsonNode passcode = Data("passcodes.json")[password];
        if (passcode == null)
        {
            Answer(context, 1001, null);
            return;
        }
        string binding;
        lock (holders)
        {
            if (!holders.TryGetValue(password, out string holder))
            {
                holders[password] = userId;
                binding = "0";
            }
            else binding = holder == userId ? "2" : "1";
        }
        string modelId = passcode["model"].GetValue<string>();
        JsonNode model = Data("models.json").AsObject().SelectMany(list => list.Value.AsArray()).First(m => m["id"].GetValue<string>() == modelId).DeepClone();
        model["text"] = passcode["text"].GetValue<string>();
        model["content"] = passcode["content"].GetValue<string>();
        model["scanIsBinding"] = binding;
        Answer(context, 0, model);
    }

    private void Answer(HttpListenerContext context, int code, JsonNode data)
    {
        Reply(context, 200, Encoding.UTF8.GetBytes(new JsonObject { ["code"] = code, ["data"] = data }.ToJsonString()));
    }

    private static void Reply(HttpListenerContext context, int status, byte[] body)
    {
        context.Response.StatusCode = status;
        context.Response.ContentLength64 = body.Length;
        context.Response.OutputStream.Write(body, 0, body.Length);
        context.Response.Close();
    }
}
