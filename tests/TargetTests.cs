using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using FairyGUI;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;
using Xunit;

public class TargetTests : AppTest
{
    /// <summary>
    /// Adds a named child with one component T under the object at the path; Find must return an
    /// active object there, or this throws.
    /// </summary>
    private static GameObject Add<T>(string parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.parent = Find(parent).transform;
        child.AddComponent<T>();
        return child;
    }

    [Fact]
    public void TargetFoundPlaysByModelTypeAndLostStopsAndHides()
    {
        // Built under the black cup after the first frame: an animated child, an inactive particle
        // child and a body with a renderer, collider and canvas, with the model type set directly
        // on the static.
        Run("frames 1");
        GameObject windmill = Add<Animation>("ObjectTarget_Black", "Windmill");
        GameObject snow = Add<ParticleSystem>("ObjectTarget_Black", "Snow");
        snow.SetActive(false);
        GameObject body = Add<MeshRenderer>("ObjectTarget_Black", "Body");
        body.AddComponent<BoxCollider>();
        body.AddComponent<Canvas>();
        MainController.Model_Type = "2";

        Run("track GP_Black1 TRACKED");
        Assert.True(DefaultTrackableEventHandler.IsFound_black && DefaultTrackableEventHandler.IsFound);
        Assert.Equal("GP_Black1", DefaultTrackableEventHandler.CurrentTrackableName);
        // Only the child's Animation plays, not the target's own; the snow particle plays even
        // though its object is inactive.
        Assert.True(Find("ObjectTarget_Black").GetComponent<AudioSource>().isPlaying);
        Assert.True(windmill.GetComponent<Animation>().isPlaying);
        Assert.False(Find("ObjectTarget_Black").GetComponent<Animation>().isPlaying);
        Assert.True(snow.GetComponent<ParticleSystem>().isPlaying);

        // Tracking also ends from EXTENDED_TRACKED.
        Run("track GP_Black1 EXTENDED_TRACKED", "track GP_Black1 NOT_FOUND");
        Assert.False(body.GetComponent<MeshRenderer>().enabled);
        Assert.False(body.GetComponent<BoxCollider>().enabled);
        Assert.False(snow.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(DefaultTrackableEventHandler.IsFound_black || DefaultTrackableEventHandler.IsFound);
        Assert.False(Find("ObjectTarget_Black").GetComponent<AudioSource>().isPlaying);
        Assert.False(windmill.GetComponent<Animation>().isPlaying);

        Run("track GP_Black1 TRACKED");
        // Found again, the body gets back its renderer and collider and also its canvas.
        Assert.True(body.GetComponent<MeshRenderer>().enabled && body.GetComponent<BoxCollider>().enabled && body.GetComponent<Canvas>().enabled);

        Run("track GP_Black1 NOT_FOUND");
        Assert.False(DefaultTrackableEventHandler.IsFound_black || DefaultTrackableEventHandler.IsFound);
        Assert.False(Find("ObjectTarget_Black").GetComponent<AudioSource>().isPlaying);
        Assert.False(windmill.GetComponent<Animation>().isPlaying);
        // This loss comes straight from TRACKED, and it too disables the canvas that the earlier
        // loss left alone.
        Assert.False(body.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void CupInListModeShowsTheListAndLoadsTheChosenModelOnBothCups()
    {
        Start("track GP_White1 TRACKED", "frames 1", "wait");

        Assert.True(Shown("Model_list"));
        GList list = (GList)Ui("Model_list");
        // The server lists four models; the first is selected, its bar reads 100 with no load
        // mark, and its model sits on both cups at local height 0.5.
        Assert.Equal(4, list.numItems);
        Assert.Equal("金猪送福", list.GetChildAt(0).asButton.title);
        Assert.Equal(0, list.selectedIndex);
        Assert.Equal(100, list.GetChildAt(0).asCom.GetChild("modelbar").asProgress.value);
        Assert.False(list.GetChildAt(0).asCom.GetChild("load").visible);
        Assert.NotNull(Find("ObjectTarget_White/m1").GetComponent<NewYear_Pig>());
        Assert.NotNull(Find("ObjectTarget_Black/m1"));
        Assert.True(Find("ObjectTarget_White/m1").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.5f, Find("ObjectTarget_White/m1").transform.localPosition.y);

        Run("item Model_list 1");
        // Any model but the first needs a login first.
        Assert.Contains("UnityLogin()", Calls);

        Run(Login, "item Model_list 1", "wait");
        // Choosing m2 removes m1 from the white cup and gives m2 its Interactive component.
        Assert.Null(Find("ObjectTarget_White/m1"));
        Assert.NotNull(Find("ObjectTarget_Black/m2").GetComponent<Interactive>());
        Assert.Equal("点击模型有惊喜", Ui("Tips_Interactive").text);

        // Next start: the cached models show neither bar nor lock.
        Restart(ServerUrl);
        Start("track GP_Black1 TRACKED", "frames 1");
        list = (GList)Ui("Model_list");
        // The second model was loaded in the run before, so it shows no bar; the third was never
        // loaded and still shows its load mark.
        Assert.False(list.GetChildAt(1).asCom.GetChild("modelbar").visible);
        Assert.True(list.GetChildAt(2).asCom.GetChild("load").visible);
    }

    [Fact]
    public void ChristmasModelFirstInAListOfThreeLoadsOnBothCupsAndTheThirdCanBeChosen()
    {
        // A server whose list holds three models, Santa first; its files come from the usual server.
        string serverData = Directory.CreateDirectory(Path.Combine(Data, "ChristmasServer")).FullName;
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*.json"))
        {
            // Each JSON file is copied with the {base} placeholder replaced by the usual server's
            // URL, so the files still come from there.
            File.WriteAllText(Path.Combine(serverData, Path.GetFileName(file)), File.ReadAllText(file).Replace("{base}", ServerUrl));
        }
        JsonArray models = JsonNode.Parse(File.ReadAllText(Path.Combine(serverData, "models.json")))["0"].AsArray();
        // Models 2, 3 and 0 of the usual list make up the new order, so item 2 of the new list is
        // the usual first model, m1.
        JsonArray three = new JsonArray(models[2].DeepClone(), models[3].DeepClone(), models[0].DeepClone());
        File.WriteAllText(Path.Combine(serverData, "models.json"), new JsonObject { ["0"] = three }.ToJsonString());
        AppServer christmas = new AppServer(serverData, FreePort());
        christmas.Start();
        Restart(christmas.Url);

        Start(Login, "track GP_White1 TRACKED", "frames 1", "wait");
        // Santa's ride runs only on the white cup, which is the one tracked.
        Assert.True(Find("ObjectTarget_White/m3").GetComponent<Christmas_SantaRide>().enabled);
        Assert.False(Find("ObjectTarget_Black/m3").GetComponent<Christmas_SantaRide>().enabled);

        Run("item Model_list 2", "wait");
        Assert.NotNull(Find("ObjectTarget_White/m1").GetComponent<NewYear_Pig>());
        christmas.Stop();
    }

    [Fact]
    public void SingaporeCupPlaysTheDownloadedVideosAndSavesThem()
    {
        Start("track SINGAP TRACKED", "frames 1");
        UnityEngine.Video.VideoPlayer player = App.Controller.vv;
        // The Singapore target plays its tip, sets the interactive text and plays the first
        // downloaded video, keeping the other tips hidden.
        Assert.Contains("[ui] play Tip_Singapore", Output);
        Assert.Equal("点击电视切换视频", Ui("Tips_Interactive").text);
        Assert.True(player.isPlaying);
        Assert.EndsWith("Singapore/singapore1.mp4", player.url);
        Assert.False(App.Controller.Tips.activeSelf);

        // After the wait the second video has been downloaded, and the player switches to its
        // file.
        Run("touch ChangeTV", "wait");
        Assert.EndsWith("Singapore/singapore2.mp4", player.url);
        Assert.True(File.Exists(player.url));

        Run("touch Save");
        Assert.Contains("UnitySaveImages(" + player.url + ")", Calls);

        // With the file removed, saving gives the retry tip instead of a save call.
        File.Delete(player.url);
        Run("touch Save");
        Assert.Contains("UnityTips(保存失败, 是否重新保存？, ReSaveImages)", Calls);
    }

    [Fact]
    public void TvTappedBeforeTheVideoDataCameTellsToWait()
    {
        // The free port has no listener, so the video data never arrives.
        Restart("http://localhost:" + FreePort());
        Start("track SINGAP TRACKED", "touch ChangeTV", "touch ChangeTV");
        // Two taps before the data comes give a single wait tip.
        Assert.Single(Calls.FindAll(c => c == "UnityTips(0, 视频加载中，请稍候)"));

        Run("touch Save");
        // Save gives a second wait tip, and the player is never given a URL.
        Assert.Equal(2, Calls.FindAll(c => c == "UnityTips(0, 视频加载中，请稍候)").Count);
        Assert.Null(App.Controller.vv.url);
    }

    [Fact]
    public void NewYearTargetShowsTheFirstModelUntilLost()
    {
        Start("track RMB100 TRACKED", "frames 1", "wait");
        GameObject model = Find("ImageTarget_RMB100/m1");
        // The model's world position is x 30, y 0.2, and it plays the pig clip.
        Assert.Equal(30f, model.transform.position.x);
        Assert.Equal(0.2f, model.transform.position.y);
        Assert.True(model.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("pig", model.GetComponent<AudioSource>().clip.name);

        Run("track RMB100 NOT_FOUND", "frames 1");
        // Compared with the stub's == so that a destroyed model counts as null; Assert.Null checks
        // the plain reference, which is still set.
        Assert.True(model == null);
        Assert.False(App.Controller.RedPacket_obj.activeSelf);
    }

    [Fact]
    public void PigTappedOpensTheRedPacketWithAWish()
    {
        // Touching the model placed under the red-packet target opens the red packet.
        Start("track RedPacket TRACKED", "frames 1", "wait", "touch ImageTarget_RedPackage/m1");
        Assert.True(App.Controller.RedPacket_obj.activeSelf);

        Run("send ShowWishes", "wait");
        Assert.False(App.Controller.RedPacket_obj.activeSelf);
        GameObject showText = App.Controller.ShowText;
        Assert.True(showText.activeSelf);
        Text[] lines = showText.GetComponentsInChildren<Text>();
        // The three wish lines, joined with +, must match one of the three sets, and the image
        // must be one of the controller's New Year sprites.
        Assert.Contains(lines[0].text + "+" + lines[1].text + "+" + lines[2].text, new[] { "金猪迎春+福满人间+万事如意", "新春快乐+阖家幸福+岁岁平安", "吉祥如意+财源广进+身体健康" });
        Assert.Contains(showText.GetComponent<Image>().sprite, App.Controller.newyear_sprite);

        Run("send ClosePage");
        Assert.False(showText.activeSelf);
    }

    [Fact]
    public void TappedModelsPlayTheirEffectOrAnimationOnTheTrackedCupOnly()
    {
        // Touching m2 plays its Smoke effect but not Hit_Effect.
        Start(Login, "track GP_White1 TRACKED", "frames 1", "wait", "item Model_list 1", "wait", "touch ObjectTarget_White/m2");
        Assert.True(Find("ObjectTarget_White/m2/Smoke").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(Find("ObjectTarget_White/m2/Hit_Effect").GetComponent<ParticleSystem>().isPlaying);

        Run("track GP_Black1 TRACKED", "item Model_list 2", "wait");
        // With the black cup tracked, the white cup's Santa stays disabled, and touching it there
        // plays nothing.
        Assert.False(Find("ObjectTarget_White/m3").GetComponent<Christmas_SantaRide>().enabled);
        Run("touch ObjectTarget_White/m3");
        Assert.False(Find("ObjectTarget_White/m3").GetComponent<Animation>().isPlaying);

        Run("touch ObjectTarget_Black/m3");
        Assert.True(Find("ObjectTarget_Black/m3").GetComponent<Animation>().isPlaying);
        // On the tracked black cup, touching m3 plays both its own animation and its Windmill
        // child's.
        Assert.True(Find("ObjectTarget_Black/m3/Windmill").GetComponent<Animation>().isPlaying);
    }

    [Fact]
    public void BundleIsDownloadedOnceWithProgressAndItsMusic()
    {
        Start();
        List<float> progress = new List<float>();
        List<GameObject> loaded = new List<GameObject>();
        GProgressBar bar = new GProgressBar();
        // Called directly, with a fresh progress bar and a callback that records every value
        // reported.
        DownLoadBundleHelper.Inst.LoadBundle(loaded.Add, ServerUrl + "/Train.bundle", ServerUrl + "/train.mp3", bar, (b, value) => progress.Add(value));
        Run("wait");

        Assert.Equal("Train", loaded[0].name);
        Assert.Equal("train", loaded[0].GetComponent<AudioSource>().clip.name);
        Assert.Equal(2, loaded[0].transform.childCount);
        // The bundle gets its music as an AudioSource clip and keeps its two children; the last
        // value reported is 0.
        Assert.Equal(0, progress[progress.Count - 1]);
        Assert.True(File.Exists(Path.Combine(Data, "Model", "Train.bundle")));
        Assert.True(File.Exists(Path.Combine(Data, "Music", "train.mp3")));

        // From the cache: nothing is downloaded, so nothing is reported.
        int reported = progress.Count;
        // Neither URL has a server behind it, so the second load can only come from Train.bundle
        // and train.mp3 cached under Model and Music.
        DownLoadBundleHelper.Inst.LoadBundle(loaded.Add, "http://localhost:" + FreePort() + "/Train.bundle", "http://localhost:1/train.mp3", bar, (b, value) => progress.Add(value));
        Run("wait");
        Assert.Equal(2, loaded.Count);
        Assert.Equal(reported, progress.Count);
    }
}
