/*
 * Runs the AR scanning screen. It takes login data from the native side, asks the server for model
 * lists and passcode lookups, loads downloaded model bundles onto Vuforia image targets, and
 * records the screen through ShareREC. Start first calls InitalData, which prepares cache folders,
 * the cache version file, tagged anchors and the Android bridge, and then attaches the FairyGUI
 * button handlers. Update polls GetModelListByCode every frame; it shows or removes UI and models
 * as targets are found or lost. ShowCurrentModel and ShowNewYearModel place models through the two
 * LoadModel methods, which call AddInteractive according to the static Model_Type. Web view
 * messages can switch to the Loading scene.
 */
using cn.sharerec;
using FairyGUI;
using System; 
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

/// <summary>
/// Expects its public fields to be assigned in the Inspector. InitalData looks up objects tagged
/// White_Pos, Black_Pos, RedPacket, RMB100, RMB50, RMB20, RMB10 and Singapore_50 in the loaded
/// scene.
/// </summary>
public class MainController : MonoBehaviour
{

    #region  声明变量

    // 个人端  录制界面
    bool Flash_OnOff = false;

    // 个人端  菜单栏界面
    bool Menu_OnOff = false;

    // 录制部分  暂停或是继续显示图标状态
    bool RECORD_PAUSE_RESUME = false;

    // 录制部分  判断是录制开始或结束状态
    bool RECORD_ISSTART = false;


    // 录制部分  计时器 修饰符
    bool TIMER = false;

    //控制是否播放视频
    bool Singapore_ = false;

    //扫描到判断
    bool Scan_Hit = false;

    //是否显示扫描页面
    bool IsShowScan = false;

    /// <summary>
    /// True while the cup-scanning frame with the model list is in use. InitalData and the back
    /// button set it, and the scan button clears it. Every assignment here sets it opposite to
    /// IsPasscodeMode.
    /// </summary>
    bool IsModelListMode = false;

    /// <summary>
    /// True while the passcode scan frame is in use. GetModelListByCode then drives ScannerFrame
    /// instead of ScannerFrame_First and ScannerFrame_Two.
    /// </summary>
    bool IsPasscodeMode = false;

    /// <summary>
    /// Holds the loaded model's click value as a string. AddInteractive switches on it ("0" to "6")
    /// to choose an interaction component, and GetModelListByCode checks "2" and "3". It is static,
    /// so it keeps its last value across scene loads until the next model sets it.
    /// </summary>
    [HideInInspector]
    public static string Model_Type = "0";

    // 旅游类的 正反面文本
    public GameObject Text3D_White;
    /// <summary>
    /// The white, black and Singapore 3D texts all receive the same wrapped passcode content after
    /// a successful lookup. The back button clears only the white and black ones.
    /// </summary>
    public GameObject Text3D_Black;
    public GameObject Text3D_Singapore;

    // 进过系统处理压缩过的   滤镜图片
    public Sprite[] FlashLight_sprite;
    /// <summary>
    /// Index 0 is the record button, 1 pause/continue and 2 stop. Each button's first child carries
    /// a Text label, and InitalData indexes all three, so the array needs at least three entries.
    /// </summary>
    public GameObject[] Record_btn;
    /// <summary>
    /// Its Image shows FlashLight_sprite[0] while the torch is off and FlashLight_sprite[1] while
    /// it is on, so that array needs two sprites.
    /// </summary>
    public GameObject FlashLigth_btn;

    //录屏时显示的倒计时模块的总父级物体
    public GameObject Timer_text;

    #endregion

    #region 读取及展示 模型变量
    /// <summary>
    /// Anchors found by tag in InitalData. ShowCurrentModel overwrites their local transforms with
    /// values from the server, and new cup models are spawned at their world pose.
    /// </summary>
    private GameObject White_Pos;
    private GameObject Black_Pos;


    //压缩验证后 确定的模型列表和请求模型返回list
    private List<ModelProperty> list;
    //旅游模型列表
    private List<ModelProperty> ModelList;



    #endregion

    #region 个人端切换菜单栏逻辑变量

    //国内版的用户定位Value
    private string location;

    // 定位的 经纬度
    private string latitude_;
    private string longitude_ = string.Empty;

    //国内版的用户TokenValue、UserIdValue、UserUdid
    private static string TokenVaule;
    private static string UserIdValue;
    private static string UserUdid;
    /// <summary>
    /// Filled by the bound-key request behind the menu button and read by index in
    /// RenderListSecretKey.
    /// </summary>
    private List<SecretKey> KeysList;

    private bool IsShowBtn = false;

    //输入栏里的压缩验证值
    private string InputText = string.Empty;

    //上架审核页面的测试功能模块
    public GameObject TestCamera;

    //显示提示文本的父级物体
    public GameObject ShowText;

    //新春模块的红包父级物体
    public GameObject RedPacket_obj;
    #endregion

    #region 与苹果通信
    private static UniWebView mUniWebView;

    #endregion
    #region 与安卓通信
    /// <summary>
    /// Handles to the current Android activity, created in InitalData only when
    /// ConstantValue.simulate is false. While simulating they stay null, and the tip calls below
    /// test that flag before calling through them.
    /// </summary>
    private AndroidJavaClass javaclass;
    private AndroidJavaObject javaobj;

    //视频考虑。播放的视频的组件  xx
    public VideoPlayer vv;
    #endregion

    #region 视频素材变量

    //显示tips的物体，视频下载完获得隐藏
    public GameObject Tv;
    /// <summary>
    /// Passed together with vv and the video data to MyEvent subscribers once the video request
    /// returns.
    /// </summary>
    public GameObject Tips;
    public GameObject ProgressBar;
    public GameObject BtnA;
    public GameObject BtnB;
    #endregion

    #region ARCamera截图回调返回路径

    /// <summary>
    /// Static entry point set to DoCallBack in InitalData, so other code can report a save result
    /// as (type, path) without a reference to this instance. DoCallBack treats type 0 as success
    /// and type 1 as failure.
    /// </summary>
    public static Action<int, string> callback; //申明静态回调委托

    #endregion

    #region 保存视频错误时回调
    /// <summary>
    /// Keeps the last path given to DoCallBack so that ReSaveImages can send it again.
    /// </summary>
    private string Resaveimagesurl;//保存视频的路径
    #endregion

    #region 模型显示逻辑变量

    //新年模块时 生成的模型类型和摆放位置判断参数
    private GameObject RedPacket_Pos; //触发红包的父物体位置偏移区

    /// <summary>
    /// Anchors for the new-year targets, found by tag in InitalData. ShowNewYearModel rewrites
    /// their local transforms, and the new-year models spawn at their world pose.
    /// </summary>
    private GameObject RMB_100;//人名币模块一百判断
    private GameObject RMB_50;//人名币模块五十判断
    private GameObject Singapore_50;//人名币模块新加坡五十判断
    private GameObject RMB_20;//人名币模块二十判断
    private GameObject RMB_10;//人名币模块十判断

    //目标图
    public GameObject ObjectTarget_white;
    /// <summary>
    /// LoadModelOnTarget picks its branch by GameObject name. These two objects must be named
    /// exactly "ObjectTarget_White" and "ObjectTarget_Black", or no model is placed on them.
    /// </summary>
    public GameObject ObjectTarget_black;

    //新年模式时的使用的hittarget目标图

    public GameObject ObjectTarget_RedPacket;
    /// <summary>
    /// LoadNewYearModelOnTarget matches these objects by the names "ImageTarget_RedPackage",
    /// "ImageTarget_RMB50", "ImageTarget_RMB100", "ImageTarget_Singapore50", "ImageTarget_RMB20"
    /// and "ImageTarget_RMB10". A target with any other name gets no model.
    /// </summary>
    public GameObject ObjectTarget_RMB50;
    public GameObject ObjectTarget_RMB100;
    public GameObject ObjectTarget_Singapore50;
    public GameObject ObjectTarget_RMB20;
    public GameObject ObjectTarget_RMB10;

    /// <summary>
    /// Set from the model's serviceProviderId each time ShowCurrentModel finishes loading a bundle.
    /// </summary>
    private string serviceProviderId = string.Empty;

    /// <summary>
    /// Static; holds the id of the last model placed by LoadModelOnTarget.
    /// </summary>
    private static string names = string.Empty;

    //计时器时间
    private float time = 15f;

    //国内版获取城市
    private static string UserCity = string.Empty;

    //模型显示工作栏目前使用的在背景图上的目标图片
    private GameObject ARModel_White;
    /// <summary>
    /// The live instances on the white and black cups. Each load destroys the previous one and
    /// replaces it, so at most one instance per cup is tracked here.
    /// </summary>
    private GameObject ARModel_Black;

    //模型显示工作栏目前使用的在背景目标图上的 新年特种 模型
    private GameObject ARModel_RedPacket;
    /// <summary>
    /// Live new-year instances. GetModelListByCode destroys all of them when tracking is lost, and
    /// each new detection re-creates one.
    /// </summary>
    private GameObject ARModel_RMB100;
    private GameObject ARModel_RMB50;
    private GameObject ARModel_Singapore50;
    private GameObject ARModel_RMB20;
    private GameObject ARModel_RMB10;

