/*
 * Steps a tutorial through a fixed list of 21 messages and, at chosen steps, tells the
 * TeachingController to move the finger, light, drag hint or menu. Clicking the dialog area
 * advances one step. Steps that need the player to act elsewhere open in single mode, which hides
 * that click area, so the dialog cannot be advanced until other code reopens it. Every open call
 * sets the current index, so the next click continues from the step after the one shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class TeachDialog : MonoBehaviour
{
    [SerializeField]
    Text text;

    /// <summary>
    /// Positions here are the step numbers matched by the switch in OnClickDialog, so inserting or
    /// removing an entry shifts every later case.
    /// </summary>
    string[] texts = new string[] {
        "你可能有点迷惑，不知道你在什么地方，该做什么。",
        "别急，第一步，观察场景，并点击你认为可疑的地方。",
        "现在你拉出了抽屉，再次点击来看看里面有些什么。",
        "看，这里有一把钥匙，点击获取它。",
        "点击边缘来关闭放大的场景。",
        "这是你的道具栏，已经拾取的道具会放在这里。",
        "点击此处可以翻页查看更多已获取的道具。",
        "也许你暂时还不知道该如何使用这个道具。",
        "点击道具栏中的道具可以查看详情。",
        "点击任意位置可关闭道具详情。",
        "那么，现在来观察一下可以在场景的哪里使用道具呢？",
        "这是一个上锁的门，使用你的钥匙来打开它。",
        "把道具拖动到场景中合适位置。",
        "现在，你只要点击门口即可离开此处，探索更多的谜题啦！",
        "不过在你离开之前，你还需要了解一些事情。",
        "点击此处可打开功能列表。",
        "点击此处可查看地图。",
        "点击此处进入设置页面。",
        "点击此处可返回主菜单。",
        "某些谜题难倒了你，你还可以点击此处获取提示。",
        "那么现在，去探索更多的谜题吧！"

    };

    [SerializeField]
    GameObject teachDialog;
    [SerializeField]
    GameObject canvas;
    [SerializeField]
    GameObject dialogClickArea;

    int showIndex;

    TeachingController teachingController;

    MenuControl menuControl;
    // Use this for initialization
    void Start()
    {
        showIndex = 0;
        text.text = texts[showIndex];
        // The controller is looked up before OpenShowMultiMessage runs; the menu component is
        // fetched afterwards, as the first step does not need it.
        teachingController = GameObject.Find("Teaching").GetComponent<TeachingController>();
        OpenShowMultiMessage(0);
        menuControl = canvas.GetComponent<MenuControl>();
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickDialog()
    {
        showIndex++;
        // Past the last message the tutorial ends: at step 20 a click gives 21, the dialog closes,
        // the index resets to 0 and the controller's mask is turned back on.
        if (showIndex >= texts.Length)
        {
            showIndex = 0;
            CloseTeachDialog();
            teachingController.maskUI.SetActive(true);
            return;
        }
        text.text = texts[showIndex];
        switch (showIndex)
        {
            // Step 1 switches to single mode, so the dialog waits for the player to click the
            // highlighted spot rather than the dialog.
            case 1:
                OpenShowSingleMessage(1);
                teachingController.OpenFingerClick();
                teachingController.ShowFingerClickAtNextPos();
                teachingController.SetLightActive(true);
                break;
            case 5:
                teachingController.ShowFingerClickAtNextPos();
                break;
            case 6:
                teachingController.ShowFingerClickAtNextPos();
                break;
            case 7:
                teachingController.CloseFingerClick();
                break;
            case 8:
                teachingController.OpenFingerClick();
                teachingController.ShowFingerClickAtNextPos();
                // OpenShowSingleMessage sets showIndex to this step, so a later click resumes at
                // step 9.
                OpenShowSingleMessage(8);
                teachingController.maskUI.SetActive(false);
                break;
            case 11:
                teachingController.SetMoveSpot(true);
                break;
            case 12:
                teachingController.finger.SetActive(true);
                teachingController.isDrag = true;
                OpenShowSingleMessage(12);
                break;
            case 15:
                teachingController.OpenFingerClick();
                teachingController.SetFingerRight();
                teachingController.ShowFingerClickAtNextPos();
                break;
            case 16:
                // Opens the menu before the finger moves on; step 20 closes it again.
                menuControl.OnClickButtonShowMenu();
                teachingController.SetFingerUp();
                teachingController.ShowFingerClickAtNextPos();
                break;
            case 17:
                teachingController.ShowFingerClickAtNextPos();
                break;
            case 18:
                teachingController.ShowFingerClickAtNextPos();
                break;
            case 19:
                teachingController.ShowFingerClickAtNextPos();
                break;
            case 20:
                teachingController.CloseFingerClick();
                menuControl.OnClickButtonCloseMenu();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 单句显示
    /// </summary>
    public void OpenShowSingleMessage(int index)
    {
        teachDialog.SetActive(true);
        dialogClickArea.SetActive(false);
        showIndex = index;
        text.text = texts[showIndex];
    }

    /// <summary>
    /// 多句显示最外层
    /// </summary>
    public void OpenShowMultiMessage(int index)
    {
        teachDialog.SetActive(true);
        dialogClickArea.SetActive(true);
        showIndex = index;
        text.text = texts[showIndex];
    }

    public void CloseTeachDialog()
    {
        // The reference check makes closing a no-op once the dialog object has been destroyed.
        if (teachDialog)
        {
            teachDialog.SetActive(false);
        }
    }

    public void SetDialogActive(bool val)
    {
        if (teachDialog)
        {
            teachDialog.SetActive(val);
        }
    }

    public void SetDialogClickAreaActive(bool val)
    {
        if (dialogClickArea)
        {
            dialogClickArea.SetActive(val);
        }

    }

    public void teachMenu()
    {
    }
}
