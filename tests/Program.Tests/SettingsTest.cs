using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class SettingsTest : SceneTest
    {
        [Fact]
        public void SlidersSetVolumesAndDeleteResets()
        {
            Obj("Achievements", typeof(AchievementsLoad));
            MusicControl music = Music();
            SetControl set = Add<SetControl>("Set");
            // Each slider is wired into SetControl and also kept as a local handle for the
            // asserts.
            Slider yx = set.yxmusic = Add<Slider>("yx"), bg = set.bgmusic = Add<Slider>("bg");
            Host.Frames(1);
            // After one frame, untouched sliders read full volume, 1.
            Assert.Equal((1f, 1f), (yx.value, bg.value));
            yx.value = 0.7f;
            bg.value = 0.2f;
            // Setting Slider.value does not call the handler here, so it is called directly.
            set.OnValueChangeVolume();
            Host.Frames(1);
            music.playSoundEffectbn(0);
            // played[0] holds the volume the effect was played at. This shows the effect slider
            // reaches effects and the other slider reaches background music.
            Assert.Equal((0.7f, 0.2f), (music.soundEffect.played[0].volume, music.bgMusic.volume));
            File.WriteAllText(data + "/save4.sav", "x");
            AchievementsLoad.myachievements["bedroom"] = "true";
            // Deleting the account empties save4.sav rather than removing it, and resets
            // achievement flags to "false".
            set.OnClickDeleteAccount();
            Assert.Equal("", File.ReadAllText(data + "/save4.sav"));
            Assert.Equal("false", AchievementsLoad.myachievements["bedroom"]);
            Assert.Empty(Host.errors);
        }

        [Fact]
        public void WhiteLightOpensNextChapter()
        {
            File.WriteAllText(data + "/save4.sav", "x");
            // The white light also clears save4.sav, stores chapter 1 in settings.sav and opens
            // the chapter chooser.
            Add<OpenedDoorController>("Door").OnClickWhiteLight();
            Assert.Equal("", File.ReadAllText(data + "/save4.sav"));
            Assert.Contains("chapternum;1", File.ReadAllText(data + "/settings.sav"));
            Assert.Equal(1, SLControl.scenenum);
            Assert.Equal("sceneChooseChapters", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void IconScaledByPointSampling()
        {
            // red, green over blue, white
            File.WriteAllBytes(data + "/icon.png", System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAEklEQVR42mP4z8DAAMIM/4EAAB/uBfvxq7p3AAAAAElFTkSuQmCC"));
            Add<phototest>("Photo").test();
            // 2x2 scaled to 1024x768 makes each source pixel a 512x384 block. The two probes sit
            // on either side of the corner where the blocks meet: bottom-left blue and top-right
            // green.
            Texture2D big = TextureUtility.ScalePoint(TextureUtility.LoadTexture(data + "/icon.png"), 1024, 768);
            Assert.Equal(Color.blue, big.GetPixel(511, 383));
            Assert.Equal(Color.green, big.GetPixel(512, 384));
        }

        [Fact]
        public void HintOpensOnReturnFromShare()
        {
            Bag();
            Obj("Pause", typeof(PauseTrigger));
            Add<MenuControl>("Canvas").menu = Obj("menu");
            tipctrls tips = Add<tipctrls>("tips");
            tips.cvs = Obj("Canvas");
            tips.tip = Obj("tip");
            tips.strname = new[] { "room1", "room2" };
            tipPanelctrl panel = Add<tipPanelctrl>("tip/2");
            tips.tipPanels = new[] { Obj("tip/1"), panel.gameObject };
            panel.imgbtn = new[] { Obj("h0") };
            panel.paths = new[] { "Achievements/排名1" };
            panel.details = Add<Image>("details");
            panel.ensurepanel = Obj("ask");
            panel.ensurepanel.SetActive(false);
            // room2 is the second strname entry, so the second tip panel opens and the first stays
            // closed.
            SceneManager.LoadScene("room2");
            Host.Frames(2);
            tips.OnClickOpenTip();
            Assert.False(Obj("tip/1").activeSelf);
            panel.OnClick0();
            Assert.True(panel.ensurepanel.activeSelf);
            // Sharing alone shows nothing. The details image loads only once the application
            // regains focus.
            tips.PermitByShare();
            Host.Frames(1);
            Assert.Null(panel.details.sprite);
            Host.Focus(true);
            Host.Frames(1);
            Assert.NotNull(panel.details.sprite);
            Assert.Empty(Host.errors);
        }
    }
}
