/*
 * Plays Unity's part: builds the scene MainController expects (its public fields, the tagged positions, the
 * image targets with their handlers) and runs frames and the commands a user gives:
 *   frames N | wait | send METHOD [ARG] | type NAME TEXT | click NAME | item LIST N
 *   track TARGET STATUS | touch OBJECT | web MESSAGE | show
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using FairyGUI;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

/// <summary>
/// Builds every object MainController's public fields point to, then Run drives the app one command
/// at a time, advancing frames only through Loop.Frame.
/// </summary>
public class HostScene
{
    public readonly GameObject Main;
    public readonly MainController Controller;

    public HostScene(string dataFolder, string serverUrl)
    {
        // GRoot.inst is static, so without clearing it, views from an earlier HostScene would stay
        // and Ui(name) could find them first.
        Loop.Reset();
        GRoot.inst.RemoveChildren();
        // ConstantValue builds its cache folders under this path, so the data folder is made
        // absolute and created before any of them is used.
        Application.persistentDataPath = Path.GetFullPath(dataFolder);
        Directory.CreateDirectory(Application.persistentDataPath);

        // Camera.main finds the camera by this tag, and Interactive and Touchs cast their tap rays
        // from it.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        Main = new GameObject("Main");
        MainController app = Controller = Main.AddComponent<MainController>();

        // Targets stand 10 units apart on x, from 0 to 80, so each has its own world position.
        app.ObjectTarget_white = Target("ObjectTarget_White", "GP_White1", 0, "White_Pos");
        app.ObjectTarget_black = Target("ObjectTarget_Black", "GP_Black1", 10, "Black_Pos");
        app.ObjectTarget_RedPacket = Target("ImageTarget_RedPackage", "RedPacket", 20, "RedPacket");
        app.ObjectTarget_RMB100 = Target("ImageTarget_RMB100", "RMB100", 30, "RMB100");
        app.ObjectTarget_RMB50 = Target("ImageTarget_RMB50", "RMB50", 40, "RMB50");
        app.ObjectTarget_RMB20 = Target("ImageTarget_RMB20", "RMB20", 50, "RMB20");
        app.ObjectTarget_RMB10 = Target("ImageTarget_RMB10", "RMB10", 60, "RMB10");
        app.ObjectTarget_Singapore50 = Target("ImageTarget_Singapore50", "Singapore50", 70, "Singapore_50");
        // The Singapore target gets no tagged child and no controller field; it only parents its
        // 3D text, TV, buttons, tips and progress bar.
        GameObject singapore = Target("ImageTarget_Singapore", "SINGAP", 80, null);

        app.Text3D_White = Child(app.ObjectTarget_white, "Text3D_White", 0, 2);
        app.Text3D_Black = Child(app.ObjectTarget_black, "Text3D_Black", 0, 2);
        app.Text3D_Singapore = Child(singapore, "Text3D_Singapore", 0, 2);
        foreach (GameObject text in new[] { app.Text3D_White, app.Text3D_Black, app.Text3D_Singapore }) text.AddComponent<VTextInterface>();

        app.Tv = Child(singapore, "TV", 0, 0);
        app.Tv.AddComponent<MeshRenderer>();
        app.vv = app.Tv.AddComponent<VideoPlayer>();
        // Touchs compares the raycast hit's object with these two, and
        // DelayDoAction.PreventDuplicateClicks disables the Collider it finds, so both need one.
        app.BtnA = Child(singapore, "ChangeTV", -3, -2);
        app.BtnB = Child(singapore, "Save", 3, -2);
        app.BtnA.AddComponent<BoxCollider>();
        app.BtnB.AddComponent<BoxCollider>();
        app.Tips = Child(singapore, "Tips", 0, 3);
        Child(app.Tips, "TipsText", 0, 0).AddComponent<TextMesh>();
        // Touchs writes the download percent into this TextMesh; it starts inactive, so Show
        // leaves it out until it is switched on.
        app.ProgressBar = Child(singapore, "ProgressBar", 0, 4);
        app.ProgressBar.AddComponent<TextMesh>();
        app.ProgressBar.SetActive(false);

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        // The array order is RecordBtn, PauseBtn, StopBtn, and each gets a Text child for its
        // label.
        app.Record_btn = new[] { "RecordBtn", "PauseBtn", "StopBtn" }.Select(name => Inactive(Child(canvas, name, 0, 0))).ToArray();
        foreach (GameObject button in app.Record_btn) Child(button, "Text", 0, 0).AddComponent<Text>();
        app.FlashLigth_btn = Inactive(Child(canvas, "FlashLight", 0, 0));
        app.FlashLigth_btn.AddComponent<Image>();
        // Index 0 is torch_off and 1 is torch_on; Show prints the sprite name an Image holds.
        app.FlashLight_sprite = new[] { new Sprite { name = "torch_off" }, new Sprite { name = "torch_on" } };
        app.Timer_text = Inactive(Child(canvas, "Timer", 0, 0));
        app.Timer_text.AddComponent<Text>();
        app.TestCamera = Inactive(Child(canvas, "TestCamera", 0, 0));
        app.RedPacket_obj = Inactive(Child(canvas, "RedPacket_obj", 0, 0));
        app.ShowText = Inactive(Child(canvas, "ShowText", 0, 0));
        app.ShowText.AddComponent<Image>();
        GameObject lines = Child(app.ShowText, "Lines", 0, 0);
        // There is one Text for each part of a wish, which GetNewYearWishes gives as three parts
        // joined by +.
        for (int i = 1; i <= 3; i++) Child(lines, "Line" + i, 0, 0).AddComponent<Text>();
        app.newyear_sprite = new[] { new Sprite { name = "wish_gold" }, new Sprite { name = "wish_red" }, new Sprite { name = "wish_pig" } };

        // As the native side does at start.
        Main.SendMessage("UnityOnline_Offine", "{\"variable\":\"0\",\"url\":\"" + serverUrl + "\"}");
    }

    /// <summary>
    /// The position is relative to the parent, with z always 0; returning the child lets callers
    /// chain AddComponent.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, float x, float y)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    private static GameObject Inactive(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    // An image target with its sound, animation and handler, and the tagged position models go to.
    private static GameObject Target(string name, string trackableName, float x, string positionTag)
    {
        GameObject target = new GameObject(name);
        target.transform.position = new Vector3(x, 0, 0);
        target.AddComponent<TrackableBehaviour>().TrackableName = trackableName;
        target.AddComponent<DefaultTrackableEventHandler>();
        // The clip is named after the trackable, so Show prints e.g. "sound RMB100_sound" while
        // that target's source plays.
        target.AddComponent<AudioSource>().clip = new AudioClip { name = trackableName + "_sound" };
        target.AddComponent<Animation>();
        if (positionTag != null) Child(target, positionTag, 0, 0).tag = positionTag;
        return target;
    }

    /// <summary>
    /// Splits into at most three words, the last kept whole: "type Input hello world" gives type,
    /// Input and "hello world". Blank lines and lines starting with # do nothing; a missing word or
    /// a bad number throws, and Program logs it and reads on.
    /// </summary>
    public void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string arg = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "frames":
                for (int i = int.Parse(arg); i > 0; i--) Loop.Frame();
                break;
            case "wait":
                Wait();
                break;
            case "send":
                // words[2] is the whole rest of the line, so JSON with spaces arrives intact; with
                // no argument the method gets null.
                Main.SendMessage(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "type":
                Ui(words[1]).text = words.Length > 2 ? words[2] : string.Empty;
                break;
            case "click":
                GObject obj = Ui(words[1]);
                // Fires only when the object and every ancestor are visible and the object is
                // touchable, so a button held off by DelayDoAction.PreventDuplicateClicks_Btn
                // prints the message instead.
                if (Shown(obj) && obj.touchable) obj.onClick.Call();
                else Console.WriteLine("[host] " + words[1] + " cannot be clicked now");
                break;
            case "item":
                ((GList)Ui(words[1])).GetChildAt(int.Parse(words[2])).onClick.Call();
                break;
            case "track":
                // Throws when no trackable has that name; the status is parsed by its enum member
                // name, case-sensitive.
                UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>().First(t => t.TrackableName == words[1]).SetStatus((TrackableBehaviour.Status)Enum.Parse(typeof(TrackableBehaviour.Status), words[2]));
                break;
            case "touch":
                // The mouse is placed at the object's world position, held for one frame and
                // released in the next, so the press and the release fall in separate frames.
                Input.mousePosition = GameObject.Find(arg).transform.position;
                Input.mouseHeld = true;
                Loop.Frame();
                Input.mouseHeld = false;
                Loop.Frame();
                break;
            case "web":
                // UniVebView is the name WebViewSingle.Inst gives the web view's object.
                GameObject.Find("UniVebView").GetComponent<UniWebView>().ReceiveMessage("uniwebview://" + arg);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("[host] unknown command: " + words[0]);
                break;
        }
    }

    // Frames until no request or download has been pending for a few frames (at most 10 s).
    private static void Wait()
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Stops after 5 frames in a row with nothing pending, or after 10000 ms; pending counts of
        // 2, 1, 0, 0, 0, 0, 0 run 7 frames.
        for (int idle = 0; idle < 5 && clock.ElapsedMilliseconds < 10000;)
        {
            idle = UnityWebRequest.pending == 0 ? idle + 1 : 0;
            Loop.Frame();
            // Sleeps only while a request is pending, which gives it time to progress between
            // frames.
            if (idle == 0) System.Threading.Thread.Sleep(5);
        }
    }

    /// <summary>
    /// Returns the first match anywhere under GRoot; an unknown name throws ArgumentException,
    /// which Program logs.
    /// </summary>
    public static GObject Ui(string name) { return Find(GRoot.inst, name) ?? throw new ArgumentException("no UI object " + name); }

    /// <summary>
    /// Depth-first: a child is checked before its own children, and an earlier sibling's whole
    /// subtree before the next sibling; visibility is not considered.
    /// </summary>
    private static GObject Find(GComponent parent, string name)
    {
        foreach (GObject child in parent.children)
        {
            if (child.name == name) return child;
            GObject found = child is GComponent com ? Find(com, name) : null;
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// One hidden ancestor hides the object; an object with no parent counts only its own flag.
    /// </summary>
    public static bool Shown(GObject obj)
    {
        for (; obj != null; obj = obj.parent) if (!obj.visible) return false;
        return true;
    }

    private static void Show()
    {
        Console.WriteLine("[ui]");
        ShowUi(GRoot.inst, "  ");
        Console.WriteLine("[scene]");
        foreach (Transform root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) ShowObject(root.gameObject, "  ");
    }

    private static void ShowUi(GComponent parent, string indent)
    {
        foreach (GObject child in parent.children.Where(c => c.visible))
        {
            string text = child is GButton button ? button.title : child.text;
            // A progress bar named Bar at value 40 prints "Bar: 40%"; an empty text prints the
            // name alone.
            if (child is GProgressBar bar) text = bar.value + "%";
            Console.WriteLine(indent + child.name + (string.IsNullOrEmpty(text) ? "" : ": " + text));
            if (child is GComponent com) ShowUi(com, indent + "  ");
        }
    }

    private static void ShowObject(GameObject obj, string indent)
    {
        // Returning on the object's own flag also leaves out all of its children.
        if (!obj.activeSelf) return;
        // Each component adds a piece only when it has something to show, always in this order; a
        // 3D text with a CRLF between A and B prints as "A|B".
        string state = string.Concat(
            obj.GetComponent<TextMesh>() is TextMesh mesh && !string.IsNullOrEmpty(mesh.text) ? " text \"" + mesh.text + "\"" : "",
            obj.GetComponent<Text>() is Text text && !string.IsNullOrEmpty(text.text) ? " text \"" + text.text + "\"" : "",
            obj.GetComponent<VTextInterface>() is VTextInterface v && !string.IsNullOrEmpty(v.RenderText) ? " 3D text \"" + v.RenderText.Replace("\r\n", "|") + "\"" : "",
            obj.GetComponent<Image>() is Image image && image.sprite != null ? " image " + image.sprite.name : "",
            obj.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying ? " sound " + audio.clip?.name : "",
            obj.GetComponent<Animation>() is Animation anim && anim.isPlaying ? " animation" : "",
            obj.GetComponent<Animator>() is Animator animator && animator.state != null ? " animator " + animator.state : "",
            obj.GetComponent<ParticleSystem>() is ParticleSystem effect && effect.isPlaying ? " effect" : "",
            obj.GetComponent<Renderer>() is Renderer renderer && renderer.enabled ? " shown" : "",
            obj.GetComponent<VideoPlayer>() is VideoPlayer video && video.isPlaying ? " video " + video.url : "");
        Console.WriteLine(indent + obj.name + state);
        for (int i = 0; i < obj.transform.childCount; i++) ShowObject(obj.transform.GetChild(i).gameObject, indent + "  ");
    }
}
