using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ToolsBag;

namespace Program.Tests
{
    public class ScreensAndTalkTest : SceneTest
    {
        [Fact]
        public void TutorialFingerMenuAndMask()
        {
            var tc = Add<TeachingController>("Teaching");
            var d = Add<TeachDialog>("Teaching");
            foreach (string f in new[] { "maskUI", "finger", "highlight", "moveSpot", "teachDialog", "dialogClickArea" })
            {
                // Names containing "ialog" (teachDialog, dialogClickArea) belong to TeachDialog,
                // the rest to TeachingController.
                Set(f.Contains("ialog") ? d : tc, f, Obj(f));
                // Only maskUI starts active.
                Obj(f).SetActive(f == "maskUI");
            }
            tc.fingerPos = new Transform[9];
            for (int i = 0; i < 9; i++)
            {
                (tc.fingerPos[i] = Obj("p" + i).transform).localPosition = new Vector3(i + 1, 0);
            }
            var menu = Add<MenuControl>("Canvas");
            (menu.menu = Obj("Canvas/menu")).SetActive(false);
            var text = Add<Text>("teachDialog/t");
            Set(d, "text", text);
            Set(d, "canvas", menu.gameObject);
            Host.Frames(1);
            string log = "", last = text.text;
            for (int i = 0; i < 20; i++)
            {
                d.OnClickDialog();
                // Every click must show a new line.
                Assert.NotEqual(last, last = text.text);
                // Each click logs the finger's x, or "-" when the finger is hidden, plus "m" while
                // the menu shows.
                log += (tc.finger.activeSelf ? tc.finger.transform.localPosition.x + "" : "-") + (menu.menu.activeSelf ? "m" : "");
            }
            Assert.Equal("111123-444444456m7m8m9m-", log);
            Assert.True(tc.highlight.activeSelf && tc.moveSpot.activeSelf && !tc.maskUI.activeSelf);
            d.OnClickDialog();
            Assert.True(tc.maskUI.activeSelf && !text.gameObject.activeInHierarchy);
            Assert.Empty(Host.errors);
        }

        Readtxt Story(int n, string at)
        {
            SLControl.scenenum = n;
            Add<Text>(at);
            var r = Add<Readtxt>(at);
            r.bjgs = Obj(at + "b");
            Host.Frames(1);
            return r;
        }

