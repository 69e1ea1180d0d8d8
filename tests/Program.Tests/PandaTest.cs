using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class PandaTest : SceneTest
    {
        PandaGameCtrl panda;
        GameObject mask;

        public PandaTest()
        {
            Bag();
            Music();
            MenuControl menu = Add<MenuControl>("Canvas");
            menu.infoPopup = Obj("Canvas/info");
            Add<Text>("Canvas/info/infotext");
            menu.infoPopup.SetActive(false);
            panda = Add<PandaGameCtrl>("Panda");
            foreach (string part in new[] { "imgLeftEye", "imgRightEye", "imgNose" })
            {
                Set(panda, part, Add<Image>("Panda/" + part));
            }
            foreach (string part in new[] { "closed", "opened", "jigsaw", "hammer", "mask" })
            {
                Set(panda, part, Obj("Panda/" + part));
            }
            mask = Obj("Panda/mask");
            Host.Frames(1);
        }

        void Click(int left, int right, int nose)
        {
            for (int i = 0; i < left; i++) panda.OnLeftEyeClick();
            for (int i = 0; i < right; i++) panda.OnRightEyeClick();
            for (int i = 0; i < nose; i++) panda.OnNoseClick();
        }

        [Fact]
        public void SolvingTheFaceWithHomeworkDoneEarnsTheBedroom()
        {
            // Homework must already be solved for the bedroom achievement.
            ToolsBag.mysteryissolved["HomeWork"] = true;
            // Four left-eye, three right-eye and three nose clicks solve the face.
            Click(4, 3, 3);
            Assert.False(mask.activeSelf);
            // Entry 3 of gametimelist is this puzzle's record.
            Assert.True(GameTime.gametimelist[3].gamestatus);
            Assert.True(MenuControl.info.activeSelf);
            Assert.Equal("true", AchievementsLoad.myachievements["bedroom"]);
            Assert.Contains("bedroom;true", System.IO.File.ReadAllText(data + "/achievements.sav"));
            // The info popup hides again within 80 frames.
            Host.Frames(80);
            Assert.False(MenuControl.info.activeSelf);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void OnlyLeft4Right3Nose3Solves()
        {
            Click(3, 2, 2);
            // A body press between the clicks must not let the face count as solved.
            panda.OnBodyPointerDown();
            panda.OnBodyPointerUp();
            Click(1, 1, 0);
            Assert.True(mask.activeSelf);
            Click(0, 0, 5);
            Assert.False(mask.activeSelf);
            Assert.Equal(1, GameTime.gametimelist[3].clicks);
        }
    }
}
