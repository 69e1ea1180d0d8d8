using UnityEngine;

/// <summary>
/// Runs the wall-jump game's rounds. Start and restart begin a round; once it has lasted passTime
/// seconds gameover turns 1, so the runner's death then brings the start button and the password.
/// A death keeps the round's length as njmaxtime when it is longer.
/// </summary>
public class MainController : MonoBehaviour
{
    public GameObject startButton;
    public GameObject backButton;
    public GameObject passwordPanel;
    public GameObject restartButton;
    public GameObject gamePanel;

    public static bool isDead;

    const float passTime = 30.0f;
    static MainController main;
    float roundStart;
    bool running;

    void Awake()
    {
        main = this;
    }

    void FixedUpdate()
    {
        if (!running)
        {
            return;
        }
        if (isDead)
        {
            running = false;
            float length = Time.time - roundStart;
            if (length > float.Parse(AchievementsLoad.myachievements["njmaxtime"]))
            {
                AchievementsLoad.myachievements["njmaxtime"] = length.ToString();
                AchievementsLoad.SaveAchi();
            }
        }
        else if (LeftController.gameover == 0 && Time.time - roundStart >= passTime)
        {
            LeftController.gameover = 1;
        }
    }

    public void OnClickStart()
    {
        RightController.ResetData();
        WallController.SetSpeed();
        isDead = false;
        SetStartActive(false);
        SetRestartActive(false);
        SetPasswordActive(false);
        SetBackActive(false);
        roundStart = Time.time;
        running = true;
        LeftController.gameover = 0;
    }

    public void OnClickBack()
    {
        gamePanel.SetActive(false);
        ToolsBag.ActivateCamera(true);
    }

    public static float GetRangeBegin()
    {
        return 3.0f;
    }

    public static float GetRangeEnd()
    {
        return 5.0f;
    }

    public static void SetStartActive(bool active)
    {
        main.startButton.SetActive(active);
    }

    public static void SetBackActive(bool active)
    {
        main.backButton.SetActive(active);
    }

    public static void SetPasswordActive(bool active)
    {
        main.passwordPanel.SetActive(active);
    }

    public static void SetRestartActive(bool active)
    {
        main.restartButton.SetActive(active);
    }
}
