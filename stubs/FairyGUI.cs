/*
 * Stand-in for the FairyGUI plug-in: the UI objects, events, controllers and transitions the app uses, and a
 * UIPackage that builds views from the package view the app ships (src/Resources/<package>.json): each
 * component a tree of named objects, e.g. {"Main":{"type":"component","children":[{"name":"Query","type":"button"}]}}.
 * Nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);
    public delegate void ListItemRenderer(int index, GObject item);

    public class EventContext
    {
        public object data;
    }

    public class EventListener
    {
        private EventCallback1 callbacks;

        public void Set(EventCallback0 callback) { callbacks = context => callback(); }
        public void Set(EventCallback1 callback) { callbacks = callback; }
        public void Add(EventCallback1 callback) { callbacks += callback; }

        public void Call(object data = null)
        {
            if (callbacks != null) callbacks(new EventContext { data = data });
        }
    }

    public class NTexture { }

    public class GObject
    {
        public string name;
        public bool visible = true;
        public bool touchable = true;
        public GComponent parent;
        public virtual string text { get; set; } = string.Empty;

        public EventListener onClick { get; } = new EventListener();
        public GButton asButton { get { return this as GButton; } }
        public GComponent asCom { get { return this as GComponent; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GProgressBar asProgress { get { return this as GProgressBar; } }
        public GLoader asLoader { get { return this as GLoader; } }
    }

    public class GComponent : GObject
    {
        public readonly List<GObject> children = new List<GObject>();
        public readonly List<Controller> controllers = new List<Controller>();
        public readonly List<Transition> transitions = new List<Transition>();
        /// <summary>
        /// Fixed at 100 here, where FairyGUI's viewWidth follows the component's actual size.
        /// </summary>
        public float viewWidth = 100;

        public void AddChild(GObject child)
        {
            child.parent = this;
            children.Add(child);
        }

        /// <summary>
        /// Only clears the list here and leaves each child's parent set, while FairyGUI's
        /// RemoveChildren also detaches each child.
        /// </summary>
        public void RemoveChildren() { children.Clear(); }
        public GObject GetChild(string name) { return children.FirstOrDefault(c => c.name == name); }
        public GObject GetChildAt(int index) { return children[index]; }

        public GObject GetChildByPath(string path)
        {
            GObject found = this;
            foreach (string part in path.Split('.')) found = found?.asCom?.GetChild(part);
            return found;
        }

        public Controller GetController(string name) { return controllers.FirstOrDefault(c => c.name == name); }
        public Transition GetTransition(string name) { return transitions.FirstOrDefault(t => t.name == name); }
    }

    public class GButton : GComponent
    {
        public string title = string.Empty;
        public string icon;
        public override string text { get { return title; } set { title = value; } }

        // Only the pressed look; the click itself is fired when clickCall is true.
        public void FireClick(bool downEffect, bool clickCall = false)
        {
            if (clickCall) onClick.Call();
        }
    }

    public class GTextField : GObject { }
    public class GTextInput : GTextField { }
    public class GLoader : GObject { }

    public class GProgressBar : GComponent
    {
        public double value;
    }

    public class ScrollPane
    {
        public float posX;
        /// <summary>
        /// ani is ignored here and the position is set at once, where FairyGUI can scroll there
        /// with animation.
        /// </summary>
        public void SetPosX(float value, bool ani) { posX = value; }
    }

    // Items are made from defaultItem; an item's click selects it and raises onClickItem with the item as data.
    public class GList : GComponent
    {
        public string defaultItem;
        public ListItemRenderer itemRenderer;
        public int selectedIndex = -1;
        public readonly ScrollPane scrollPane = new ScrollPane();

        public EventListener onClickItem { get; } = new EventListener();

        public int numItems
        {
            get { return children.Count; }
            set
            {
                while (children.Count > value) children.RemoveAt(children.Count - 1);
                while (children.Count < value)
                {
                    GObject item = UIPackage.CreateObjectFromURL(defaultItem);
                    AddChild(item);
                    item.onClick.Add(context =>
                    {
                        selectedIndex = children.IndexOf(item);
                        onClickItem.Call(item);
                    });
                }
                if (selectedIndex >= value) selectedIndex = -1;
                for (int i = 0; i < value; i++) if (itemRenderer != null) itemRenderer(i, children[i]);
            }
        }
    }

    public class Controller
    {
        public string name;
        public int selectedIndex;
        /// <summary>
        /// Only stores the index here, while FairyGUI's controller also applies the page to its
        /// gears and raises its change event.
        /// </summary>
        public void SetSelectedIndex(int value) { selectedIndex = value; }
    }

    public class Transition
    {
        public string name;
        /// <summary>
        /// Prints the name here instead of playing anything, unlike FairyGUI's Transition.Play.
        /// </summary>
        public void Play() { Console.WriteLine("[ui] play " + name); }
    }

    public class GRoot : GComponent
    {
        public static GRoot inst { get; } = new GRoot { name = "GRoot" };
    }

    public class UIPackage
    {
        private static readonly Dictionary<string, JsonElement> packages = new Dictionary<string, JsonElement>();

        public static UIPackage AddPackage(string assetPath)
        {
            // Reads an embedded JSON resource named after the package, where FairyGUI loads the
            // package's binary description.
            using (var stream = typeof(UIPackage).Assembly.GetManifestResourceStream(assetPath + ".json"))
            {
                packages[assetPath] = JsonDocument.Parse(stream).RootElement.Clone();
            }
            return new UIPackage();
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            GObject view = Build(packages[pkgName].GetProperty(resName));
            view.name = resName;
            return view;
        }

        // ui://Package/Component
        public static GObject CreateObjectFromURL(string url)
        {
            string[] parts = url.Substring("ui://".Length).Split('/');
            return CreateObject(parts[0], parts[1]);
        }

        private static GObject Build(JsonElement node)
        {
            string type = node.TryGetProperty("type", out JsonElement t) ? t.GetString() : "image";
            GObject obj;
            switch (type)
            {
                case "component": obj = new GComponent(); break;
                case "button": obj = new GButton(); break;
                case "text": obj = new GTextField(); break;
                case "input": obj = new GTextInput(); break;
                case "progress": obj = new GProgressBar(); break;
                case "loader": obj = new GLoader(); break;
                case "list": obj = new GList { defaultItem = node.GetProperty("defaultItem").GetString() }; break;
                default: obj = new GObject(); break;
            }
            if (node.TryGetProperty("name", out JsonElement name)) obj.name = name.GetString();
            if (node.TryGetProperty("text", out JsonElement text)) obj.text = text.GetString();
            if (node.TryGetProperty("visible", out JsonElement visible)) obj.visible = visible.GetBoolean();
            GComponent com = obj as GComponent;
            if (com == null) return obj;
            if (node.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray()) com.AddChild(Build(child));
            }
            if (node.TryGetProperty("controllers", out JsonElement controllers))
            {
                foreach (JsonElement c in controllers.EnumerateArray()) com.controllers.Add(new Controller { name = c.GetString() });
            }
            if (node.TryGetProperty("transitions", out JsonElement transitions))
            {
                foreach (JsonElement c in transitions.EnumerateArray()) com.transitions.Add(new Transition { name = c.GetString() });
            }
            return com;
        }
    }
}