        [Fact]
        public void StoryTypesShowsAllFadesIn()
        {
            AchievementsLoad.LoadAchi();
            var fade = Obj("Fade", typeof(CanvasGroup), typeof(fadeinout)).GetComponent<CanvasGroup>();
            var r = Story(1, "S");
            var text = r.GetComponent<Text>();
            string all = Resources.Load("cpt1").ToString();
            Host.Frames(109);
            // After 109 frames the first 10 characters have been typed.
            Assert.Equal(all.Substring(0, 10), text.text);
            r.ClickAll();
            Assert.True(r.bjgs.activeSelf);
            r.OnClick();
            // The fade restarts at alpha 0 on the click and reaches 1 within 60 frames.
            Assert.True(fade.alpha == 0 && !r.bjgs.activeSelf);
            Host.Frames(60);
            Assert.True(fade.alpha == 1 && text.text == all);
            AchievementsLoad.myachievements["chtime"] = "9";
            for (int n = 0; n < 3; n++)
            {
                r = Story(n, "S" + n);
                r.ClickAll();
                Assert.Equal(Resources.Load("cpt" + n).ToString(), r.GetComponent<Text>().text);
                // With chtime set, the background shows for scenes 0 and 2 but not 1.
                Assert.Equal(n != 1, r.bjgs.activeSelf);
            }
            AchievementsLoad.myachievements["untime"] = "9";
            // Setting untime hides it for scene 2.
            Assert.False(Story(2, "U").bjgs.activeSelf);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void RoadFadesFromVisibleSideNotMidFade()
        {
            var road = Add<roadCtrl>("Road");
            CanvasGroup l = Add<CanvasGroup>("L"), r = Add<CanvasGroup>("R");
            road.roadleft = l.gameObject;
            road.roadright = r.gameObject;
            // The right side starts hidden, so left is the visible side.
            r.alpha = 0;
            r.interactable = false;
            Host.Frames(1);
            road.Right2Left();
            road.Left2Right();
            Host.Frames(10);
            road.Right2Left();
            Host.Frames(30);
            Assert.True(r.alpha > 0.99 && l.alpha < 0.01 && r.interactable && !l.blocksRaycasts);
            road.Left2Right();
            road.Right2Left();
            Host.Frames(10);
            road.Left2Right();
            Host.Frames(30);
            Assert.True(l.alpha > 0.99 && l.interactable && !r.interactable && !r.blocksRaycasts);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void ScreenLandscapeOneTouch60ThenTurns()
        {
            Host.Frames(1);
            Obj("Main", typeof(screenset));
            // The first frame sets landscape left, one touch and 60 fps; the next frame allows
            // rotation between the two landscapes only.
            Assert.Equal("LandscapeLeft False 60", $"{Screen.orientation} {Input.multiTouchEnabled} {Application.targetFrameRate}");
            Host.Frames(1);
            Assert.Equal("AutoRotation TrueTrueFalseFalse", $"{Screen.orientation} {Screen.autorotateToLandscapeLeft}{Screen.autorotateToLandscapeRight}{Screen.autorotateToPortrait}{Screen.autorotateToPortraitUpsideDown}");
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void ShowAndSharePanelSlideBackHide()
        {
            var share = Add<sharepanelCtrl>("Share");
            share.transform.localPosition = new Vector3(0, -700);
            Obj("Thing").SetActive(false);
            Add<takeActive>("Button").takedobj = Obj("Thing");
            Host.Frames(1);
            share.OnClickStartMove();
            Host.Frames(15);
            // Fifteen frames carry the panel from -700 to -440.
            Assert.Equal(-440, share.transform.localPosition.y);
            share.OnClickStartBack();
            Host.Frames(15);
            // Back at -700 the panel is still active and Thing is shown; it hides within another
            // 15 frames.
            Assert.True(share.transform.localPosition.y == -700 && share.gameObject.activeSelf && Obj("Thing").activeSelf);
            Host.Frames(15);
            Assert.False(share.gameObject.activeSelf);
            Assert.Empty(Host.errors);
        }

        // Lines 0-1 stage 1, 2-3 stage 2, 4 stage 3.
        talkCtrl Person(string at)
        {
            var t = Add<talkCtrl>(at);
            t.keystr1 = "k1";
            t.keystr2 = "k2";
            (t.talk = Obj(at + "/t")).SetActive(false);
            var l = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                (l[i] = Obj(at + "/t/" + i)).SetActive(i == 0);
            }
            t.talklist1 = l[..2];
            t.talklist2 = l[2..4];
            t.talklist3 = l[4..];
            Host.Frames(1);
            return t;
        }

        string Shown(talkCtrl t)
        {
            // Gives "t" when the talk frame is open, then the index of each active line.
            string s = t.talk.activeSelf ? "t" : "";
            for (int i = 0; i < 5; i++)
            {
                s += Obj(t.name + "/t/" + i).activeSelf ? i + "" : "";
            }
            return s;
        }

        [Fact]
        public void KeysPickStageLinesRunInTurn()
        {
            var p = Person("P");
            Assert.False(mysteryissolved["k1"] || mysteryissolved["k2"]);
            p.OnClickPeopleStartOrEndTalk();
            Assert.Equal("t0", Shown(p));
            p.OnClickPeopleStartOrEndTalk();
            Assert.Equal("t1", Shown(p));
            p.OnClickTalkFrame();
            Assert.Equal("0", Shown(p));
            mysteryissolved["k1"] = true;
            var q = Person("Q");
            Assert.Equal("3", Shown(q));
            q.OnClickPeopleStartOrEndTalk();
            q.OnClickTalkFrame();
            Assert.Equal("t3", Shown(q));
            q.change2S3();
            Assert.Equal("4", Shown(q));
            var r = Person("R");
            // change2S3 solved k2, so R starts at stage three with nothing shown.
            Assert.True(Shown(r) == "" && r.nowtalklist == r.talklist3 && mysteryissolved["k2"]);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void WrongGridsShowTipRightSolves()
        {
            Music();
            Bag();
            var cells = new sdNumBt[16];
            for (int i = 0; i < 16; i++)
            {
                Add<Text>("Num" + i + "/t");
                cells[i] = Add<sdNumBt>("Num" + i);
            }
            var sd = Add<sdGameControl>("Sd");
            (sd.tip = Obj("tip")).SetActive(false);
            var p = Person("P");
            sd.affectObj = p.gameObject;
            // A row, a column, then each clue broken.
            foreach (string g in new[] { "3123123444122341", "2143123434122341", "3412123441232341", "4213312414322341", "4123143232142341", "4321123424133142", "2143123443123421", "4123234134121234" })
            {
                for (int i = 0; i < 16; i++)
                {
                    // Grids are read row by row, four cells per row.
                    cells[i].curNum = g[i] - '0';
                }
                Assert.False(sd.isSuccess(), g);
            }
            sd.OnClickCheck();
            Assert.True(sd.tip.activeSelf);
            for (int i = 0; i < 16; i++)
            {
                // Clicks per cell follow the target: 4 takes 3, 1 takes 4, 2 takes 1 and 3 takes
                // 2.
                for (int k = ("4123123434122341"[i] - '0' + 2) % 4 + 1; k > 0; k--)
                {
                    cells[i].OnClickChangeValue();
                }
            }
            Assert.Equal("4", cells[0].GetComponentInChildren<Text>().text);
            sd.OnClickCheck();
            // Entry 9 of gametimelist is this puzzle's record.
            Assert.True(mysteryissolved["xlsold_wcsdgame"] && mysteryissolved["k1"] && GameTime.gametimelist[9].gamestatus);
            Assert.True(Shown(p) == "t2" && !sd.gameObject.activeSelf && !sd.tip.activeSelf);
            Assert.Empty(Host.errors);
        }
    }
}
