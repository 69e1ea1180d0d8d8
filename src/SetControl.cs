/*
 * Binds the yxmusic and bgmusic sliders to SLControl.yxMusicVolume and SLControl.bgMusicVolume.
 * Account deletion resets the saved files and achievements and marks the next launch as a first
 * play.
 */
using UnityEngine;
using Client;
using UnityEngine.UI;

public class SetControl : MonoBehaviour
{

    public Slider yxmusic;
    public Slider bgmusic;

    // Start is called before the first frame update
    void Start()
    {
        // SetValueWithoutNotify keeps these starting values from firing OnValueChangeVolume.
        yxmusic.SetValueWithoutNotify(SLControl.yxMusicVolume);

        bgmusic.SetValueWithoutNotify(SLControl.bgMusicVolume);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnValueChangeVolume()
    {
        SLControl.yxMusicVolume = yxmusic.value;
        SLControl.bgMusicVolume = bgmusic.value;

    }

    public void OnClickDeleteAccount()
    {
        SLControl.ResetAllFile();
        AchievementsLoad.ResetAchi();
        SLControl.firstPlay = 1;
        SLControl.Firstinthisdevice = true;
    }

    private void OnGUI()
    {
    }

}