    /// <summary>
    /// Static, so Start resets it to -1 on every scene load. ClickItemModel stores the selected
    /// list index in it.
    /// </summary>
    private static int Current_Num;//当前按钮点击时返回的下标
    /// <summary>
    /// Maps page codes from web messages to scene names. UnityReceiveMessage runs Enum.Parse on the
    /// received pagecode, so "3" gives Yokocho, and a member name such as "Rebel" parses as well.
    /// </summary>
    private enum PageCode
    {
        StrangeUniverse = 1,
        PicoCup = 2,
        Yokocho = 3,
        Rebel = 4,
        StarBucks = 5,
        MeiRenJi = 6
    }
    //新春祝福语图片
    public Sprite[] newyear_sprite;


    /// <summary>
    /// The scene load operation started by LoadScene, kept so the coroutine can yield on it.
    /// </summary>
    private AsyncOperation async;

    //一级选中按钮
    public static event MyEventHandler MyEvent;

    //二级选中按钮
    public static event SingaporeHandler MEvent_s;

    #endregion

    #region 常用方法

    // Use this for initialization
    void Start()
    {
        // Reset here because static fields survive scene reloads.
        Current_Num = -1;

        // Runs before any handler is attached, so that MainViewManager.Inst has built the FairyGUI
        // view and javaobj and KeysList exist before the buttons below are used.
        InitalData();

        #region 扫描界面按钮事件

        // 个人中心界面（查询界面）功能部分  跳转到扫描界面
        MainViewManager.Query.onClick.Set(() =>
        {
            // The 1-second click guard on Query starts before any check, so it also runs when the
            // input is rejected.
            StartCoroutine(DelayDoAction.PreventDuplicateClicks_Btn(1f, MainViewManager.Query));

            // The code is read when the button is pressed, not when it is typed. A key picked from
            // the menu is already in Input by then.
            InputText = MainViewManager.Input.text;

            // Checks run in order: logged in, then not empty, then exactly six characters. Each
            // failure sends its own tip and never reaches the server.
            if (!ConstantValue.UserIdValue.Equals(string.Empty))
            {
                if (!InputText.Equals(string.Empty))
                {
                    // Only six-character codes go to the server. "12345" or "1234567" get the
                    // error tip locally.
                    if (InputText.Length == 6)
                    {
                        // Arguments are location, the code, user id, an empty string and the
                        // device udid. The callback handles code 0 (found) and 1001 (rejected);
                        // any other code does nothing.
                        StartCoroutine(ModelRequest.Inst.GetRequestData(
                            (model, code) =>
                            {
                                switch (code)
                                {
                                    case 0:
                                        // "0" shows the model with the first message built around
                                        // model.text. "1" only sends the second message and loads
                                        // nothing, so earlier models stay. "2" sets Scan_Hit and
                                        // shows the model with the success tip. Any other value
                                        // does nothing.
                                        switch (model.scanIsBinding)
                                        {
                                            case "0":
                                                string tips_One = TextConfiguration.Message_First_1 + model.text + TextConfiguration.Message_First_2;
                                                Debug.Log("text1" + tips_One);
                                                Debug.Log("Content" + model.content);

                                                // The bundle loads asynchronously, so the text set
                                                // below can appear before the model does.
                                                ShowCurrentModel(model, null, null);

                                                string content = string.Empty;
                                                // Splits the content into lines of up to 8
                                                // characters with at most three lines. 12 characters
                                                // give 8 + 4, 20 give 8 + 8 + 4, and 30 give 8 + 8 +
                                                // 14, because everything past 16 goes on the third
                                                // line unbroken.
                                                if (model.content.Length <= 8)
                                                {
                                                    content = model.content;
                                                }
                                                else if (model.content.Length <= 16 && model.content.Length > 8)
                                                {
                                                    content = model.content.Substring(0, 8) + "\r\n" + model.content.Substring(8, (model.content.Length - 8));
                                                }
                                                else
                                                {
                                                    content = model.content.Substring(0, 8) + "\r\n" + model.content.Substring(8, 8) + "\r\n" + model.content.Substring(16, (model.content.Length - 16));
                                                }

                                                Text3D_White.GetComponent<VTextInterface>().RenderText = content;
                                                Text3D_Black.GetComponent<VTextInterface>().RenderText = content;

                                                Text3D_Singapore.GetComponent<VTextInterface>().RenderText = content;

                                                // The native tip is skipped while simulating,
                                                // because javaobj is only created when simulate is
                                                // false.
                                                if (!ConstantValue.simulate)
                                                {
                                                    javaobj.Call("UnityTips", 0, tips_One);
                                                }

                                                // If a cup is already tracked, the passcode frame is
                                                // hidden here at once instead of waiting for
                                                // GetModelListByCode's next found transition. The
                                                // record button appears only when ShareREC reports
                                                // it is available.
                                                if (DefaultTrackableEventHandler.IsFound_black || DefaultTrackableEventHandler.IsFound_white)
                                                {
                                                    MainViewManager.ScannerFrame.visible = false;

                                                    if (ShareREC.IsAvailable())
                                                    {
                                                        Record_btn[0].SetActive(true);
                                                    }
                                                }
                                                break;
                                            case "1":
                                                string tips_Two = TextConfiguration.Message_Two_1 + model.text + TextConfiguration.Message_Two_2;
                                                Debug.Log(tips_Two);
                                                if (!ConstantValue.simulate)
                                                {
                                                    javaobj.Call("UnityTips", 0, tips_Two);
                                                }
                                                break;
                                            case "2":
                                                // Lets GetModelListByCode hide the passcode frame
                                                // whenever a cup is found while passcode mode is on.
                                                Scan_Hit = true;

                                                ShowCurrentModel(model, null, null);
                                                if (!ConstantValue.simulate)
                                                {
                                                    javaobj.Call("UnityTips", 1, TextConfiguration.InputTips_Right);
                                                }

                                                // Same wrapping as in case "0": lines of 8
                                                // characters, with everything past 16 characters on
                                                // the third line.
                                                string content_ = string.Empty;
                                                if (model.content.Length <= 8)
                                                {
                                                    content_ = model.content;
                                                }
                                                else if (model.content.Length <= 16 && model.content.Length > 8)
                                                {
                                                    content_ = model.content.Substring(0, 8) + "\r\n" + model.content.Substring(8, (model.content.Length - 8));
                                                }
                                                else
                                                {
                                                    content_ = model.content.Substring(0, 8) + "\r\n" + model.content.Substring(8, 8) + "\r\n" + model.content.Substring(16, (model.content.Length - 16));
                                                }

                                                Text3D_White.GetComponent<VTextInterface>().RenderText = content_;
                                                Text3D_Black.GetComponent<VTextInterface>().RenderText = content_;
                                                Text3D_Singapore.GetComponent<VTextInterface>().RenderText = content_;

                                                Debug.Log("Content" + model.content);

                                                // Same early frame hiding as in case "0" for a cup
                                                // that is already tracked.
                                                if (DefaultTrackableEventHandler.IsFound_black || DefaultTrackableEventHandler.IsFound_white)
                                                {
                                                    MainViewManager.ScannerFrame.visible = false;

                                                    if (ShareREC.IsAvailable())
                                                    {
                                                        Record_btn[0].SetActive(true);
                                                    }
                                                }
                                                break;
                                        }
                                        break;
                                    // The server rejected the code, so only the error tip is shown
                                    // and no model is loaded.
                                    case 1001:
                                        Debug.Log(TextConfiguration.InputTips_Error);
                                        if (!ConstantValue.simulate)
                                        {
                                            javaobj.Call("UnityTips", 1, TextConfiguration.InputTips_Error);
                                        }
                                        break;
                                }
                            }
                            , ConstantValue.location, InputText, ConstantValue.UserIdValue, string.Empty, ConstantValue.UserUdid));
                    }
                    else
                    {
                        //传值给Android让其提示口令码有误提示弹框
                        Debug.Log(TextConfiguration.InputTips_Error);
                        // Wrong length: the same error tip the server would give, sent without a
                        // request.
                        if (!ConstantValue.simulate)
                        {
                            javaobj.Call("UnityTips", 1, TextConfiguration.InputTips_Error);
                        }
                    }
                }
                else
                {
                    //传值给Android让其提示口令码为空提示弹框
                    if (!ConstantValue.simulate)
                    {
                        // Empty input: a separate tip for a missing code.
                        javaobj.Call("UnityTips", 1, TextConfiguration.InputTips_Null);
                    }
                }
            }
            else
            {
                //云端调用安卓弹窗，让用户进行登录
                javaobj.Call("UnityLogin");
                //没登陆的话先登录
                Debug.Log("未登录，请先登录！");
            }

        });




        /// 点击菜单按钮
        MainViewManager.Drop_Down.onClick.Set(() =>
        {
            // Only logged-in users fetch their bound keys. The menu toggle below runs either way,
            // and the list fills in when the request returns.
            if (!ConstantValue.UserIdValue.Equals(string.Empty))
            {
                //已经登陆，正常获取
                StartCoroutine(ModelRequest.Inst.GetBindCupData((lists) =>
                {
                    // KeysList is assigned before numItems, because setting numItems makes
                    // FairyGUI call RenderListSecretKey, which indexes KeysList.
                    KeysList = lists;
                    MainViewManager.Menu_list.itemRenderer = RenderListSecretKey;
                    MainViewManager.Menu_list.numItems = KeysList.Count;
                    // Set replaces the previous handler, so opening the menu many times does not
                    // stack click handlers.
                    MainViewManager.Menu_list.onClickItem.Set(ClickItemSecretKey);

                }, ConstantValue.UserIdValue));//mainview中关闭菜单栏按钮
            }

            // Toggles between the input view and the key menu. While the menu is open, the input
            // field and Query button are hidden. ClickItemSecretKey closes it the same way.
            if (Menu_OnOff)
            {
                MainViewManager.Input_text.visible = true;
                MainViewManager.Menu.visible = false;
                MainViewManager.Query.visible = true;

                Menu_OnOff = false;
            }
            else
            {
                MainViewManager.Input_text.visible = false;
                MainViewManager.Menu.visible = true;
                MainViewManager.Query.visible = false;
                Menu_OnOff = true;
            }

        });

        #endregion

        // Switches to passcode mode. Not-logged-in users are sent to the native login screen and
        // the mode stays as it was.
        MainViewManager.Scan_btn.onClick.Set(() =>
        {
            if (ConstantValue.UserIdValue.Equals(string.Empty))
            {
                javaobj.Call("UnityLogin");
                return;
            }

            // The two modes are mutually exclusive: the passcode scan frame or the model-list
            // frame, and GetModelListByCode decides which UI to drive from them.
            IsModelListMode = false;
            IsPasscodeMode = true;

            MainViewManager.ScannerFrame_Two.visible = false;
            MainViewManager.ScannerFrame.visible = true;
        });


        // Returns to model-list mode and shows the first scanner frame. The white and black
        // passcode texts are cleared, but the Singapore text keeps its content.
        MainViewManager.Back_btn.onClick.Set(() =>
        {
            IsModelListMode = true;
            IsPasscodeMode = false;

            MainViewManager.ScannerFrame_First.visible = true;
            MainViewManager.ScannerFrame.visible = false;

            Text3D_White.GetComponent<VTextInterface>().RenderText = string.Empty;
            Text3D_Black.GetComponent<VTextInterface>().RenderText = string.Empty;
        });

        MainViewManager.ScanWhat_btn.onClick.Set(() =>
        {
            // Only forwards to the native side; no Unity state changes.
            javaobj.Call("UnityWhatScanning");
        });

        MainViewManager.ScanMore_btn.onClick.Set(() =>
        {
            Debug.Log("AA");
            // Slides the web view in from the bottom over 0.4 seconds. Removing the handler before
            // adding it keeps a single subscription, because C# events accept duplicate handlers.
            WebViewSingle.Inst.Show(true, UniWebViewTransitionEdge.Bottom, 0.4f, null);
            WebViewSingle.Inst.OnMessageReceived -= UnityReceiveMessage;
            WebViewSingle.Inst.OnMessageReceived += UnityReceiveMessage;
        });
    }
    /// <summary>
    /// Waits for the end of the current frame and then loads the scene asynchronously. The
    /// coroutine finishes when the load completes.
    /// </summary>
    private IEnumerator LoadScene(string sceneName)
    {
        yield return new WaitForEndOfFrame();
        async = SceneManager.LoadSceneAsync(sceneName);
        yield return async;
    }

