using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class NinjaTest : SceneTest
    {
        [Fact]
        public void RoundsEndWithPasswordOrRestart()
        {
            Bag();
            Music();
            MainController main = Add<MainController>("Game");
            foreach (string b in new[] { "startButton", "backButton", "passwordPanel", "restartButton" }) Set(main, b, Obj(b));
            main.gamePanel = Obj("Game");
            Add<WallController>("Game/wall_2").transform.localPosition = new Vector3(0, -1050, 0);
            GameObject runner = Obj("Game/runner", typeof(Animator), typeof(Rigidbody2D), typeof(RightController));
            System.Action hit = () => Host.Collide(runner, (GameObject)Object.Instantiate(Resources.Load("Prefabs/obstacle1")));
            // A fixed seed keeps obstacle spawns, and so the frame counts below, the same on every
            // run.
            Random.InitState(2);
            Host.Frames(1);
            main.OnClickStart();
            runner.GetComponent<RightController>().OnPointerDown();
            Host.Frames(2);
            Assert.True(runner.GetComponent<Rigidbody2D>().velocity.x < 0);
            Assert.Equal(1080, main.transform.GetChild(0).localPosition.y);
            Host.Frames(149);
            // This obstacle must still exist 115 frames on and be destroyed within the next two.
            Transform obstacle = main.transform.GetChild(2);
            Host.Frames(115);
            Assert.True(obstacle);
            Host.Frames(2);
            Assert.False(obstacle);
            Host.Frames(1222);
            Assert.Equal(0, LeftController.gameover);
            Host.Frames(10);
            hit();
            Host.Frames(1);
            // The first round's end shows the password panel; the second round ends on the restart
            // button instead.
            Assert.True(Obj("startButton").activeSelf && Obj("passwordPanel").activeSelf);
            Assert.False(Obj("Camera").activeSelf);
            string best = AchievementsLoad.myachievements["njmaxtime"];
            // The first round's survival time is stored as the best.
            Assert.InRange(float.Parse(best), 30, 31);
            main.OnClickStart();
            Host.Frames(10);
            hit();
            Host.Frames(1);
            Assert.True(Obj("restartButton").activeSelf);
            // The ten-frame second round is shorter, so the best is kept.
            Assert.Equal(best, AchievementsLoad.myachievements["njmaxtime"]);
            Assert.Empty(Host.errors);
        }
    }
}
