/*
 * Drives the passcode query screen through host commands and checks the native calls, 3D text and
 * models that follow. Most tests log in with Login and open the scanner before they query. Query
 * always types a code, clicks Query, waits and runs 31 frames, so each call adds at most one new
 * tip to Calls. The tests read the VText components that the controller exposes to check the bound
 * text.
 */
using FairyGUI;
using UnityEngine;
using Xunit;

public class PasscodeTests : AppTest
{
    /// <summary>
    /// Returns the text that the object's VText component was told to render; throws a
    /// NullReferenceException when the object has no such component, since GetComponent then gives
    /// null.
    /// </summary>
    private static string Text3D(GameObject obj) { return obj.GetComponent<VTextInterface>().RenderText; }

    private void Query(string passcode)
    {
        Run("type Input " + passcode, "click Query", "wait", "frames 31");
    }

    [Fact]
    public void QueryAsksToLogInAndRefusesBadPasscodes()
    {
        // The second send empties the user id, so the click on Query happens while logged out and
        // must ask the activity to log in.
        Start(Login, "click Scan_btn", "send SendTokenToUnity {\"userId\":\"\",\"latitude\":\"\",\"longitude\":\"\"}", "click Query", "frames 31");
        Assert.Contains("UnityLogin()", Calls);

        // Logged in again but with nothing typed, the same click asks for a passcode instead.
        Run(Login, "click Query", "frames 31");
        Assert.Contains("UnityTips(1, 请输入口令码)", Calls);

        Query("GP201");
        Query("ZZZZZZ");
        // A short code and an unknown code give the same wrong-code tip, so it is counted twice,
        // and no m2 model is placed under the white cup.
        Assert.Equal(2, Calls.FindAll(c => c == "UnityTips(1, 口令码有误)").Count);
        Assert.Null(GameObject.Find("ObjectTarget_White/m2"));
    }

    [Fact]
    public void QueryBindsAFreePasscodeAndShowsItsModelAndText()
    {
        Start(Login, "click Scan_btn");
        Query("LONG99");

        Assert.Contains("UnityTips(0, 口令「小王」绑定成功)", Calls);
        Assert.NotNull(GameObject.Find("ObjectTarget_White/m4"));
        Assert.NotNull(GameObject.Find("ObjectTarget_Black/m4"));
        // The bound text is broken with \r\n every eight characters: its twenty characters come
        // out as lines of 8, 8 and 4.
        Assert.Equal("一二三四五六七八\r\n九十一二三四五六\r\n七八九十", Text3D(App.Controller.Text3D_White));
        Assert.Equal(Text3D(App.Controller.Text3D_White), Text3D(App.Controller.Text3D_Singapore));

        // The same user again: already theirs.
        Query("LONG99");
        Assert.Contains("UnityTips(1, 口令正确)", Calls);

        Query("GP2018");
        Assert.Equal("新年快乐", Text3D(App.Controller.Text3D_Black));
    }

    [Fact]
    public void QueryOfAPasscodeHeldByAnotherUserOnlyTells()
    {
        Start(Login, "click Scan_btn");
        Query("XMAS24");
        // A second user logs in with only a user id, then leaves and reopens the scanner before
        // querying the code that u1 bound.
        Run("send SendTokenToUnity {\"token\":\"\",\"userId\":\"u2\",\"latitude\":\"\",\"longitude\":\"\",\"city\":\"\",\"udid\":\"\"}");
        Run("click Back_btn", "click Scan_btn");
        Query("XMAS24");

        Assert.Contains("UnityTips(0, 口令「小红」已被他人绑定)", Calls);
        // Only the tip is shown for another user's code, so the white cup's text stays empty.
        Assert.Equal(string.Empty, Text3D(App.Controller.Text3D_White));
    }

    [Fact]
    public void MenuListsTheUsersPasscodesAndFillsTheInput()
    {
        Start(Login, "click Scan_btn");
        Query("GP2018");
        Query("LONG99");
        Run("click Drop_Down", "wait");

        Assert.True(Shown("Menu"));
        Assert.False(Shown("Query"));
        GList menu = (GList)Ui("Menu_list");
        // Two codes were bound, so the menu has two rows, and the second row is the later LONG99.
        Assert.Equal(2, menu.numItems);
        Assert.Equal("小王", menu.GetChildAt(1).asCom.GetChild("Nickname").text);

        Run("item Menu_list 1");
        Assert.Equal("LONG99", Ui("Input").text);
        Assert.False(Shown("Menu"));
        Assert.True(Shown("Query"));

        // Two clicks in a row open the menu and close it again.
        Run("click Drop_Down", "click Drop_Down");
        Assert.False(Shown("Menu"));
    }

    [Fact]
    public void ScanNeedsLogInAndBackReturnsToTheModelList()
    {
        Start("click Scan_btn");
        Assert.Contains("UnityLogin()", Calls);
        Assert.False(Shown("ScannerFrame"));

        Run(Login, "click Scan_btn");
        Assert.True(Shown("Query"));
        Query("GP2018");

        Run("click Back_btn");
        Assert.False(Shown("ScannerFrame"));
        Assert.True(Shown("ScannerFrame_First"));
        // Going back also clears the 3D text that the earlier query set.
        Assert.Equal(string.Empty, Text3D(App.Controller.Text3D_White));
    }

    [Fact]
    public void CupFoundAfterAGoodQueryHidesTheScanFrame()
    {
        Start(Login, "click Scan_btn");
        Query("GP2018");
        Query("GP2018");
        // After a good query the scan frame stays up until the cup is tracked; one frame after
        // tracking, it hides and the first record button shows.
        Assert.True(Shown("ScannerFrame"));

        Run("track GP_White1 TRACKED", "frames 1");
        Assert.False(Shown("ScannerFrame"));
        Assert.True(App.Controller.Record_btn[0].activeSelf);
    }
}
