/*
 * Opens the detail view for the tool chosen in ToolsBag. A tool named in tn2num activates the
 * games entry at the same position and makes it visible and clickable. An unlisted tool sets
 * showdetailyes when canload allows it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToolsInteract : MonoBehaviour
{
    public GameObject[] games;
    public string[] tn2num;
    private List<string> tname2num;


    void Start()
    {
        tname2num = new List<string>(tn2num);
    }
    void Update()
    {

    }

    public void ControlToolShowdetails()
    {
        // IndexOf gives -1 for an unlisted name. Because listed positions index games, tn2num and
        // games must stay in the same order.
        int showingtool = tname2num.IndexOf(ToolsBag.curTools);
        if (ToolsBag.curTools == "tool_phone" && GameTime.gametimelist[10].clicks == 0)
      {
            AchievementsLoad.allgamestart["PhoneLock"] = System.DateTime.Now;
        }
        if (showingtool < 0 && ToolsBag.canload) {
            ToolsBag.showdetailyes = true;
        }
        else if (showingtool >= 0)
        {
            games[showingtool].SetActive(true);
            CanvasGroup cangroup = games[showingtool].GetComponent<CanvasGroup>();
            if (cangroup != null)
            {
                cangroup.interactable = true;
                cangroup.alpha = 1;
                cangroup.blocksRaycasts = true;
            }
        }
        
    }
}
