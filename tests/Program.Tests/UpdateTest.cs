/*
 * Tests for UpdateCtrl inside a built test scene. Scene creates a fresh object tree and wires
 * every field the controller uses. Each test then calls its handlers and checks the results: which
 * panels are active (through Shown), the settings.sav file, and the recorded Android calls. Every
 * test calls Scene before Init or StartUpdate.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests;

public class UpdateTest : SceneTest
{
    UpdateCtrl up;

    /// <summary>
    /// Places UpdateCtrl at root/Ctrl and its panels and toggles under root, with the prompt
    /// inactive. It then runs one frame before the test touches up.
    /// </summary>
    void Scene(string root)
    {
        Obj(root, typeof(SLControl));
        up = Add<UpdateCtrl>(root + "/Ctrl");
        up.AutoUpdate = Obj(root + "/Auto");
        up.AutoUpdate.SetActive(false);
        up.UP = Obj(root + "/UP");
        up.NoUpDatePanel = Obj(root + "/UP/No");
        up.HasUpdatePanel = Obj(root + "/UP/Has");
        up.NotipUp = Add<Toggle>(root + "/UP/NotipUp");
        up.NeedTip = Add<Toggle>(root + "/UP/NeedTip");
        up.ProcessingImage = Obj(root + "/Spin", typeof(circleProcess));
        Host.Frames(1);
    }

    // Shown: the prompt, the window, its has- and no-update panels.
    string Shown() => string.Concat(new[] { up.AutoUpdate, up.UP, up.HasUpdatePanel, up.NoUpDatePanel }.Select(o => o.activeSelf ? 1 : 0));

    [Fact]
    public void NewerVersionShowsHasUpdateAndPromptsWhenTipsAreOn()
    {
        StartServer("--version", "2.0");
        Scene("A");
        // A local version equal to the served 2.0 should give "0101": no prompt, window open,
        // no-update panel.
        Environment.SetEnvironmentVariable("GAME_VERSION", "2.0");
        up.Init();
        up.OnClickOpenUP();
        Environment.SetEnvironmentVariable("GAME_VERSION", null);
        Assert.Equal("0101", Shown());
        // With the variable cleared, 2.0 counts as newer, so the prompt, window and has-update
        // panel show ("1110").
        up.Init();
        up.OnClickOpenUP();
        Assert.Equal("1110", Shown());
        up.OnClickCancelAU();
        up.OnClickCloseUP();
        // With tips off, Init leaves only the has-update panel active ("0010").
        SLControl.needSayUpdate = false;
        up.Init();
        Assert.Equal("0010", Shown());
    }

    [Fact]
    public void TipChoiceIsWrittenAndKept()
    {
        Scene("A");
        Assert.True(!up.NotipUp.isOn && up.NeedTip.isOn);
        up.NotipUp.isOn = true;
        up.setNeedtipsTg1();
        Assert.Contains("needSayUpdate;false\n", File.ReadAllText(data + "/settings.sav"));
        // Resetting the static to true means the check after relaunch can only pass if the value
        // was read back from the file.
        SLControl.needSayUpdate = true;
        Scene("B"); // a new launch reads settings.sav back
        Assert.True(up.NotipUp.isOn && !up.NeedTip.isOn);
        up.NeedTip.isOn = true;
        up.setNeedtipsTg2();
        Assert.True(!up.NotipUp.isOn && SLControl.needSayUpdate);
        Assert.Contains("needSayUpdate;true\n", File.ReadAllText(data + "/settings.sav"));
    }

    // Runs frames until done holds, for at most about 5 s.
    void FramesUntil(Func<bool> done)
    {
        // done is checked before each frame, so no frame runs if it already holds.
        for (int i = 0; i < 500 && !done(); i++)
        {
            Host.Frame();
            System.Threading.Thread.Sleep(10);
        }
    }

    [Fact]
    public void StartUpdateDownloadsThePackageAndInstallsIt()
    {
        Scene("A");
        up.StartUpdate(); // offline: the download fails, nothing is written or installed
        FramesUntil(() => !up.ProcessingImage.activeSelf);
        Assert.True(!up.ProcessingImage.activeSelf && AndroidJavaObject.calls.Count == 0 && !File.Exists(data + "/data/AntiOvr.apk"));
        // Short payload the local server hands back, compared byte for byte after install.
        byte[] apk = { 80, 75, 3, 4, 20, 0 };
        File.WriteAllBytes(data + "/served.apk", apk);
        StartServer("--apk", data + "/served.apk");
        up.StartUpdate();
        FramesUntil(() => AndroidJavaObject.calls.Any(c => c.Contains("startActivity")));
        Assert.Contains(AndroidJavaObject.calls, c => c.Contains("startActivity"));
        Assert.Equal(apk, File.ReadAllBytes(data + "/data/AntiOvr.apk"));
        // Neither the failed download nor the successful one may log an error.
        Assert.Empty(Host.errors);
    }
}
