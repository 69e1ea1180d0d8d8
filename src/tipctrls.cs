/*
 * Picks the tip panel that matches the current room and opens the tip view from the menu. Share
 * grants are passed on to the chosen panel.
 */
using UnityEngine;

public class tipctrls : MonoBehaviour
{

    public string[] strname;
    public GameObject[] tipPanels;
    public GameObject tip;
    private int curInd = -1;
    public GameObject cvs;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame. The panel whose strname matches ToolsBag.curRoom is shown and all
        // others are hidden. If names repeat, the last match wins. If nothing matches, curInd and
        // the panels keep their previous state.
        for (int i = 0; i < strname.Length; i++)
        {
            if (strname[i] == ToolsBag.curRoom)
            {
                curInd = i;
                OpenOnePanel(i);
            }
        }
    }

    public void OpenOnePanel(int ind)
    {
        for (int i = 0; i < tipPanels.Length; i++)
        {
            if (i == ind)
            {
                tipPanels[i].SetActive(true);
            }
            else
            {
                tipPanels[i].SetActive(false);
            }
        }
    }

    public void OnClickOpenTip()
    {

        cvs.GetComponent<MenuControl>().OnClickButtonCloseMenu();
        tip.SetActive(true);
    }

    /// <summary>
    /// Passes the share grant to the panel chosen for the current room, if one has been chosen yet.
    /// </summary>
    public void PermitByShare()
    {
        if (curInd >= 0 && curInd < tipPanels.Length)
        {
            tipPanels[curInd].GetComponent<tipPanelctrl>().PermitByShare();
        }
    }


    public void ReturnBack()
    {
        tip.SetActive(false);
    }



}
