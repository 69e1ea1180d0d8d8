using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static AchievementsLoad;

namespace Program.Tests;

public class AchievementsTest : SceneTest
{
    const string P = "Canvas/paimingPanel", H = P + "/Panel/huadong/", A = "Canvas/achiPanel/";
    Text[] texts;
    Achievements screen;

    // Saves the defaults with these lines set.
    void Achi(string lines)
    {
        // Deleting the save first makes LoadAchi start from the defaults, so values from an
        // earlier test don't carry over.
        File.Delete(data + "/achievements.sav");
        LoadAchi();
        // Each line must be "key;value"; a line without ';' throws on kv[1].
        foreach (var kv in lines.Split('\n').Select(l => l.Split(';'))) myachievements[kv[0]] = kv[1];
        SaveAchi();
    }

    void Quit(string id, params object[] times)
    {
        // The arguments fill chtime, university, untime and njmaxtime in that order: ("a", 300,
        // "true", 2000, 60) writes chtime;300, university;true, untime;2000, njmaxtime;60.
        File.WriteAllText(data + "/achievements.sav", string.Format("childhood;true\nchtime;{0}\nuniversity;{1}\nuntime;{2}\nnjmaxtime;{3}\nhomework;True", times));
        // The device id picks whose record quit sends. Null falls back to the machine name, which
        // is this player's own record.
        Environment.SetEnvironmentVariable("GAME_DEVICE_ID", id);
        Client.Client.quit();
        Environment.SetEnvironmentVariable("GAME_DEVICE_ID", null);
    }

    void Screen()
    {
        Obj("Achievements", typeof(AchievementsLoad));
        // Order matters to Board: t1 t2 t3 pai index come first, then Charter1Rank,
        // Charter1Mytime, and RankText at index 7.
        texts = "t1 t2 t3 pai index".Split().Select(t => Add<Text>(H + t)).Concat("Charter1Rank Charter1Mytime RankText".Split().Select(t => Add<Text>(P + "/" + t))).ToArray();
        foreach (var i in "im1 im2 im3 charter1 charter2 ninjia paihangding".Split()) Add<Image>(H + i);
        foreach (var i in "homework bedroom wajue chuji gaoji zhiwang childhood versatile programer dredger university".Split())
            Add<Image>(A + i);
        Add<Image>("Canvas/achievement/buttonImage");
        screen = Add<Achievements>("Canvas/achievement");
        Host.Frames(1);
    }

    // Podium, rest, ranks, the player's place and time, offline text.
    string Board() => string.Join("|", texts.Select(t => t.text));
    void Offline(string mine) => Assert.Equal($"|||||无网络|{mine}|无网络\n排行榜暂不显示", Board());
    string S(string path) => Obj(path).GetComponent<Image>().sprite?.name;

    [Fact]
    public void FileBadgesAndOfflineBoards()
    {
        LoadAchi(); // no file: the defaults, written
        string file = File.ReadAllText(data + "/achievements.sav");
        Assert.StartsWith("bedroom;false\nchildhood;false\n", file);
        // The fraction is dropped: 3661 s is 1 h 1 m 1 s.
        Assert.Equal("01:01:01", GetTime(3661.9f));
        Achi("childhood;true\nchtime;3725\nnjmaxtime;75\nhomework;true");
        Client.Client.login(); // offline: no call does anything
        Client.Client.quit();
        Client.Client.commitGameData(null);
        Assert.Null(Client.Client.getRankList());
        Assert.Null(Client.Client.GetLatestVersion());
        Screen(); // loads the file: badges lit, times shown
        Assert.Equal("成就icon_亮 成就icon_亮 ", S(A + "homework") + " " + S(A + "childhood") + " " + S(A + "bedroom"));
        Assert.False(Obj(P).activeSelf);
        screen.PaiClick();
        // chtime 3725 s is 01:02:05. Chapter two shows nothing because no untime was set, and the
        // ninja board shows njmaxtime 75 as 00:01:15.
        Offline("01:02:05");
        Assert.False(Obj(H + "im1").activeSelf);
        screen.Charter2Click();
        Offline("");
        screen.NinjiaClick();
        Offline("00:01:15");
        screen.Charter1Click();
        Offline("01:02:05");
        screen.AchiClick();
        Assert.Equal("顶部tab_成就", S("Canvas/achievement/buttonImage"));
        Assert.True(Obj(A + "homework").activeInHierarchy && !Obj(P).activeSelf);
        Assert.Empty(Host.errors);
        // After reset, the file must match the defaults read before any change.
        ResetAchi();
        Assert.Equal(file, File.ReadAllText(data + "/achievements.sav"));
    }

    [Fact]
    public void ServerBoardsPodiumRanksPlaceAndLogin()
    {
        StartServer();
        Quit("a", 300, "true", 2000, 60);
        Quit("b", 100, "true", 1000, 30);
        Quit("c", 500, "false", 0, 0);
        Quit("d", 200, "false", 3000, 90);
        Quit(null, 400, "false", 0, 45);
        // Finished chapter two since the last sync: off that board, own time shown.
        Achi("childhood;true\nchtime;400\nuniversity;true\nuntime;2500");
        Screen();
        screen.PaiClick();
        Assert.Equal("排名1", S(H + "im1"));
        Assert.False(texts[7].gameObject.activeSelf);
        // Chapter-one times 100 to 500 s are sorted fastest first. The player's own 400 s is
        // fourth, shown as 00:06:40.
        Assert.Equal("00:01:40|00:03:20|00:05:00|00:06:40\n00:08:20\n|4\n5\n|4|00:06:40|", Board());
        screen.Charter2Click();
        // Only a (2000 s) and b (1000 s) had university true.
        Assert.Equal("00:16:40|00:33:20||||暂未上榜|00:41:40|", Board()); // a board of two: the third slot hidden
        Assert.False(Obj(H + "im3").activeSelf);
        screen.NinjiaClick();
        // The ninja board sorts longest first: 90, 60, 45, 30. Device c's 0 is not listed, and the
        // player's 45 is third.
        Assert.Equal("00:01:30|00:01:00|00:00:45|00:00:30\n|4\n|3|00:00:45|", Board());
        Assert.Empty(Host.errors);
        ResetAchi();
        // The reset cleared local values; logging in brings back the synced ones.
        Client.Client.login();
        Assert.Equal("true", myachievements["homework"]);
        Assert.Contains("chtime;400\n", File.ReadAllText(data + "/achievements.sav"));
    }
}
