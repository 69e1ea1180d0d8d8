using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class ToolOnSpotTest : SceneTest
    {
        ToolsBag bag;
        GameObject spot;

        /// <summary>
        /// Solving the spot with "key" should switch the person from talklist1 to talklist2.
        /// </summary>
        public ToolOnSpotTest()
        {
            bag = Bag();
            talkCtrl person = Add<talkCtrl>("Person");
            person.keystr1 = "key";
            person.talk = Obj("talk");
            person.talklist1 = person.nowtalklist = new[] { Obj("talk/1") };
            person.talklist2 = new[] { Obj("talk/2") };
            spot = Spot("spot");
            spot.transform.localPosition = new Vector3(300, 300, 0);
        }

        GameObject Spot(string name)
        {
            RTTrigger trigger = Add<RTTrigger>(name);
            trigger.talk = Obj("Person");
            trigger.keytoolname = trigger.Uniquekey = "key";
            return trigger.gameObject;
        }

        /// <summary>
        /// Picks the tool up, presses at (5, 5), then moves to (x, y), releasing only when letGo is
        /// set.
        /// </summary>
        void Drag(string name, float x, float y, bool letGo)
        {
            GameObject tool = Obj(name);
            Host.Frames(1);
            bag.OnClickPickUp(tool);
            Host.Mouse(5, 5, false);
            bag.OnToolPointerDown(tool);
            Host.Mouse(x, y, letGo);
        }

        [Fact]
        public void TheKeyOnItsSpotSolvesIt()
        {
            // 90 units below the spot at (300, 300) leaves it unsolved.
            Drag("key", 300, 210, false);
            Host.Frames(1);
            Assert.True(spot.activeSelf);
            // 89 units away solves it while the button is still held.
            Host.Mouse(300, 211, false);
            Host.Frames(1);
            Assert.False(spot.activeSelf || Obj("key").activeSelf);
            Assert.True(Obj("talk/2").activeSelf);
            // A new spot with the same Uniquekey hides itself, so a solved key is remembered.
            GameObject solved = Spot("again");
            Host.Frames(1);
            Assert.False(solved.activeSelf);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void ToolDetailsOpenGameOrBagView()
        {
            ToolsInteract tools = Add<ToolsInteract>("Tools");
            tools.tn2num = new[] { "box" };
            tools.games = new[] { Obj("game") };
            tools.games[0].SetActive(false);
            Add<Image>("tool_phone");
            // "box" maps through tn2num to games[0]; tool_phone opens the bag's detail panel
            // instead.
            foreach (string tool in new[] { "box", "tool_phone" })
            {
                Drag(tool, 5, 5, true);
                tools.ControlToolShowdetails();
                Host.Frames(1);
            }
            Assert.True(tools.games[0].activeSelf && bag.detailPanel.activeSelf);
            // tool_phone was opened second, so its start value is the larger.
            Assert.True(AchievementsLoad.allgamestart["PhoneLock"] > AchievementsLoad.allgamestart["Scene2Game"]);
            // Closed, it stays closed; a press dragged away before the release opens nothing.
            bag.detailPanel.SetActive(false);
            bag.OnToolPointerDown(Obj("tool_phone"));
            Host.Frames(1);
            Host.Mouse(200, 200, false);
            Host.Frames(1);
            Host.Mouse(200, 200, true);
            tools.ControlToolShowdetails();
            Host.Frames(1);
            Assert.False(bag.detailPanel.activeSelf);
            Assert.Empty(Host.errors);
        }
    }
}