    // Update is called once per frame
    void Update()
    {
        //新年模块获取当前图片识别状态
        GetModelListByCode();

        #region  录制相关功能

        // 计时单位 s
        if (TIMER == true)
        {
            // Counts down from 15 seconds by the frame time. Pausing clears TIMER, which freezes
            // the remaining time until resume.
            time -= Time.deltaTime;
            // Formats the float with the literal colon between digit placeholders, so 14.3
            // displays as "00:14".
            Timer_text.GetComponent<Text>().text = time.ToString("00:00");

            //time参数的单位为s      录制15s后结停止录制
            if (time <= 0)
            {
                // StopRecord resets time to 15 and clears TIMER, so this fires once per recording
                // after 15 unpaused seconds.
                StopRecord();
            }
        }

        #endregion

        #region  触摸屏幕出现点击提示
        // Singapore_ is true from InitalData until the video data request returns. During that
        // window, touches on the objects named ChangeTV or Save show a tip. The raycast needs
        // Camera.main and a collider on the touched object.
        if (Singapore_ && Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                GameObject go = hit.collider.gameObject;
                string Name = hit.collider.name;
                if (Name.Equals("ChangeTV") || Name.Equals("Save"))
                {
                    StartCoroutine(DelayDoAction.PreventDuplicateClicks(1.5f, go));
                    javaobj.Call("UnityTips", 0, TextConfiguration.Tips_SecretKey);
                }
            }
        }

