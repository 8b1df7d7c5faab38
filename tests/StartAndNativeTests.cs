/*
 * Checks what the first frame prepares and how the app answers the native side. The tests feed it
 * messages through send commands or static calls, then read the statics in ConstantValue, the
 * files under Data, the calls made to the activity and the console output. Start is used where the
 * first requests must finish before the asserts; some tests run only Run(Login) or a single frame.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartAndNativeTests : AppTest
{
    /// <summary>
    /// Reads the first Text under the object, including inactive ones, so the label of a hidden
    /// button can still be read; it throws if there is none.
    /// </summary>
    private static string Text(GameObject obj) { return obj.GetComponentsInChildren<Text>(true)[0].text; }

    [Fact]
    public void StartPreparesTheScreenCachesAndData()
    {
        Start();

        Assert.Equal("录制", Text(App.Controller.Record_btn[0]));
        Assert.Equal("暂停", Text(App.Controller.Record_btn[1]));
        Assert.True(Shown("Scan_btn"));
        Assert.False(Shown("ScannerFrame"));
        // Each cache folder is created under the data folder, and version.txt is written with the
        // app's version.
        foreach (string folder in new[] { "Model", "Video", "Text", "Music", "Singapore" }) Assert.True(Directory.Exists(Path.Combine(Data, folder)));
        Assert.Equal("{\"version\":\"1.0.0\"}", File.ReadAllText(Path.Combine(Data, "version.txt")));
        Assert.Contains("UnityHideSplash()", Calls);
        Assert.DoesNotContain(Calls, c => c.Contains("网络未连接"));
        Assert.NotNull(Find("ImageTarget_Singapore/TV").GetComponent<Touchs>());
    }

    [Fact]
    public void StartWithAnotherVersionEmptiesTheCachesAndTellsWhenOffline()
    {
        // A cached bundle and an older version stamp are set up before the first frame runs, with
        // the network marked unreachable.
        Directory.CreateDirectory(Path.Combine(Data, "Model"));
        File.WriteAllText(Path.Combine(Data, "Model", "Old.bundle"), "{}");
        File.WriteAllText(Path.Combine(Data, "version.txt"), "{\"version\":\"0.9\"}");
        Application.internetReachability = NetworkReachability.NotReachable;

        Run("frames 1");

        // The version mismatch empties the caches and rewrites the stamp; being offline adds the
        // no-network tip.
        Assert.False(File.Exists(Path.Combine(Data, "Model", "Old.bundle")));
        Assert.Contains("1.0.0", File.ReadAllText(Path.Combine(Data, "version.txt")));
        Assert.Contains("UnityTips(1, 网络未连接)", Calls);
    }

    [Fact]
    public void LogInStoresTheUserAndLocationOnlyWithBothCoordinates()
    {
        Run(Login);
        Assert.Equal("u1", ConstantValue.UserIdValue);
        Assert.Equal("t1", ConstantValue.TokenVaule);
        Assert.Equal("d1", ConstantValue.UserUdid);
        Assert.Equal("上海", ConstantValue.UserCity);
        // The coordinates are stored longitude first: latitude 31.2 and longitude 121.4 become
        // "121.4,31.2".
        Assert.Equal("121.4,31.2", ConstantValue.location);

        // The user id is still taken from this login, but the empty longitude clears the stored
        // location.
        Run("send SendTokenToUnity {\"token\":\"t2\",\"userId\":\"u2\",\"latitude\":\"31.2\",\"longitude\":\"\",\"city\":\"\",\"udid\":\"\"}");
        Assert.Equal("u2", ConstantValue.UserIdValue);
        Assert.Equal(string.Empty, ConstantValue.location);
    }

    [Fact]
    public void ServerSwitchTakesTheUrlOnlyForVariableZero()
    {
        Assert.Equal(ServerUrl, ConstantValue.Https_Test);
        Assert.False(ConstantValue.ONLINE_OFFLINE);

        Run("send UnityOnline_Offine {\"variable\":\"1\",\"url\":\"http://localhost:1\"}", "send UnityOnline_Offine");
        Assert.Equal(ServerUrl, ConstantValue.Https_Test);
    }

    [Fact]
    public void WhatToScanAsksTheActivity()
    {
        Start("click ScanWhat_btn");
        Assert.Contains("UnityWhatScanning()", Calls);
    }

    [Fact]
    public void MoreExperiencesShowsThePageWhichHidesOrLoadsAnExperience()
    {
        Start("click ScanMore_btn");
        UniWebView web = Find("UniVebView").GetComponent<UniWebView>();
        Assert.True(web.shown);
        Assert.Equal(ServerUrl + "/Experience", web.url);

        // The hide page code closes the page without starting an experience.
        Run("web GPPRO?pagecode=hide");
        Assert.False(web.shown);
        Assert.False(ConstantValue.isLoadingWeb);

        // Any other page code becomes the scene to load: the navigation bar is hidden and the
        // loading flag is raised.
        Run("click ScanMore_btn", "web GPPRO?pagecode=PicoCup");
        Assert.Equal("PicoCup", ConstantValue.LoadingSceneName);
        Assert.Contains("UnityHideNavigationBar()", Calls);
        Assert.Contains("[scene] Loading", Output);
        Assert.True(ConstantValue.isLoadingWeb);

        // Back from the experience, the next start opens the page again.
        App = new HostScene(Data, ServerUrl);
        Run("frames 1");
        Assert.True(Find("UniVebView").GetComponent<UniWebView>().shown);
    }

    [Fact]
    public void RecordingCountsDownPausesAndStopsAfterFifteenSeconds()
    {
        // After 30 frames the timer reads 00:14 and the third record button is showing.
        Start("send StartRecord", "frames 30");
        Assert.Equal("00:14", Text(App.Controller.Timer_text));
        Assert.True(App.Controller.Record_btn[2].activeSelf);

        // While paused the button reads 继续 and the timer keeps 00:14 through 60 frames.
        Run("send PasuseRecord", "frames 60");
        Assert.Equal("继续", Text(App.Controller.Record_btn[1]));
        Assert.Equal("00:14", Text(App.Controller.Timer_text));

        Run("send PasuseRecord", "frames 450");
        Assert.Equal("暂停", Text(App.Controller.Record_btn[1]));
        Assert.Contains("[recorder] stop", Output);
        // The path is whatever lies between "UnitySendVedioPath(" and the closing bracket; the
        // clip must exist at that path.
        string clip = Calls.Find(c => c.StartsWith("UnitySendVedioPath("));
        Assert.True(File.Exists(clip.Substring("UnitySendVedioPath(".Length).TrimEnd(')')));
        Assert.False(App.Controller.Record_btn[2].activeSelf);
        Assert.False(App.Controller.Timer_text.activeSelf);
    }

    [Fact]
    public void StopRecordStopsAtOnce()
    {
        // Stopped after 10 frames, the clip is sent once, and the 500 frames that follow do not
        // send it again.
        Start("send StartRecord", "frames 10", "send StopRecord", "frames 500");
        Assert.Single(Calls.FindAll(c => c.StartsWith("UnitySendVedioPath(")));
    }

    [Fact]
    public void TorchTurnsOnAndOff()
    {
        Start("send FlashLight");
        Assert.Contains("[camera] torch on", Output);
        Assert.Equal("torch_on", Find("Canvas/FlashLight").GetComponent<Image>().sprite.name);

        Run("send FlashLight");
        Assert.Contains("[camera] torch off", Output);
        Assert.Equal("torch_off", Find("Canvas/FlashLight").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void SaveResultSavesOrOffersToSaveAgain()
    {
        Start();
        // Code 0 passes the path on to be saved at once; code 1 brings up the retry tip, and
        // ReSaveImages then saves that last path.
        MainController.callback(0, "/clips/a.mp4");
        Assert.Contains("UnitySaveImages(/clips/a.mp4)", Calls);

        MainController.callback(1, "/clips/b.mp4");
        Assert.Contains("UnityTips(保存失败, 是否重新保存？, ReSaveImages)", Calls);
        Run("send ReSaveImages");
        Assert.Contains("UnitySaveImages(/clips/b.mp4)", Calls);
    }

    [Fact]
    public void ModelToJsonWrapsTheModelsInCollections()
    {
        // The list is wrapped under a collections key; parsing it back with JsonUtility gives the
        // ids in order and m1's click count of 6.
        string json = MainController.ModelToJson(new List<ModelProperty> { new ModelProperty { id = "m1", click = 6 }, new ModelProperty { id = "m2" } });
        ModelDataInfo info = JsonUtility.FromJson<ModelDataInfo>(json);
        Assert.StartsWith("{\"collections\":[{\"id\":\"m1\"", json);
        Assert.Equal(new[] { "m1", "m2" }, System.Array.ConvertAll(info.collections, m => m.id));
        Assert.Equal(6, info.collections[0].click);
    }
}
