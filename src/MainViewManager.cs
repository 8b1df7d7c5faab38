/*
 * Opens the app's FairyGUI package, puts its main view on the screen and keeps the objects MainController uses.
 */
using FairyGUI;

/// <summary>
/// Static handles into the main view; every field stays null until Inst runs, and another Inst call
/// replaces them with the new view's objects.
/// </summary>
public class MainViewManager
{
    public static GComponent MainView;

    public static GObject ScannerFrame;
    public static GObject Input_text;
    public static GObject Input;
    public static GObject Drop_Down;
    public static GObject Query;
    public static GObject Menu;
    public static GList Menu_list;
    public static GObject Back_btn;

    public static GObject ScannerFrame_First;
    public static GObject Scan_btn;
    public static GObject ScanWhat_btn;
    public static GObject ScanMore_btn;

    public static GObject ScannerFrame_Two;
    public static GList Model_list;

    public static GObject Tips_Interactive;
    public static GObject RMB_;
    public static Controller Isshowscanner;
    public static Transition Hit_Train;
    public static Transition Tip_Singapore;

    /// <summary>
    /// The package must hold a component named Main. Its objects are found by name, and dotted
    /// paths go down one level per part, so ScannerFrame.Input_text.Input is three levels down.
    /// </summary>
    public static void Inst(string package)
    {
        UIPackage.AddPackage(package);
        MainView = UIPackage.CreateObject(package, "Main").asCom;
        // Adding it to GRoot is what lets HostScene.Ui find these objects by name.
        GRoot.inst.AddChild(MainView);

        ScannerFrame = MainView.GetChild("ScannerFrame");
        Input_text = MainView.GetChildByPath("ScannerFrame.Input_text");
        Input = MainView.GetChildByPath("ScannerFrame.Input_text.Input");
        Drop_Down = MainView.GetChildByPath("ScannerFrame.Drop_Down");
        Query = MainView.GetChildByPath("ScannerFrame.Query");
        Menu = MainView.GetChildByPath("ScannerFrame.Menu");
        // This is an explicit cast: a missing object passes through as null, while an object there
        // that is not a list throws InvalidCastException.
        Menu_list = (GList)MainView.GetChildByPath("ScannerFrame.Menu.Menu_list");
        Back_btn = MainView.GetChildByPath("ScannerFrame.Back_btn");

        ScannerFrame_First = MainView.GetChild("ScannerFrame_First");
        Scan_btn = MainView.GetChildByPath("ScannerFrame_First.Scan_btn");
        ScanWhat_btn = MainView.GetChildByPath("ScannerFrame_First.ScanWhat_btn");
        ScanMore_btn = MainView.GetChildByPath("ScannerFrame_First.ScanMore_btn");

        ScannerFrame_Two = MainView.GetChild("ScannerFrame_Two");
        Model_list = (GList)MainView.GetChildByPath("ScannerFrame_Two.Model_list");

        Tips_Interactive = MainView.GetChild("Tips_Interactive");
        RMB_ = MainView.GetChild("RMB_");
        // The controller and both transitions are looked up on the main view itself, not on its
        // children.
        Isshowscanner = MainView.GetController("Isshowscanner");
        Hit_Train = MainView.GetTransition("Hit_Train");
        Tip_Singapore = MainView.GetTransition("Tip_Singapore");
    }
}
