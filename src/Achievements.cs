/*
 * Drives an achievements screen with two tabs: one lights the icons of unlocked achievements, the
 * other shows a leaderboard chosen from three boards. Awake caches scene objects by path, and
 * Start loads sprites and marks each achievement whose AchievementsLoad.myachievements value is
 * the string "true". PaiClick fetches a RankList from Client.Client and keeps it in a static
 * field. Charter1Click, Charter2Click and NinjiaClick only redraw from that kept list, so they
 * take the null-list branch until PaiClick has run. Every board shares the same podium images,
 * t1–t3, pai, index, Charter1Rank and Charter1Mytime.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// These static references are shared by every instance and are reassigned whenever Awake or
    /// Start runs. The click handlers read them without null checks, so Awake and Start must have
    /// run before any handler is called.
    /// </summary>
    private static Sprite GetAchievements;
    private static Sprite NoAchievements;
    private static GameObject AchiPanel;
    private static GameObject PaiPanel;
    private static GameObject buttonImage;
    private static GameObject Charter1Rank;
    private static GameObject Charter1Mytime;  
    private static GameObject charter1pai;    
    private static GameObject charter2pai;
    private static GameObject ranktext;
    private static Sprite Clickachi;
    private static Sprite Clickpai;
    private static Sprite Charter1ImgYes;
    private static Sprite Charter1ImgNo;
    private static Sprite Charter2ImgYes;
    private static Sprite Charter2ImgNo;
    private static Sprite ClickninjiaYes;
    private static Sprite ClickninjiaNo;
    private static Sprite NinjiaYes;
    private static Sprite NinjiaNo;
    /// <summary>
    /// Set only by PaiClick, on each call. It is null until then, or when the fetch returns null,
    /// and the three board handlers reuse it without fetching again.
    /// </summary>
    private static RankList rankList;
    private static GameObject panel;
    private static GameObject index;
    private static GameObject pai;
    private static Sprite im1, im2, im3;
    private static GameObject img1, img2, img3;
    private static GameObject t1, t2, t3;
    // Use this for initialization
    void Awake()
    {
        // GameObject.Find returns only active objects, so the paimingPanel children are looked up
        // here, before Start hides PaiPanel. A path that isn't found leaves its field null, and
        // the first handler that uses that field throws a NullReferenceException.
        AchiPanel = GameObject.Find("Canvas/achiPanel");
        PaiPanel = GameObject.Find("Canvas/paimingPanel");
        buttonImage = GameObject.Find("Canvas/achievement/buttonImage");
        panel = GameObject.Find("Canvas/paimingPanel/Panel");
        pai = GameObject.Find("Canvas/paimingPanel/Panel/huadong/pai");
        index = GameObject.Find("Canvas/paimingPanel/Panel/huadong/index");
        // Header tab sprites that AchiClick and PaiClick swap onto buttonImage to show which tab
        // is selected.
        Clickachi = Resources.Load<Sprite>("Achievements/顶部tab_成就");
        Clickpai = Resources.Load<Sprite>("Achievements/顶部tab_排行");
        Charter1Rank = GameObject.Find("Canvas/paimingPanel/Charter1Rank");
        Charter1Mytime = GameObject.Find("Canvas/paimingPanel/Charter1Mytime");
        ranktext = GameObject.Find("Canvas/paimingPanel/RankText");

        img1 = GameObject.Find("Canvas/paimingPanel/Panel/huadong/im1");
        img2 = GameObject.Find("Canvas/paimingPanel/Panel/huadong/im2");
        img3 = GameObject.Find("Canvas/paimingPanel/Panel/huadong/im3");
        t1 = GameObject.Find("Canvas/paimingPanel/Panel/huadong/t1");
        t2 = GameObject.Find("Canvas/paimingPanel/Panel/huadong/t2");
        t3 = GameObject.Find("Canvas/paimingPanel/Panel/huadong/t3");

    }
    void Start()
    {
        // PaiPanel is hidden here, after Awake has cached its children, so those references stay
        // usable while the screen opens on the achievements tab.
        AchiPanel.SetActive(true);
        PaiPanel.SetActive(false);
        NoAchievements = Resources.Load<Sprite>("Achievements/成就icon_不亮");
        GetAchievements = Resources.Load<Sprite>("Achievements/成就icon_亮");
        Charter1ImgYes = Resources.Load<Sprite>("Achievements/排行选择一_亮");
        Charter1ImgNo = Resources.Load<Sprite>("Achievements/排行选择一_不亮");
        Charter2ImgYes = Resources.Load<Sprite>("Achievements/排行选择二_亮");
        Charter2ImgNo = Resources.Load<Sprite>("Achievements/排行选择二_不亮");
        NinjiaYes = Resources.Load<Sprite>("Achievements/排行榜顶图_亮");
        NinjiaNo = Resources.Load<Sprite>("Achievements/排行榜顶图_不亮");
        ClickninjiaYes = Resources.Load<Sprite>("Achievements/忍者_亮");
        ClickninjiaNo = Resources.Load<Sprite>("Achievements/忍者_不亮");
        im1 = Resources.Load<Sprite>("Achievements/排名1");
        im2 = Resources.Load<Sprite>("Achievements/排名2");
        im3 = Resources.Load<Sprite>("Achievements/排名3");
        // Each check compares the stored value with the exact string "true". Any other value, such
        // as "false", leaves that icon with the sprite it has in the scene. The icons are found by
        // bare name, which searches the whole scene and matches active objects only.
        if (AchievementsLoad.myachievements["homework"] == "true") //成就-做作业
        {
            GameObject.Find("homework").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["bedroom"] == "true") //成就-整理卧室
        {
            GameObject.Find("bedroom").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["wajue"] == "true") //成就-挖掘机挖的原理
        {
            GameObject.Find("wajue").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["chuji"] == "true") //成就-初级工程师
        {
            GameObject.Find("chuji").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["gaoji"] == "true") //成就-高级工程师
        {
            GameObject.Find("gaoji").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["zhiwang"] == "true") //成就-知网搜集
        {
            GameObject.Find("zhiwang").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["childhood"] == "true") //成就-童年
        {
            GameObject.Find("childhood").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["versatile"] == "true") //成就-多才多艺
        {
            GameObject.Find("versatile").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["programer"] == "true") //成就-程序员
        {
            GameObject.Find("programer").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["dredger"] == "true") //成就-挖掘机
        {
            GameObject.Find("dredger").GetComponent<Image>().sprite = GetAchievements;
        }
        if (AchievementsLoad.myachievements["university"] == "true") //成就-大学
        {
            GameObject.Find("university").GetComponent<Image>().sprite = GetAchievements;
        }
        
    }

    /// <summary>
    /// Shows the achievements tab and hides the leaderboard, the reverse of PaiClick's first three
    /// steps.
    /// </summary>
    public void AchiClick()
    {
        buttonImage.GetComponent<Image>().sprite = Clickachi;
        AchiPanel.SetActive(true);
        PaiPanel.SetActive(false);
    }

    public void PaiClick()//默认显示第一张榜
    {
        buttonImage.GetComponent<Image>().sprite = Clickpai;
        AchiPanel.SetActive(false);
        PaiPanel.SetActive(true);
        // These lookups run after PaiPanel is activated, so objects placed under it can be found.
        // The selected board's button gets its ImgNo sprite and the others their ImgYes sprite, as
        // Charter2Click and NinjiaClick show, and the ninjia and paihangding pair flips the same
        // way.
        GameObject.Find("charter1").GetComponent<Image>().sprite = Charter1ImgNo;
        GameObject.Find("charter2").GetComponent<Image>().sprite = Charter2ImgYes;
        GameObject.Find("ninjia").GetComponent<Image>().sprite = ClickninjiaYes;
        GameObject.Find("paihangding").GetComponent<Image>().sprite = NinjiaNo;
        // A fresh list is fetched each time the tab opens and kept for the board handlers. A null
        // result selects the branch below.
        rankList = Client.Client.getRankList();
        string paiming = "";
        string indexx = "";
        // With no list, the podium is hidden and the message is shown in ranktext. The player's
        // own time still appears when childhood is "true", parsed from the stored chtime string.
        if (rankList == null)
        {
            Charter1Rank.GetComponent<Text>().text = "无网络";
            paiming += "无网络\n排行榜暂不显示";
            ranktext.GetComponent<Text>().text = paiming;
            ranktext.SetActive(true);
            img1.SetActive(false);
            img2.SetActive(false);
            img3.SetActive(false);
            // Cleared first so that a time from an earlier draw doesn't linger when the childhood
            // check below fails.
            Charter1Mytime.GetComponent<Text>().text = "";
            if (AchievementsLoad.myachievements["childhood"] == "true")
            {
                // float.Parse throws on text that isn't a number, which would end the method here
                // with the label still blank.
                Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["chtime"]));
            }
        }
        else
        {
            // The podium sprites are reassigned on every draw. The SetActive calls below then hide
            // each slot past the list's length: for example, a two-entry list shows img1 and img2
            // and hides img3.
            img1.GetComponent<Image>().sprite = im1;
            img2.GetComponent<Image>().sprite = im2;
            img3.GetComponent<Image>().sprite = im3;
            img1.SetActive(rankList.list1.Count > 0);
            img2.SetActive(rankList.list1.Count > 1);
            img3.SetActive(rankList.list1.Count > 2);
            // The first three entries fill the fixed podium slots; a slot with no entry is hidden
            // and blank.
            t1.GetComponent<Text>().text = rankList.list1.Count > 0 ? AchievementsLoad.GetTime(float.Parse(rankList.list1[0])) : "";
            t2.GetComponent<Text>().text = rankList.list1.Count > 1 ? AchievementsLoad.GetTime(float.Parse(rankList.list1[1])) : "";
            t3.GetComponent<Text>().text = rankList.list1.Count > 2 ? AchievementsLoad.GetTime(float.Parse(rankList.list1[2])) : "";
            // Entries from the fourth on go into two parallel columns, one line each. For a
            // five-entry list, pai gets the times of list1[3] and list1[4] and index gets
            // "4\n5\n", with i + 1 turning the zero-based position into the shown rank.
            for (int i = 3; i < rankList.list1.Count; ++i)
            {
                paiming = paiming + AchievementsLoad.GetTime(float.Parse(rankList.list1[i])) + "\n";
                indexx = indexx + (i + 1) + "\n";
            }
            // Hides any message left in ranktext by an earlier null-list draw, so it doesn't cover
            // the columns.
            ranktext.SetActive(false);
            pai.GetComponent<Text>().text = paiming;
            index.GetComponent<Text>().text = indexx;
            // An order of -1 is treated as not ranked, and Charter1Rank gets a fixed message
            // instead of a number. The own-time label then depends on childhood, as in the null
            // branch.
            if (rankList.order1 == -1)
            {
                Charter1Rank.GetComponent<Text>().text = "暂未上榜";
                if (AchievementsLoad.myachievements["childhood"] == "true")
                {
                    Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["chtime"]));
                }
                else
                {
                    Charter1Mytime.GetComponent<Text>().text = "";
                }
            }
            else
            {
                // A ranked player's order1 is shown as is, with no offset. In this branch chtime
                // is parsed without checking childhood, so the stored string must hold a number.
                Charter1Rank.GetComponent<Text>().text = rankList.order1.ToString();
                Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["chtime"]));
            }
        }
    }
    /// <summary>
    /// Redraws board one from the kept rankList without fetching. Its body repeats the board part
    /// of PaiClick, so the two must be kept in step.
    /// </summary>
    public void Charter1Click()
    {
        GameObject.Find("charter1").GetComponent<Image>().sprite = Charter1ImgNo;
        GameObject.Find("charter2").GetComponent<Image>().sprite = Charter2ImgYes;
        GameObject.Find("ninjia").GetComponent<Image>().sprite = ClickninjiaYes;
        GameObject.Find("paihangding").GetComponent<Image>().sprite = NinjiaNo;
        string paiming = "";
        string indexx = "";
        if (rankList == null)
        {
            paiming += "无网络\n排行榜暂不显示";
            Charter1Rank.GetComponent<Text>().text = "无网络";
            ranktext.GetComponent<Text>().text = paiming;
            ranktext.SetActive(true);
            img1.SetActive(false);
            img2.SetActive(false);
            img3.SetActive(false);
            Charter1Mytime.GetComponent<Text>().text = "";
            if (AchievementsLoad.myachievements["childhood"] == "true")
            {
                Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["chtime"]));
            }
        }
        else
        {
            img1.GetComponent<Image>().sprite = im1;
            img2.GetComponent<Image>().sprite = im2;
            img3.GetComponent<Image>().sprite = im3;
            img1.SetActive(rankList.list1.Count > 0);
            img2.SetActive(rankList.list1.Count > 1);
            img3.SetActive(rankList.list1.Count > 2);
            t1.GetComponent<Text>().text = rankList.list1.Count > 0 ? AchievementsLoad.GetTime(float.Parse(rankList.list1[0])) : "";
            t2.GetComponent<Text>().text = rankList.list1.Count > 1 ? AchievementsLoad.GetTime(float.Parse(rankList.list1[1])) : "";
            t3.GetComponent<Text>().text = rankList.list1.Count > 2 ? AchievementsLoad.GetTime(float.Parse(rankList.list1[2])) : "";
            for (int i = 3; i < rankList.list1.Count; ++i)
            {
                paiming = paiming + AchievementsLoad.GetTime(float.Parse(rankList.list1[i])) + "\n";
                indexx = indexx + (i + 1) + "\n";
            }
            ranktext.SetActive(false);
            pai.GetComponent<Text>().text = paiming;
            index.GetComponent<Text>().text = indexx;
            if (rankList.order1 == -1)
            {
                Charter1Rank.GetComponent<Text>().text = "暂未上榜";
                if (AchievementsLoad.myachievements["childhood"] == "true")
                {
                    Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["chtime"]));
                }
                else
                {
                    Charter1Mytime.GetComponent<Text>().text = "";
                }
            }
            else
            {
                Charter1Rank.GetComponent<Text>().text = rankList.order1.ToString();
                Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["chtime"]));
            }
        }

    }
    /// <summary>
    /// Draws board two from list2 and order2, with untime gated by the university entry instead of
    /// chtime by childhood. The rank and time still go to the Charter1Rank and Charter1Mytime
    /// labels.
    /// </summary>
    public void Charter2Click()
    {
        GameObject.Find("charter1").GetComponent<Image>().sprite = Charter1ImgYes;
        GameObject.Find("charter2").GetComponent<Image>().sprite = Charter2ImgNo;
        GameObject.Find("ninjia").GetComponent<Image>().sprite = ClickninjiaYes;
        GameObject.Find("paihangding").GetComponent<Image>().sprite = NinjiaNo;
        string paiming = "";
        string indexx = "";
        if (rankList == null)
        {
            Charter1Rank.GetComponent<Text>().text = "无网络";
            paiming += "无网络\n排行榜暂不显示";
            ranktext.GetComponent<Text>().text = paiming;
            ranktext.SetActive(true);
            img1.SetActive(false);
            img2.SetActive(false);
            img3.SetActive(false);
            Charter1Mytime.GetComponent<Text>().text = "";
            if (AchievementsLoad.myachievements["university"] == "true")
            {
                Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["untime"]));
            }
        }
        else
        {
            img1.GetComponent<Image>().sprite = im1;
            img2.GetComponent<Image>().sprite = im2;
            img3.GetComponent<Image>().sprite = im3;
            img1.SetActive(rankList.list2.Count > 0);
            img2.SetActive(rankList.list2.Count > 1);
            img3.SetActive(rankList.list2.Count > 2);
            t1.GetComponent<Text>().text = rankList.list2.Count > 0 ? AchievementsLoad.GetTime(float.Parse(rankList.list2[0])) : "";
            t2.GetComponent<Text>().text = rankList.list2.Count > 1 ? AchievementsLoad.GetTime(float.Parse(rankList.list2[1])) : "";
            t3.GetComponent<Text>().text = rankList.list2.Count > 2 ? AchievementsLoad.GetTime(float.Parse(rankList.list2[2])) : "";
            for (int i = 3; i < rankList.list2.Count; ++i)
            {
                paiming = paiming + AchievementsLoad.GetTime(float.Parse(rankList.list2[i])) + "\n";
                indexx = indexx + (i + 1) + "\n";
            }
            ranktext.SetActive(false);
            pai.GetComponent<Text>().text = paiming;
            index.GetComponent<Text>().text = indexx;
            if (rankList.order2 == -1)
            {
                Charter1Rank.GetComponent<Text>().text = "暂未上榜";
                if (AchievementsLoad.myachievements["university"] == "true")
                {
                    Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["untime"]));
                }
                else
                {
                    Charter1Mytime.GetComponent<Text>().text = "";
                }
            }
            else
            {
                Charter1Rank.GetComponent<Text>().text = rankList.order2.ToString();
                Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["untime"]));
            }
        }
    }

    /// <summary>
    /// Draws the ninja board from listNinjia and orderNinjia. The header flips: ninjia gets
    /// ClickninjiaNo and paihangding gets NinjiaYes, while both charter buttons get their Yes
    /// sprites.
    /// </summary>
    public void NinjiaClick()
    {
        GameObject.Find("charter1").GetComponent<Image>().sprite = Charter1ImgYes;
        GameObject.Find("charter2").GetComponent<Image>().sprite = Charter2ImgYes;
        GameObject.Find("ninjia").GetComponent<Image>().sprite = ClickninjiaNo;
        GameObject.Find("paihangding").GetComponent<Image>().sprite = NinjiaYes;
        string paiming = "";
        string indexx = "";
        if (rankList == null)
        {
            Charter1Rank.GetComponent<Text>().text = "无网络";
            paiming += "无网络\n排行榜暂不显示";
            ranktext.GetComponent<Text>().text = paiming;
            ranktext.SetActive(true);
            img1.SetActive(false);
            img2.SetActive(false);
            img3.SetActive(false);
            // With no list, the own time comes from the stored njmaxtime entry, parsed with no
            // gate, so that entry must hold a number.
            Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(AchievementsLoad.myachievements["njmaxtime"]));
        }
        else
        {
            img1.GetComponent<Image>().sprite = im1;
            img2.GetComponent<Image>().sprite = im2;
            img3.GetComponent<Image>().sprite = im3;
            img1.SetActive(rankList.listNinjia.Count > 0);
            img2.SetActive(rankList.listNinjia.Count > 1);
            img3.SetActive(rankList.listNinjia.Count > 2);
            t1.GetComponent<Text>().text = rankList.listNinjia.Count > 0 ? AchievementsLoad.GetTime(float.Parse(rankList.listNinjia[0])) : "";
            t2.GetComponent<Text>().text = rankList.listNinjia.Count > 1 ? AchievementsLoad.GetTime(float.Parse(rankList.listNinjia[1])) : "";
            t3.GetComponent<Text>().text = rankList.listNinjia.Count > 2 ? AchievementsLoad.GetTime(float.Parse(rankList.listNinjia[2])) : "";
            for (int i = 3; i < rankList.listNinjia.Count; ++i)
            {
                paiming = paiming + AchievementsLoad.GetTime(float.Parse(rankList.listNinjia[i])) + "\n";
                indexx = indexx + (i + 1) + "\n";
            }
            ranktext.SetActive(false);
            pai.GetComponent<Text>().text = paiming;
            index.GetComponent<Text>().text = indexx;
            // Unlike the other boards, rank and own time are set independently here, and the time
            // comes from the server's timeNinjia string rather than from myachievements.
            if (rankList.orderNinjia == -1)
            {
                Charter1Rank.GetComponent<Text>().text = "暂未上榜";
            }
            else
            {
                Charter1Rank.GetComponent<Text>().text = rankList.orderNinjia.ToString();
            }
            // A null timeNinjia, no ninja time on the server, leaves Charter1Mytime blank.
            if (rankList.timeNinjia != null)
            {
                Charter1Mytime.GetComponent<Text>().text = AchievementsLoad.GetTime(float.Parse(rankList.timeNinjia));
            }
            else
            {
                Charter1Mytime.GetComponent<Text>().text = "";
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
