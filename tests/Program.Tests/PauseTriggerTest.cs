using System.IO;
using UnityEngine;
using Xunit;
using static AchievementsLoad;

namespace Program.Tests;

public class PauseTriggerTest : SceneTest
{
    public PauseTriggerTest()
    {
        Obj("Achievements", typeof(AchievementsLoad));
        Obj("Game", typeof(PauseTrigger));
        Host.Frames(1);
    }

    // Back at Time.time 40, away at 70: the comment's example.
    string Away()
    {
        // Time.time is set through reflection. Resuming at 40 and pausing at 70 adds 30 s to the
        // running chapter.
        typeof(Time).GetProperty("time").SetValue(null, 40f);
        Host.Pause(false);
        typeof(Time).GetProperty("time").SetValue(null, 70f);
        Host.Pause(true);
        return myachievements["chtime"] + " " + myachievements["untime"];
    }

    [Fact]
    public void PauseAddsTimeToTheRunningChapterOnlyAndSaves()
    {
        myachievements["chtime"] = "100";
        // Before any focus, the pause adds nothing and writes only achievements.sav.
        Assert.Equal("100 0", Away());
        Assert.Single(Directory.GetFiles(data)); // achievements.sav
        Host.Focus(true);
        Assert.Equal("130 0", Away());
        Assert.Contains("chtime;130\n", File.ReadAllText(data + "/achievements.sav"));
        Assert.Equal(3, Directory.GetFiles(data).Length); // and settings, save1
        myachievements["childhood"] = "true";
        // Once childhood is true, the time goes to untime instead.
        Assert.Equal("130 30", Away());
        myachievements["university"] = "true";
        // With both chapters done, neither time grows.
        Assert.Equal("130 30", Away());
    }

    [Fact]
    public void SecondReturnLogsInAndPauseSyncs()
    {
        StartServer();
        myachievements["childhood"] = "true";
        myachievements["chtime"] = "55";
        Host.Focus(true);
        Host.Pause(true);
        // The pause synced the 55 s chapter time to the server.
        Assert.Equal(new[] { "55" }, Client.Client.getRankList().list1);
        ResetAchi();
        // After reset, a return leaves the reset values; only with Sharetip set does the next
        // return log in and restore them.
        Host.Focus(true);
        Assert.Equal("false", myachievements["childhood"]);
        SLControl.Sharetip = true;
        Host.Focus(true);
        Assert.Equal("true", myachievements["childhood"]);
        Assert.True(SLControl.Permittip);
        Assert.Empty(Host.errors);
    }
}
