/*
 * Saves progress and calls Client.Client.quit when the app is paused while SLControl.needPause is
 * set. On each focus gain it steps a small state machine: it sets needPause if that is clear,
 * otherwise sets needPauseKeyboard if that is clear, and once both are set it calls
 * Client.Client.login.
 */
using UnityEngine;

public class PauseTrigger : MonoBehaviour
{
    private bool isPaused;
    void Start()
    {
        isPaused = false;
    }
    void Update()
    {

    }

    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            isPaused = false;
            if (SLControl.needPause)
            {
                if (SLControl.needPauseKeyboard)
                {
                    Client.Client.login();
                }
                else
                { //开机键盘出现
                    SLControl.needPauseKeyboard = true;
                }
            }
            else
            {
                SLControl.needPause = true;
            }

            if (SLControl.Sharetip)
            {
                SLControl.Permittip = true;
            }

        }
    }
    void OnApplicationQuit()
    {
        
    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        { //home键或者锁屏
            isPaused = true;
            if (SLControl.needPause)
            {
                if (AchievementsLoad.myachievements["childhood"] == "false")
                {
                    // Adds the time since the last resume to the unfinished stage. For example,
                    // chtime "120" with Time.time 300 and saveTime 250 stores "170". Once
                    // childhood is "true" the time goes to untime instead, and nothing is added
                    // after both are "true".
                    string time = (float.Parse(AchievementsLoad.myachievements["chtime"]) + Time.time - AchievementsLoad.saveTime).ToString();
                    AchievementsLoad.myachievements["chtime"] = time;
                }
                else if (AchievementsLoad.myachievements["university"] == "false" && AchievementsLoad.myachievements["childhood"] == "true")
                {
                    string time = (float.Parse(AchievementsLoad.myachievements["untime"]) + Time.time - AchievementsLoad.saveTime).ToString();
                    AchievementsLoad.myachievements["untime"] = time;
                }
                SLControl.WriteCnBack();
                SLControl.SaveFile();
                AchievementsLoad.SaveAchi();
                Client.Client.commitGameData(GameTime.gametimelist);
                Client.Client.quit();
            }
        }
        else
        { //从home键或者锁屏恢复
            // Restarts the count so that the next pause adds only the time since this resume.
            AchievementsLoad.saveTime = Time.time;
            

        }
    }
}