        #endregion

    }

    #endregion

    #region  录制功能

    /// <summary>
    /// 录屏按钮触发事件 开始录制
    /// </summary>
    public void StartRecord()
    {
        // The countdown starts from the current time, which StopRecord resets to 15.
        TIMER = true;
        Timer_text.SetActive(true);

        //UI  显示设置
        Record_btn[0].SetActive(false);
        // Hides the record button and shows pause and stop in its place.
        Record_btn[1].SetActive(true);
        Record_btn[2].SetActive(true);

        //ShareREC  录制部分设置
        ShareREC.StartRecorder();
        // While this is true, GetModelListByCode makes no frame or model changes, so scanning UI
        // stays frozen during recording.
        RECORD_ISSTART = true;
    }

    /// <summary>
    /// 录制按钮触发事件 暂停录制
    /// </summary>
    public void PasuseRecord()
    {
        //第二次点击 继续录制
        if (RECORD_PAUSE_RESUME == true)
        {
            // Second press: resumes ShareREC and the countdown from the time left, and restores
            // the pause label.
            TIMER = true;

            Record_btn[1].transform.GetChild(0).GetComponent<Text>().text = TextConfiguration.Pause_Text;

            //ShareREC  录制部分设置
            ShareREC.ResumeRecorder();

            RECORD_PAUSE_RESUME = false;
        }
        else  //第一次点击  暂停录制 
        {
            // First press: pauses ShareREC and freezes the countdown, and relabels the button as
            // continue.
            TIMER = false;

            //ShareREC  录制部分设置
            ShareREC.PauseRecorder();
            Record_btn[1].transform.GetChild(0).GetComponent<Text>().text = TextConfiguration.Continue_Text;

            RECORD_PAUSE_RESUME = true;
        }
    }

    /// <summary>
    /// 录制按钮触发事件  录制完成，保存onpause的回调函数用于保存播放
    /// </summary>
    public void StopRecord()
    {
        //时间显示重置
        Debug.Log("停止录制");
        // Resets the countdown so the next StartRecord again allows 15 seconds.
        time = 15f;
        TIMER = false;
        Timer_text.GetComponent<Text>().text = string.Empty;
        Timer_text.SetActive(false);

        RECORD_ISSTART = false;
        RECORD_PAUSE_RESUME = false;
        // Restores the pause label, so a recording stopped while paused does not start the next
        // one showing continue.
        Record_btn[1].transform.GetChild(0).GetComponent<Text>().text = TextConfiguration.Pause_Text;

        //UI  显示设置
        foreach (var item in Record_btn)
        {
            // Hides all three buttons, including record. Record is shown again only by the scan or
            // passcode logic.
            item.SetActive(false);
        }

        //ShareREC 停止录制
        ShareREC.OnRecorderStoppedHandler = StopRecordHandle;
        ShareREC.StopRecorder();

        //停止录制，立刻扫描到图片  让 分享红包模块 消失

        if (!DefaultTrackableEventHandler.IsFound)
        {
            MainViewManager.Isshowscanner.SetSelectedIndex(0);
        }
    }

    /// <summary>
    /// 开启滤镜
    /// </summary>
    public void FlashLight()
    {
        // 添加高清过滤器
        if (Flash_OnOff == true)
        {
            // Turns the camera torch off through Vuforia and shows the off sprite. The else branch
            // turns it on with sprite index 1.
            CameraDevice.Instance.SetFlashTorchMode(false);
            FlashLigth_btn.GetComponent<Image>().sprite = FlashLight_sprite[0];
            Flash_OnOff = false;
        }
        else // 关闭过滤器
        {
            CameraDevice.Instance.SetFlashTorchMode(true);
            FlashLigth_btn.GetComponent<Image>().sprite = FlashLight_sprite[1];
            Flash_OnOff = true;
        }
    }

    #endregion

    #region  模型显示相关

    /// <summary>
    /// 互动功能（重力感应、滑动控制、点击显示动画）
    /// </summary>
    /// <param name="obj"></param>
    public void AddInteractive(GameObject obj)
    {
        // Picks an interaction by Model_Type. "0" adds nothing. "1" adds Interactive and plays the
        // train tip. "2" and "3" add the Christmas components disabled and then enable them only
        // on the tracked cup's model. "4" to "6" add the new-year components, and "6" also raises
        // MEvent_s with RedPacket_obj. Unknown values do nothing.
        switch (Model_Type)
        {
            case "0":
                break;

            case "1":
                //添加互动功能
                if (obj.GetComponent<Interactive>() == null)
                {
                    obj.AddComponent<Interactive>();
                }
                MainViewManager.Tips_Interactive.text = TextConfiguration.Tips_Interactive_Train;
                MainViewManager.Hit_Train.Play();

                break;

            case "2":
                if (obj.GetComponent<Christmas_SantaRide>() == null)
                {
                    obj.AddComponent<Christmas_SantaRide>();
                }

                // Starts disabled; the branch below enables it only on the model of the cup
                // currently tracked.
                obj.GetComponent<Christmas_SantaRide>().enabled = false;

                MainViewManager.Tips_Interactive.text = TextConfiguration.Tips_Interactive_Christmas1;
                MainViewManager.Hit_Train.Play();

                // Only the tracked cup's model keeps the ride enabled, and the other cup's is
                // switched off. ShowCurrentModel loads the white model first, so on the first load
                // ARModel_Black can still be null here, hence its null checks.
                if (DefaultTrackableEventHandler.CurrentTrackableName.Equals("GP_Black1"))
                {
                    if (ARModel_White.GetComponent<Christmas_SantaRide>() != null)
                    {
                        ARModel_White.GetComponent<Christmas_SantaRide>().enabled = false;

                    }

                    if (ARModel_Black != null && ARModel_Black.GetComponent<Christmas_SantaRide>() != null)
                    {
                        ARModel_Black.GetComponent<Christmas_SantaRide>().enabled = true;
                    }
                }
                else if (DefaultTrackableEventHandler.CurrentTrackableName.Equals("GP_White1"))
                {
                    if (ARModel_Black != null && ARModel_Black.GetComponent<Christmas_SantaRide>() != null)
                    {
                        ARModel_Black.GetComponent<Christmas_SantaRide>().enabled = false;

                    }

                    if (ARModel_White.GetComponent<Christmas_SantaRide>() != null)
                    {
                        ARModel_White.GetComponent<Christmas_SantaRide>().enabled = true;
                    }
                }

                break;

            case "3":
                // Same pattern as case "2", using the snowman component and its own tip text.
                if (obj.GetComponent<Christmas_SnowMan>() == null)
                {
                    obj.AddComponent<Christmas_SnowMan>();
                }

                obj.GetComponent<Christmas_SnowMan>().enabled = false;

                MainViewManager.Tips_Interactive.text = TextConfiguration.Tips_Interactive_Christmas2;
                MainViewManager.Hit_Train.Play();


                if (DefaultTrackableEventHandler.CurrentTrackableName.Equals("GP_Black1"))
                {
                    if (ARModel_White.GetComponent<Christmas_SnowMan>() != null)
                    {
                        ARModel_White.GetComponent<Christmas_SnowMan>().enabled = false;

                    }

                    if (ARModel_Black != null && ARModel_Black.GetComponent<Christmas_SnowMan>() != null)
                    {
                        ARModel_Black.GetComponent<Christmas_SnowMan>().enabled = true;
                    }
                }
                else if (DefaultTrackableEventHandler.CurrentTrackableName.Equals("GP_White1"))
                {
                    if (ARModel_Black != null && ARModel_Black.GetComponent<Christmas_SnowMan>() != null)
                    {
                        ARModel_Black.GetComponent<Christmas_SnowMan>().enabled = false;

                    }

                    if (ARModel_White.GetComponent<Christmas_SnowMan>() != null)
                    {
                        ARModel_White.GetComponent<Christmas_SnowMan>().enabled = true;
                    }
                }
                break;


            case "4":
                if (obj.GetComponent<NewYears_Caishen>() == null)
                {
                    obj.AddComponent<NewYears_Caishen>();
                }
                break;

            case "5":
                Debug.Log("宝箱绑定");
                if (obj.GetComponent<NewYears_Baoxiang>() == null)
                {
                    obj.AddComponent<NewYears_Baoxiang>();
                }
                break;

            case "6":
                if (obj.GetComponent<NewYear_Pig>() == null)
                {
                    obj.AddComponent<NewYear_Pig>();
                }

                // Raised only when something has subscribed; the subscribers receive the red
                // packet parent object.
                if (MEvent_s != null)
                {
                    MEvent_s(RedPacket_obj);
                }

                break;
            default:

                break;
        }
    }

    /// <summary>
    /// 识别到图片，加载模型模块
    /// </summary>
    protected virtual void LoadModelOnTarget(GameObject ObjectTarget, GameObject ShowObj, GameObject ShowPos, string modelname)
    {
        // Chooses the white or black slot by the target's name. Any other name places no model but
        // still updates names and the hiding below.
        switch (ObjectTarget.name)
        {
            case "ObjectTarget_White":
                Debug.Log("白色杯子");

                if (ARModel_White != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    Destroy(ARModel_White);
                }
                //             //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_White = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                ARModel_White.transform.parent = ObjectTarget.transform;
                ARModel_White.name = modelname;


                //添加AR复选模型按键——判断
                AddInteractive(ARModel_White);

                // The model's audio starts only if the white target is tracked at this moment;
                // otherwise it stays silent.
                if (ARModel_White.GetComponent<AudioSource>() != null)
                {
                    if (DefaultTrackableEventHandler.IsFound_white)
                    {
                        if (!ARModel_White.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_White.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;

            case "ObjectTarget_Black":
                Debug.Log("黑色杯子");

                // Same replace-and-reparent steps as the white branch, with the black slot and the
                // black tracking flag.
                if (ARModel_Black != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    Destroy(ARModel_Black);
                }
                //             //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_Black = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                ARModel_Black.transform.parent = ObjectTarget.transform;
                ARModel_Black.name = modelname;


                //添加AR复选模型按键——判断
                AddInteractive(ARModel_Black);

                if (ARModel_Black.GetComponent<AudioSource>() != null)
                {
                    if (DefaultTrackableEventHandler.IsFound_black)
                    {
                        if (!ARModel_Black.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_Black.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;
        }

        // Records the id of the model just placed.
        names = modelname;

        //识别到白色模型的目标时启动
        if (DefaultTrackableEventHandler.IsFound_white == false)
        {
            HideTargetContent(ObjectTarget_white);
        }

        //识别到黑色色模型的目标时启动
        if (DefaultTrackableEventHandler.IsFound_black == false)
        {
            HideTargetContent(ObjectTarget_black);
        }
    }

    public void HideTargetContent(GameObject target)
    {
        // Searches include inactive children (the true argument). The method only disables
        // renderers, colliders and canvases; GameObjects stay active, so their scripts and audio
        // keep running.
        MeshRenderer[] meshRenderers = target.GetComponentsInChildren<MeshRenderer>(true);
        Renderer[] renderers = target.GetComponentsInChildren<Renderer>(true);
        Collider[] colliders = target.GetComponentsInChildren<Collider>(true);
        Canvas[] canvases = target.GetComponentsInChildren<Canvas>(true);

        foreach (var item in meshRenderers)
        {
            item.enabled = false;
        }

        foreach (var item in renderers)
        {
            item.enabled = false;
        }

        foreach (var item in colliders)
        {
            item.enabled = false;
        }

        foreach (var item in canvases)
        {
            item.enabled = false;
        }
    }

    /// <summary>
    /// 把oc端传过来的Token值，保存到unity
    /// </summary>
    /// <param name="tokenjson"></param>
    public void SendTokenToUnity(string tokenjson)
    {
        // Parses the JSON into Token and copies the user id, token, device udid and city into
        // ConstantValue.
        Token token_Class = JsonUtility.FromJson<Token>(tokenjson);

        string longitude = token_Class.longitude;
        string latitude = token_Class.latitude;

        ConstantValue.UserUdid = token_Class.udid;//设备号
        ConstantValue.UserIdValue = token_Class.userId;
        ConstantValue.TokenVaule = token_Class.token;
        ConstantValue.UserCity = token_Class.city;

        // Both coordinates must be non-empty. Longitude "120.1" and latitude "30.2" give the
        // location "120.1,30.2"; if either is empty, the location is cleared.
        if (!longitude.Equals(string.Empty) && !latitude.Equals(string.Empty))
        {
            ConstantValue.location = longitude + "," + latitude;//定位
        }
        else
        {
            ConstantValue.location = string.Empty;//为空则存不到点位
        }

    }


    /// <summary>
    /// 读取bundle 展示模型
    /// </summary>
    public void ShowCurrentModel(ModelProperty model, GProgressBar bar, Action<GProgressBar, float> act)
    {
        // LoadBundle receives the model and music paths, plus an optional progress bar and
        // updater. It calls back with the loaded prefab as Obj.
        DownLoadBundleHelper.Inst.LoadBundle((Obj) =>
        {
            //读取模型  并进行实例化  两个模型  黑白不同
            //实例化摆正，实例化时，模型还是空的,实例化模型添加到结果图上


            //扫描图片后把模型添加到预制的空物体Target后，则会显示预制空物体的标记
            //当把空物体摆正后，实例化的模型会跟着摆正，效果显示也会摆正显示
            //因此，当使用修改模型预制体摆正的时候，不会生效
            //只有修改空物体的摆正方式，才会生效


            //将空物体的位置摆正，实例化的模型则全部摆正显示


            // 新加坡 白杯子中 位置修改
            Pos[] transforms = model.transform;

            // 控制 杯子Target中 预制空物体 的摆正
            if (transforms.Length != 0)
            {
                foreach (var item in transforms)
                {
                    if (item.color.Equals("black"))
                    {
                        Debug.Log("black");
                        Black_Pos.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        Black_Pos.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        Black_Pos.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));
                    }
                    else if (item.color.Equals("white"))
                    {
                        Debug.Log("white");
                        White_Pos.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        White_Pos.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        White_Pos.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));
                    }
                }
            }

            //模型类型选择           
            Model_Type = model.click.ToString();

            //传值给mainview商家id
            serviceProviderId = model.serviceProviderId.ToString();

            //将模型实例化，并将模型对象添加到bundle读取的预制体Target上即children上
            //摄像头显示目标时   显示模型

            // 普通模型
            LoadModelOnTarget(ObjectTarget_white, Obj, White_Pos, model.id);
            LoadModelOnTarget(ObjectTarget_black, Obj, Black_Pos, model.id);

        }, model.modelPath, model.bgmPath, bar, act);
    }

    /// <summary>
    /// 转换成json字符串
    /// </summary>
    /// <param name="Later_Model"></param>
    /// <returns></returns>
    public static string ModelToJson(List<ModelProperty> Later_Model)
    {
        // Copies the list into an array and wraps it in ModelDataInfo, because JsonUtility.ToJson
        // needs an object at the top level. The output has the form {"collections":[...]}; an
        // empty list gives an empty array.
        ModelProperty[] arr = new ModelProperty[Later_Model.Count];

        for (int i = 0; i < Later_Model.Count; i++)
        {
            arr[i] = Later_Model[i];
        }

        ModelDataInfo modelDataInfo = new ModelDataInfo();

        modelDataInfo.collections = arr;

        return JsonUtility.ToJson(modelDataInfo);
    }

    //读写操作的目录的创建 
    public void WriteReadTextHelper(string path)
    {
        //判断文件嘉是否已经存在
        if (!Directory.Exists(path))
        {
            //利用.net framework创建指定的文件夹
            Directory.CreateDirectory(path);
        }

    }

    //删除指定文件夹下的所有文件
    public void DeleteDir(string path)
    {
        //文件夹信息类
        DirectoryInfo dir = new DirectoryInfo(path);

        //文件夹下面存在的所有文件信息
        FileInfo[] files = dir.GetFiles();

        //遍历当前文件夹下存在的文件信息
        foreach (var item in files)
        {
            //删除当前遍历的文件，彻底删除，不进入回收站
            item.Delete();
        }
    }

    #endregion

    #region 获取动态模型列表(新暂定)

    /// <summary>
    /// Each menu item must contain text fields named "Nickname" and "SecretKey". index ranges over
    /// KeysList because numItems was set to its Count.
    /// </summary>
    private void RenderListSecretKey(int index, GObject obj)
    {
        GButton item = (GButton)obj;

        GTextField name_text = item.GetChild("Nickname").asTextField;
        GTextField passWord_text = item.GetChild("SecretKey").asTextField;

        name_text.text = KeysList[index].name;
        passWord_text.text = KeysList[index].password;

    }

    /// <summary>
    /// Copies the tapped key into the input field and closes the menu, the same way the menu toggle
    /// does. The user still has to press Query to look the key up.
    /// </summary>
    private void ClickItemSecretKey(EventContext context)
    {
        GButton item = (GButton)context.data;
        GTextField passWord_text = item.GetChild("SecretKey").asTextField;

        MainViewManager.Input.text = passWord_text.text;

        MainViewManager.Input_text.visible = true;
        MainViewManager.Menu.visible = false;
        MainViewManager.Query.visible = true;
        Menu_OnOff = false;
    }

    #endregion

    //录制屏幕后的回调函数
    private void StopRecordHandle()
    {
        // The path sent is that of the last id in the returned array. The array must hold at least
        // one id.
        long[] localVideoIds = ShareREC.ListLocalVideos();
        string Path = ShareREC.GetLocalVideoPath(localVideoIds[localVideoIds.Length - 1]);
        // Uses a fresh handle to the Android activity rather than the field.
        AndroidJavaClass javaclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject javaobj = javaclass.GetStatic<AndroidJavaObject>("currentActivity");

        javaobj.Call("UnitySendVedioPath", Path);
    }

    //登录安装app和网页版功能
    public void UnityOnline_Offine(string urljson)
    {
        // An empty string is ignored. Only variable "0" switches to the given server url and sets
        // ONLINE_OFFLINE to false; other values change nothing.
        if (!urljson.Equals(string.Empty))
        {
            OnlineOffine onlineOffine = JsonUtility.FromJson<OnlineOffine>(urljson);

            if (onlineOffine.variable == "0")
            {
                ConstantValue.ONLINE_OFFLINE = false;
                ConstantValue.Https_Test = onlineOffine.url;
            }
        }
    }


    /// <summary>
    /// 与苹果通信
    /// </summary>
    /// <returns></returns>
    private UniWebView CreateWebView()
    {
        // Creates a new GameObject with a UniWebView component each time it is called.
        GameObject webViewGameObject = new GameObject("UniVebView");
        UniWebView webView = webViewGameObject.AddComponent<UniWebView>();
        return webView;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitalData()
    {
        //Unity端实现OC端CallBack
        if (ConstantValue.isLoadingWeb)
        {
            // When the web flow was left open, the web view is shown at once without a slide and
            // subscribed. OnDisable and OnDestroy remove the subscription.
            WebViewSingle.Inst.Show(false, UniWebViewTransitionEdge.None, 0.4f);
            WebViewSingle.Inst.OnMessageReceived += UnityReceiveMessage;
        }



        //文字配置
        TextConfiguration.Inst();

        // Labels the three recording buttons through each one's first child Text.
        Record_btn[0].transform.GetChild(0).GetComponent<Text>().text = TextConfiguration.Record_Text;
        Record_btn[1].transform.GetChild(0).GetComponent<Text>().text = TextConfiguration.Pause_Text;
        Record_btn[2].transform.GetChild(0).GetComponent<Text>().text = TextConfiguration.Stop_Text;
        //初始化
        MainViewManager.Inst("Main_Scanner");

        // Creates any of the five cache folders that are missing. DeleteDir below needs them to
        // exist.
        WriteReadTextHelper(ConstantValue.ModelFileLocalPath);
        WriteReadTextHelper(ConstantValue.VideoFileLocalPath);
        WriteReadTextHelper(ConstantValue.TextFileLocalPath);
        WriteReadTextHelper(ConstantValue.MusicFileLocalPath);

        WriteReadTextHelper(ConstantValue.SingaporeFileLocalPath);

        //如果版本文件不存在，则判定为第一次进入或者缓存清理
        if (!File.Exists(ConstantValue.VersionTxt))
        {
            Debug.Log("不存在，第一次");
            // On a first run, only the model, music and text caches are cleared; the video and
            // Singapore folders keep their files. The version file is written afterwards.
            DeleteDir(ConstantValue.ModelFileLocalPath);
            DeleteDir(ConstantValue.MusicFileLocalPath);
            DeleteDir(ConstantValue.TextFileLocalPath);

            // The version file holds JSON of the form {"version": ...} for the comparison on the
            // next start.
            Version version = new Version() { version = ConstantValue.Version };
            string str = JsonUtility.ToJson(version);

            File.WriteAllText(ConstantValue.VersionTxt, str);
        }
        else //如果版本文件存在，则进入下面
        {
            string s = File.ReadAllText(ConstantValue.VersionTxt);
            Version version_ = JsonUtility.FromJson<Version>(s);

            // Any difference, newer or older, clears the same three caches and rewrites the file.
            if (version_.version != ConstantValue.Version)
            {
                Debug.Log("版本不同");

                DeleteDir(ConstantValue.ModelFileLocalPath);
                DeleteDir(ConstantValue.MusicFileLocalPath);
                DeleteDir(ConstantValue.TextFileLocalPath);

                Version version_1 = new Version() { version = ConstantValue.Version };
                string str_ = JsonUtility.ToJson(version_1);

                File.WriteAllText(ConstantValue.VersionTxt, str_);
            }
        }

        // When simulating, a fixed login is sent through SendTokenToUnity, so it takes the same
        // path as native data. Both coordinates are empty, so the location ends up empty.
        if (ConstantValue.simulate)
        {
            Token tok = new Token()
            {
                token = string.Empty,
                userId = "349971",
                latitude = string.Empty,
                longitude = string.Empty,
                udid = string.Empty
            };

            string Token_ = JsonUtility.ToJson(tok);

            SendTokenToUnity(Token_);
        }

        // Starts in model-list mode, which is also the mode the back button returns to.
        IsModelListMode = true;
        IsPasscodeMode = false;

        KeysList = new List<SecretKey>();

        //设置相机对焦的模式
        CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

        //摆放位置
        White_Pos = GameObject.FindGameObjectWithTag("White_Pos");
        // Each tag must be on an object in the loaded scene. A missing one leaves its field null,
        // and ShowCurrentModel and ShowNewYearModel write to these transforms.
        Black_Pos = GameObject.FindGameObjectWithTag("Black_Pos");
        RedPacket_Pos = GameObject.FindGameObjectWithTag("RedPacket");
        RMB_100 = GameObject.FindGameObjectWithTag("RMB100");
        RMB_50 = GameObject.FindGameObjectWithTag("RMB50");
        RMB_20 = GameObject.FindGameObjectWithTag("RMB20");
        RMB_10 = GameObject.FindGameObjectWithTag("RMB10");
        Singapore_50 = GameObject.FindGameObjectWithTag("Singapore_50");

        list = new List<ModelProperty>();
        // ModelList fills asynchronously from the request at the end of this method. The model
        // list and the new-year targets index into it, so it must hold items by then.
        ModelList = new List<ModelProperty>();


        //控制是否可以开始播放视频
        Singapore_ = true;

        //保存回调委托赋值
        callback = DoCallBack;

        //对视频加载情况进行提示
        Tips.transform.GetChild(0).GetComponent<TextMesh>().text = TextConfiguration.DownLoadTips;

        #region 调试用

        // Debug objects: the torch button and the test camera module are always switched on.
        FlashLigth_btn.SetActive(true);
        TestCamera.SetActive(true);

        #endregion

        if (!ConstantValue.simulate)
        {

            // The Android activity is obtained only outside simulation; the hide-splash call needs
            // it.
            javaclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            javaobj = javaclass.GetStatic<AndroidJavaObject>("currentActivity");

            //通知PC端UnityLoad消失
            javaobj.Call("UnityHideSplash");
        }

        //是否网络连接
        if (Application.internetReachability == NetworkReachability.NotReachable && javaobj != null)
        {
            //网络断开
            javaobj.Call("UnityTips", 1, TextConfiguration.NetWorkState);
        }

        #region 视频
        //请求新加坡视频数据
        StartCoroutine(ModelRequest.Inst.GetSingaporeData((video) =>
        {
            Debug.Log(video.videoAList.Length);

            // Adds Touchs to the TV object only once, even if this callback runs again.
            if (Tv.GetComponent<Touchs>() == null)
            {
                Tv.AddComponent<Touchs>();
            }

            //初始化播放下载完成
            Singapore_ = false;


            //点击事件
            if (MyEvent != null)
            {
                // Subscribers receive the player, the video data and the tip, progress and button
                // objects. Nothing happens when no one has subscribed.
                MyEvent(vv, video, Tips, ProgressBar, BtnA, BtnB);
            }

        }));
        #endregion
        //请求模型数据
        StartCoroutine(ModelRequest.Inst.GetModelListData((modellist) =>
        {
            // Appends the returned items to ModelList without clearing it first. "0" is the
            // argument of the request.
            foreach (var item in modellist)
            {
                Debug.Log(item.name);

                ModelList.Add(item);
            }

        }, "0"));
    }

    #region 日常赠言的做法

    /// <summary>
    /// The local file name is the text after the last '/'. "a/b/c.bin" gives "c.bin", and a path
    /// without '/' uses the whole string, since LastIndexOf returns -1 and -1 + 1 = 0. A cached
    /// file hides the item's progress bar and lock.
    /// </summary>
    public void RenderListModelIcon(int index, GObject obj)
    {
        GButton item = (GButton)obj;

        item.icon = ModelList[index].cover;
        item.title = ModelList[index].name;

        //进度条
        GProgressBar modelbar = item.GetChild("modelbar").asProgress;

        GLoader loader = item.GetChild("load").asLoader;

        // 获取文件名称
        string fileName = ModelList[index].modelPath.Substring(ModelList[index].modelPath.LastIndexOf("/") + 1);

        //已有模型，不必下载
        if (File.Exists(ConstantValue.ModelFileLocalPath + fileName))
        {
            modelbar.visible = false;
            loader.visible = false;
        }
    }

    /// <summary>
    /// The first item (index 0) opens without login; any other index sends a user who is not logged
    /// in to the native login screen and returns.
    /// </summary>
    public void ClickItemModel(EventContext context)
    {
        GButton item = (GButton)context.data;

        //进度条
        GProgressBar modelbar = item.GetChild("modelbar").asProgress;

        GLoader loader = item.GetChild("load").asLoader;

        // The list's selected index, which is also the index into ModelList.
        int i = MainViewManager.Model_list.selectedIndex;

        Current_Num = i;

        Debug.Log("index" + i);

        //判断是否已经登陆
        //未登陆，通知PC端弹出登录界面
        if (ConstantValue.UserIdValue.Equals(string.Empty) && i != 0)
        {
            javaobj.Call("UnityLogin");
            return;
        }

        //不显示模型锁
        loader.visible = false;

        //获取当前被点击的按钮的下标
        //去显示模型

        Action<GProgressBar, float> callbacks = (bars, value) =>
        {
            // The bar shows 100 minus the reported value, so a report of 30 displays as 70.
            bars.value = 100 - value;
        };

        //列表滚动到当前选中项附近
        if (i > 1)
        {
            GButton thirdItem = MainViewManager.Model_list.GetChildAt(2) as GButton;
            // This scrolls so the chosen item sits about two slots from the left. The 20 units are
            // added to each item width, so for i = 5 with a width of 100 the list scrolls to 3 ×
            // 120 = 360. The third item exists whenever i > 1.
            float posX = (i - 2) * (thirdItem.viewWidth + 20f);
            MainViewManager.Model_list.scrollPane.SetPosX(posX, true);
        }

        // Passes this item's bar and the updater, so the download progress shows on the tapped
        // item.
        ShowCurrentModel(ModelList[i], modelbar, callbacks);
    }

    #endregion

    /// <summary>
    /// APP端获取新年模块当前扫描情况
    /// </summary>
    public void GetModelListByCode()
    {
        //当识别到时，停止Hittarget,显示画面上模型
        if (DefaultTrackableEventHandler.IsFound)
        {
            // IsShowScan acts as a latch. The found branch clears it and the lost branch sets it,
            // so each branch runs once per change rather than every frame. While recording,
            // neither branch runs.
            if (IsShowScan && RECORD_ISSTART == false)
            {
                //旅游模块
                StopCoroutine("Showrmb_png");
                // Cancels any pending five-second hide, so RMB_ stays visible while a target is
                // tracked. The call stops it by name because it was started by name.
                MainViewManager.RMB_.visible = true;

                // Branches on the name of the target that is currently tracked.
                switch (DefaultTrackableEventHandler.CurrentTrackableName)
                {
                    //旅游模块
                    case "GP_Black1":
                        Debug.Log("扫描到黑色杯子");

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_Two.visible = true;
                            MainViewManager.ScannerFrame_First.visible = false;

                            MainViewManager.Model_list.itemRenderer = RenderListModelIcon;
                            MainViewManager.Model_list.numItems = ModelList.Count;
                            MainViewManager.Model_list.onClickItem.Set(ClickItemModel);

                            // When nothing or the first item is selected, a click on the first
                            // item is simulated so model 0, which needs no login, shows by
                            // default. This needs at least one item in the list.
                            if (MainViewManager.Model_list.selectedIndex == -1 || MainViewManager.Model_list.selectedIndex == 0)
                            {
                                //默认显示首个模型
                                GButton firstItem = (MainViewManager.Model_list.GetChildAt(0)).asButton;

                                firstItem.FireClick(true);
                                firstItem.onClick.Call();
                            }

                            // For the ride and snowman models only the black cup's component is
                            // enabled here. Both cup models must exist and carry the component.
                            if (Model_Type.Equals("2"))
                            {
                                ARModel_White.GetComponent<Christmas_SantaRide>().enabled = false;
                                ARModel_Black.GetComponent<Christmas_SantaRide>().enabled = true;
                            }
                            if (Model_Type.Equals("3"))
                            {
                                ARModel_White.GetComponent<Christmas_SnowMan>().enabled = false;
                                ARModel_Black.GetComponent<Christmas_SnowMan>().enabled = true;
                            }
                        }

                        // In passcode mode the frame is hidden only after a successful code lookup
                        // of type "2" has set Scan_Hit.
                        if (IsPasscodeMode)
                        {
                            if (Scan_Hit)
                            {
                                MainViewManager.ScannerFrame.visible = false;
                                if (ShareREC.IsAvailable())
                                {
                                    Record_btn[0].SetActive(true);
                                }
                            }
                        }


                        break;

                    case "GP_White1":
                        Debug.Log("扫描到白色杯子");

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_Two.visible = true;
                            MainViewManager.ScannerFrame_First.visible = false;

                            MainViewManager.Model_list.itemRenderer = RenderListModelIcon;
                            MainViewManager.Model_list.numItems = ModelList.Count;
                            MainViewManager.Model_list.onClickItem.Set(ClickItemModel);

                            // Same handling as the black cup: fill the list and select item 0 if
                            // needed. Here the Christmas components are enabled on the white model
                            // instead.
                            Debug.Log(MainViewManager.Model_list.selectedIndex);

                            if (MainViewManager.Model_list.selectedIndex == -1 || MainViewManager.Model_list.selectedIndex == 0)
                            {
                                //默认显示首个模型
                                GButton firstItem = (MainViewManager.Model_list.GetChildAt(0)).asButton;

                                firstItem.FireClick(true);
                                firstItem.onClick.Call();
                            }

                            if (Model_Type.Equals("2"))
                            {
                                ARModel_White.GetComponent<Christmas_SantaRide>().enabled = true;
                                ARModel_Black.GetComponent<Christmas_SantaRide>().enabled = false;
                            }
                            if (Model_Type.Equals("3"))
                            {
                                ARModel_White.GetComponent<Christmas_SnowMan>().enabled = true;
                                ARModel_Black.GetComponent<Christmas_SnowMan>().enabled = false;
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            if (Scan_Hit)
                            {
                                MainViewManager.ScannerFrame.visible = false;
                                if (ShareREC.IsAvailable())
                                {
                                    Record_btn[0].SetActive(true);
                                }
                            }
                        }

                        break;

                    // The Singapore target plays the tip animations and enables the video player.
                    // Unlike the cups, passcode mode needs no prior lookup here.
                    case "SINGAP":
                        Debug.Log("扫描到新加坡杯子");

                        if (IsModelListMode)
                        {
                            MainViewManager.Tips_Interactive.text = TextConfiguration.Tips_Interactive_Singapore;
                            MainViewManager.Hit_Train.Play();
                            MainViewManager.Tip_Singapore.Play();

                            MainViewManager.ScannerFrame_First.visible = false;
                            vv.enabled = true;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            MainViewManager.Tips_Interactive.text = TextConfiguration.Tips_Interactive_Singapore;
                            MainViewManager.Hit_Train.Play();
                            MainViewManager.Tip_Singapore.Play();

                            MainViewManager.ScannerFrame.visible = false;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }
                        break;


                    #region  新年模块10种
                    //新年模块
                    case "RedPacket":
                        Debug.Log("扫描到红包");
                        // Each new-year target loads ModelList[0] again on every found transition.
                        // The frame and record-button handling below is the same for every
                        // new-year case.
                        ShowNewYearModel(ModelList[0], null, null, RedPacket_Pos, ARModel_RedPacket, ObjectTarget_RedPacket);

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_First.visible = false;
                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            MainViewManager.ScannerFrame.visible = false;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        break;

                    case "RMB100":
                        // Same as the red packet case, using the RMB100 anchor and target.
                        ShowNewYearModel(ModelList[0], null, null, RMB_100, ARModel_RMB100, ObjectTarget_RMB100);

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_First.visible = false;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            MainViewManager.ScannerFrame.visible = false;
                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        break;

                    case "RMB50":
                        // Same pattern with the RMB50 anchor and target.
                        ShowNewYearModel(ModelList[0], null, null, RMB_50, ARModel_RMB50, ObjectTarget_RMB50);

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_First.visible = false;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            MainViewManager.ScannerFrame.visible = false;
                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        break;

                    case "RMB10":
                        // Same pattern with the RMB10 anchor and target.
                        ShowNewYearModel(ModelList[0], null, null, RMB_10, ARModel_RMB10, ObjectTarget_RMB10);

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_First.visible = false;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            MainViewManager.ScannerFrame.visible = false;
                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        break;

                    case "Singapore50":
                        // Same pattern with the Singapore50 anchor and target.
                        ShowNewYearModel(ModelList[0], null, null, Singapore_50, ARModel_Singapore50, ObjectTarget_Singapore50);

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_First.visible = false;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            MainViewManager.ScannerFrame.visible = false;
                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        break;

                    case "RMB20":
                        // Same pattern with the RMB20 anchor and target.
                        ShowNewYearModel(ModelList[0], null, null, RMB_20, ARModel_RMB20, ObjectTarget_RMB20);

                        if (IsModelListMode)
                        {
                            MainViewManager.ScannerFrame_First.visible = false;

                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        if (IsPasscodeMode)
                        {
                            MainViewManager.ScannerFrame.visible = false;
                            if (ShareREC.IsAvailable())
                            {
                                Record_btn[0].SetActive(true);
                            }
                        }

                        break;
                        #endregion
                }

                // Closes the latch, so the found branch waits until the target is lost and the
                // lost branch has run.
                IsShowScan = false;
            }
        }
        else if (IsShowScan == false && RECORD_ISSTART == false)
        {
            // On losing the target, the scanner frames are restored, the record button is hidden
            // and the video stops. New-year models are destroyed, while cup models stay attached
            // to their targets.
            if (IsModelListMode)
            {
                //显示工作界面
                MainViewManager.ScannerFrame_Two.visible = false;
                MainViewManager.ScannerFrame_First.visible = true;

                Record_btn[0].SetActive(false);

            }

            if (IsPasscodeMode)
            {
                MainViewManager.ScannerFrame.visible = true;
                Record_btn[0].SetActive(false);
            }

            //停止视频播放
            vv.enabled = false;


            IsShowScan = true;

            //停止特效显示
            Debug.Log("未扫到");
            // Started by name so that StopCoroutine("Showrmb_png") in the found branch can cancel
            // it.
            StartCoroutine("Showrmb_png");


            // Destroys every new-year instance, so the next detection builds a fresh one.
            if (ARModel_RedPacket != null)
            {
                print("销毁红包");
                Destroy(ARModel_RedPacket);
            }
            if (ARModel_RMB100 != null)
            {
                Destroy(ARModel_RMB100);
            }
            if (ARModel_RMB50 != null)
            {
                Destroy(ARModel_RMB50);
            }
            if (ARModel_RMB20 != null)
            {
                Destroy(ARModel_RMB20);
            }
            if (ARModel_RMB10 != null)
            {
                Destroy(ARModel_RMB10);
            }
            if (ARModel_Singapore50 != null)
            {
                Destroy(ARModel_Singapore50);
            }

            //关闭子物体红包
            RedPacket_obj.SetActive(false);
        }

    }

    IEnumerator Showrmb_png()
    {
        // RMB_ is hidden five seconds after loss, unless a new detection cancels this first.
        yield return new WaitForSeconds(5);
        MainViewManager.RMB_.visible = false;

    }

    //Unity端保存video的回调函数
    public void DoCallBack(int type, string ImagesUrl)
    {
        // The path is stored before branching, so a failed save can be retried with ReSaveImages.
        Resaveimagesurl = ImagesUrl;

        //保存失败弹窗提示
        if (type == 1)
        {
            // Failure: sends a title, a text and the method name "ReSaveImages" to the native tip.
            javaobj.Call("UnityTips", TextConfiguration.ReSaveTips_Title, TextConfiguration.ReSaveTips_Text, "ReSaveImages");
        }
        //保存成功
        if (type == 0)
        {
            // Success: passes the saved path to the native side.
            javaobj.Call("UnitySaveImages", ImagesUrl);
        }

    }

    public void ReSaveImages()
    {
        // Retries with the path stored by the last DoCallBack.
        javaobj.Call("UnitySaveImages", Resaveimagesurl);
    }

    //新年模块的显示模型及图片区域
    public void ShowNewYearModel(ModelProperty model, GProgressBar bar, Action<GProgressBar, float> act, GameObject Pos, GameObject ARmodel_show, GameObject ObjectTarget)
    {
        // Every anchor named in the model's transforms is updated, not only the one passed in.
        // Matching uses separate checks, so an entry updates exactly one anchor, and unknown
        // colors are ignored.
        DownLoadBundleHelper.Inst.LoadBundle((Obj) =>
        {
            Pos[] transforms = model.transform;
            if (transforms.Length != 0)
            {
                foreach (var item in transforms)
                {
                    if (item.color.Equals("redpacket"))
                    {
                        RedPacket_Pos.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        RedPacket_Pos.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        RedPacket_Pos.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));


                    }
                    if (item.color.Equals("rmb100"))
                    {
                        RMB_100.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        RMB_100.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        RMB_100.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));


                    }
                    if (item.color.Equals("rmb50"))
                    {
                        RMB_50.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        RMB_50.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        RMB_50.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));

                    }
                    if (item.color.Equals("singapore50"))
                    {
                        Singapore_50.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        Singapore_50.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        Singapore_50.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));
                    }

                    if (item.color.Equals("rmb20"))
                    {
                        RMB_20.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        RMB_20.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        RMB_20.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));
                    }

                    if (item.color.Equals("rmb10"))
                    {
                        RMB_10.transform.localPosition = new Vector3(float.Parse(item.postionX, CultureInfo.InvariantCulture), float.Parse(item.postionY, CultureInfo.InvariantCulture), float.Parse(item.postionZ, CultureInfo.InvariantCulture));
                        RMB_10.transform.localRotation = Quaternion.Euler(float.Parse(item.rotationX, CultureInfo.InvariantCulture), float.Parse(item.rotationY, CultureInfo.InvariantCulture), float.Parse(item.rotationZ, CultureInfo.InvariantCulture));
                        RMB_10.transform.localScale = new Vector3(float.Parse(item.scaleX, CultureInfo.InvariantCulture), float.Parse(item.scaleY, CultureInfo.InvariantCulture), float.Parse(item.scaleZ, CultureInfo.InvariantCulture));
                    }
                }
            }

            // Set before placement because AddInteractive reads it.
            Model_Type = model.click.ToString();


            // Obj is the loaded prefab, and Pos gives the spawn pose for the target that was
            // found.
            LoadNewYearModelOnTarget(ObjectTarget, Obj, Pos, model.id, ARmodel_show);


        }, model.modelPath, model.bgmPath, bar, act);


    }

    protected virtual void LoadNewYearModelOnTarget(GameObject ObjectTarget, GameObject ShowObj, GameObject ShowPos, string modelname, GameObject ARModel_show)
    {
        // The switch tests the target object's name, not its field, so the new-year target objects
        // must carry these ImageTarget names.
        switch (ObjectTarget.name)
        {
            //新年模块的目标图
            case "ImageTarget_RMB50":
                if (ARModel_RMB50 != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    print("销毁");
                    // The old instance is destroyed at the end of the frame, and the replacement
                    // takes over the field at once.
                    Destroy(ARModel_RMB50);
                }

                //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_RMB50 = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                // Spawned at the anchor's world pose and then reparented to the target, which
                // keeps that pose.
                ARModel_RMB50.transform.parent = ObjectTarget.transform;
                ARModel_RMB50.name = modelname;

                //添加AR复选模型按键
                AddInteractive(ARModel_RMB50);

                if (ARModel_RMB50.GetComponent<AudioSource>() != null)
                {
                    // Audio starts only while this target's own tracking flag is true.
                    if (DefaultTrackableEventHandler.IsFound_RMB50 == true)
                    {
                        if (!ARModel_RMB50.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_RMB50.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;

            case "ImageTarget_RMB100":
                // Same replace, reparent and audio steps for the RMB100 target.
                if (ARModel_RMB100 != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    print("销毁");
                    Destroy(ARModel_RMB100);
                }

                //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_RMB100 = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                ARModel_RMB100.transform.parent = ObjectTarget.transform;
                ARModel_RMB100.name = modelname;

                //添加AR复选模型按键
                AddInteractive(ARModel_RMB100);

                if (ARModel_RMB100.GetComponent<AudioSource>() != null)
                {
                    if (DefaultTrackableEventHandler.IsFound_RMB100 == true)
                    {
                        if (!ARModel_RMB100.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_RMB100.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;

            case "ImageTarget_RedPackage":
                // Same steps for the red packet target.
                if (ARModel_RedPacket != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    print("销毁");
                    Destroy(ARModel_RedPacket);
                }

                //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_RedPacket = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                ARModel_RedPacket.transform.parent = ObjectTarget.transform;
                ARModel_RedPacket.name = modelname;

                //添加AR复选模型按键
                AddInteractive(ARModel_RedPacket);

                if (ARModel_RedPacket.GetComponent<AudioSource>() != null)
                {
                    if (DefaultTrackableEventHandler.IsFound_RedPacket == true)
                    {
                        if (!ARModel_RedPacket.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_RedPacket.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;

            case "ImageTarget_Singapore50":
                //新加坡人民币50
                if (ARModel_Singapore50 != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    print("销毁");
                    Destroy(ARModel_Singapore50);
                }
                //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_Singapore50 = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                ARModel_Singapore50.transform.parent = ObjectTarget.transform;
                ARModel_Singapore50.name = modelname;

                //添加AR复选模型按键
                AddInteractive(ARModel_Singapore50);

                if (ARModel_Singapore50.GetComponent<AudioSource>() != null)
                {
                    if (DefaultTrackableEventHandler.IsFound_Singapore50 == true)
                    {
                        if (!ARModel_Singapore50.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_Singapore50.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;

            case "ImageTarget_RMB20":
                // Same steps for the RMB20 target.
                if (ARModel_RMB20 != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    print("销毁");
                    Destroy(ARModel_RMB20);
                }
                //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_RMB20 = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                ARModel_RMB20.transform.parent = ObjectTarget.transform;
                ARModel_RMB20.name = modelname;

                //添加AR复选模型按键
                AddInteractive(ARModel_RMB20);

                if (ARModel_RMB20.GetComponent<AudioSource>() != null)
                {
                    if (DefaultTrackableEventHandler.IsFound_RMB20 == true)
                    {
                        if (!ARModel_RMB20.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_RMB20.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;

            case "ImageTarget_RMB10":
                // Same steps for the RMB10 target.
                if (ARModel_RMB10 != null)
                {
                    //有动画模型,则先销毁，等会重新加载
                    print("销毁");
                    Destroy(ARModel_RMB10);
                }
                //加载模型  让模型为   目标图的子物体  
                //根据摄像头显示的图片位置找到相应的子物体，相应的a模型，b模型
                //从bundle读取的模型   a和b
                ARModel_RMB10 = Instantiate(ShowObj, ShowPos.transform.position, ShowPos.transform.rotation);
                ARModel_RMB10.transform.parent = ObjectTarget.transform;
                ARModel_RMB10.name = modelname;

                //添加AR复选模型按键
                AddInteractive(ARModel_RMB10);

                if (ARModel_RMB10.GetComponent<AudioSource>() != null)
                {
                    if (DefaultTrackableEventHandler.IsFound_RMB10 == true)
                    {
                        if (!ARModel_RMB10.GetComponent<AudioSource>().isPlaying)
                        {
                            ARModel_RMB10.GetComponent<AudioSource>().Play();
                        }
                    }
                }

                break;
        }
    }

    //点击红包，摆出子物体上红包模型部分
    public void ShowWishes()
    {
        // Hides the red packet first; the wishes panel appears only when the request returns.
        RedPacket_obj.SetActive(false);
        StartCoroutine(ModelRequest.Inst.GetNewYearWishes((wishes) =>
        {
            print(wishes);

            // The reply must contain at least two '+' characters and is split at the first two.
            // "A+B+C" gives A, B and C, and "A+B+C+D" leaves "C+D" as the third part.
            string text1 = wishes.Substring(0, wishes.IndexOf("+"));
            Debug.Log("t1:" + text1);
            string secend = wishes.Substring(wishes.IndexOf("+") + 1);
            print("secend:" + secend);

            string text2 = secend.Substring(0, secend.IndexOf("+"));
            Debug.Log("t2:" + text2);
            string text3 = secend.Substring(secend.IndexOf("+") + 1);
            Debug.Log("t3:" + text3);

            ShowText.SetActive(true);

            // The three texts fill the first three Text children of ShowText's first child, in
            // order.
            ShowText.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = text1;
            ShowText.transform.GetChild(0).GetChild(1).GetComponent<Text>().text = text2;
            ShowText.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = text3;

            // The integer Range excludes its maximum, so the index runs from 0 to Length − 1. At
            // least one sprite is needed.
            int s1 = UnityEngine.Random.Range(0, newyear_sprite.Length);
            ShowText.GetComponent<Image>().sprite = newyear_sprite[s1];
        }, "jznf"));
    }

    //点击关闭页面上的下拉物体
    public void ClosePage()
    {
        // Only hides the wishes panel; the red packet is not shown again here.
        ShowText.SetActive(false);
    }

    #region 与网页通信

    private void OnDisable()
    {
        // Unsubscribes and hides without animation. OnDestroy repeats this, which is harmless
        // because removing a handler that is not attached does nothing.
        WebViewSingle.Inst.OnMessageReceived -= UnityReceiveMessage;
        WebViewSingle.Inst.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
    }

    private void OnDestroy()
    {
        // Same teardown as OnDisable, for when the object is destroyed.
        WebViewSingle.Inst.OnMessageReceived -= UnityReceiveMessage;
        WebViewSingle.Inst.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
    }

    public void UnityReceiveMessage(UniWebView view, UniWebViewMessage message)
    {
        // Only messages with the path "GPPRO" are handled; the page code is read from their
        // "pagecode" argument.
        if (message.Path.Equals("GPPRO"))
        {
            string pagecode = message.Args["pagecode"];

            Debug.Log(message.RawMessage);

            // "hide" slides the web view out and unsubscribes. It clears isLoadingWeb, so the next
            // InitalData does not reopen the view.
            if (pagecode.Equals("hide"))
            {
                WebViewSingle.Inst.Hide(true, UniWebViewTransitionEdge.Bottom, 0.4f);
                WebViewSingle.Inst.OnMessageReceived -= UnityReceiveMessage;
                ConstantValue.isLoadingWeb = false;
            }

            else
            {
                // Any other code becomes a scene name through PageCode and is stored for the
                // Loading scene. isLoadingWeb stays true, so InitalData reopens the web view when
                // this scene is loaded again.
                ConstantValue.LoadingSceneName = ((PageCode)Enum.Parse(typeof(PageCode), pagecode)).ToString();
                javaobj.Call("UnityHideNavigationBar");
                SceneManager.LoadScene("Loading");
                ConstantValue.isLoadingWeb = true;
            }

        }
    }
    #endregion

}
