/*
 * The texts the app shows.
 */
public class TextConfiguration
{
    /// <summary>
    /// Every text here is null until Inst runs, and Inst sets every field again on each call.
    /// </summary>
    public static string Record_Text;
    public static string Pause_Text;
    public static string Continue_Text;
    public static string Stop_Text;
    public static string Message_First_1;
    public static string Message_First_2;
    public static string Message_Two_1;
    public static string Message_Two_2;
    public static string InputTips_Right;
    public static string InputTips_Error;
    public static string InputTips_Null;
    public static string Tips_SecretKey;
    public static string Tips_Interactive_Train;
    public static string Tips_Interactive_Christmas1;
    public static string Tips_Interactive_Christmas2;
    public static string Tips_Interactive_Singapore;
    public static string NetWorkState;
    public static string DownLoadTips;
    public static string ReSaveTips_Title;
    public static string ReSaveTips_Text;

    /// <summary>
    /// Fills each field with a fixed Chinese text; nothing is read from a file or from the device
    /// language.
    /// </summary>
    public static void Inst()
    {
        Record_Text = "录制";
        Pause_Text = "暂停";
        Continue_Text = "继续";
        Stop_Text = "停止";
        // The two parts open and close corner brackets, so a passcode X placed between them reads
        // 口令「X」绑定成功; Message_Two_1 and Message_Two_2 wrap it the same way with another ending.
        Message_First_1 = "口令「";
        Message_First_2 = "」绑定成功";
        Message_Two_1 = "口令「";
        Message_Two_2 = "」已被他人绑定";
        InputTips_Right = "口令正确";
        InputTips_Error = "口令码有误";
        InputTips_Null = "请输入口令码";
        Tips_SecretKey = "视频加载中，请稍候";
        Tips_Interactive_Train = "点击模型有惊喜";
        Tips_Interactive_Christmas1 = "点击圣诞老人有惊喜";
        Tips_Interactive_Christmas2 = "点击雪人有惊喜";
        Tips_Interactive_Singapore = "点击电视切换视频";
        NetWorkState = "网络未连接";
        DownLoadTips = "视频下载中…";
        ReSaveTips_Title = "保存失败";
        ReSaveTips_Text = "是否重新保存？";
    }
}
