/*
 * Runs a conversation in three stages, with the stage stored in ToolsBag.mysteryissolved under
 * keystr1 and keystr2. Neither key solved plays talklist1, keystr1 solved plays talklist2, and
 * both solved plays talklist3. Each list holds GameObjects shown one at a time, and talknum
 * indexes the visible one. change2S2 and change2S3 move between stages, and clicks step through
 * the lines or close the talk.
 */
using UnityEngine;
using UnityEngine.UI;

public class talkCtrl : MonoBehaviour
{
    public bool talking;
    public string keystr1;
    public string keystr2;
    public GameObject talk;
    public GameObject[] talklist1;
    public GameObject[] talklist2;
    public GameObject[] talklist3;
    public GameObject[] nowtalklist;

    public int talknum = 0;

    // Start is called before the first frame update
    void Start()
    {
        // The stage is set up only when both keys are non-empty. Otherwise nowtalklist keeps
        // whatever value it already has.
        if (keystr1 != null && keystr2 != null && keystr1.Length > 0 && keystr2.Length > 0)
        {
            if (ToolsBag.mysteryissolved.ContainsKey(keystr1) && ToolsBag.mysteryissolved.ContainsKey(keystr2))
            {
                if (!ToolsBag.mysteryissolved[keystr1] && !ToolsBag.mysteryissolved[keystr2])
                {
                    nowtalklist = talklist1;
                }
                else
                       if (ToolsBag.mysteryissolved[keystr1] && !ToolsBag.mysteryissolved[keystr2])
                {
                    // Resuming in stage two shows the last line of talklist2 instead of the first.
                    // It stays there, because OnClickTalkFrame neither closes nor resets in this
                    // stage.
                    if (talklist1.Length > 0)
                    {
                        talklist1[0].SetActive(false);
                    }
                    nowtalklist = talklist2;
                    talknum = talklist2.Length - 1;
                    nowtalklist[talknum].SetActive(true);
                }
                else if (ToolsBag.mysteryissolved[keystr1] && ToolsBag.mysteryissolved[keystr2])
                {
                    if (talklist1.Length > 0)
                    {
                        talklist1[0].SetActive(false);
                    }
                    nowtalklist = talklist3;
                }
            }
            else
            {
                // A first visit registers both keys as unsolved, so the later indexer reads in
                // OnClickTalkFrame do not throw.
                ToolsBag.mysteryissolved.Add(keystr1, false);
                ToolsBag.mysteryissolved.Add(keystr2, false);
                nowtalklist = talklist1;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickTalkFrame()
    {
        if (talknum < nowtalklist.Length - 1)
        {
            nowtalklist[talknum].SetActive(false);
            talknum++;
            nowtalklist[talknum].SetActive(true);
        }
        else if (talknum == nowtalklist.Length - 1)
        {
            // In stage two the last line stays on screen: clicks neither close the talk nor reset
            // it.
            if (ToolsBag.mysteryissolved[keystr1] && !ToolsBag.mysteryissolved[keystr2])
            {
               
            }
            else
            {

                resetTalk();
                talk.SetActive(false);
                talking = false;
            }
        }
    }

    /// <summary>
    /// Needs nowtalklist set and talknum valid for it, because the current line is hidden before
    /// the switch. talklist2 must have at least one entry.
    /// </summary>
    public void change2S2()
    {
        ToolsBag.mysteryissolved[keystr1] = true;
        nowtalklist[talknum].SetActive(false);
        nowtalklist = talklist2;
        talknum = 0;
        nowtalklist[talknum].SetActive(true);
        talk.SetActive(true);
        talking = true;
    }

    public void change2S3()
    {
        ToolsBag.mysteryissolved[keystr2] = true;
        nowtalklist[talknum].SetActive(false);
        nowtalklist = talklist3;
        talknum = 0;
        nowtalklist[talknum].SetActive(true);
        talk.SetActive(false);
        talking = false;
    }

    public void OnClickPeopleStartOrEndTalk()
    {
        if (!talking)
        {
            talking = true;
            talk.SetActive(true);
        }
        else
        {
            OnClickTalkFrame();
        }
    }

    public void resetTalk()
    {
        nowtalklist[talknum].SetActive(false);
        talknum = 0;
        nowtalklist[0].SetActive(true);

    }
}
