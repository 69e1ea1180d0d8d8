/*
 * Checks a 4x4 number puzzle built from sixteen sdNumBt buttons named Num0 to Num15, read in
 * row-major order. A solution needs no repeated value in any row or column, plus a fixed set of
 * greater-than and less-than relations between cells. On success it advances a dialog, marks the
 * puzzle solved and adds timing to slot 9 of the game-time list. Leaving early adds time only
 * while the puzzle is unsolved.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class sdGameControl : MonoBehaviour {
    public GameObject[] numobjs;           // 使用的数字放在这
    Dictionary<Vector2Int, Vector2Int> sdjs;        // 格子的大小关系记录
    public GameObject affectObj;
    public GameObject tip;
    // Use this for initialization
    void Start () {
        // Replaces any array set in the inspector with a lookup by name, so index i holds the
        // object found as "Num" + i.
        numobjs = new GameObject[16];
        for(int i = 0; i < numobjs.Length; i++)
        {
            numobjs[i] = GameObject.Find("Num" + i);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    bool SmallBigRelJudge()
    {
        // Required relations: Num0 > Num1, Num4 < Num5 < Num6, Num15 < Num11 and Num12 < Num13 <
        // Num14.
        if(numobjs[0].GetComponent<sdNumBt>().curNum > numobjs[1].GetComponent<sdNumBt>().curNum
            &&numobjs[4].GetComponent<sdNumBt>().curNum < numobjs[5].GetComponent<sdNumBt>().curNum
            && numobjs[5].GetComponent<sdNumBt>().curNum < numobjs[6].GetComponent<sdNumBt>().curNum
            && numobjs[15].GetComponent<sdNumBt>().curNum < numobjs[11].GetComponent<sdNumBt>().curNum
            && numobjs[12].GetComponent<sdNumBt>().curNum < numobjs[13].GetComponent<sdNumBt>().curNum
            && numobjs[13].GetComponent<sdNumBt>().curNum < numobjs[14].GetComponent<sdNumBt>().curNum)
        {
            return true;
        }
        return false;
    }
    
    //行列判定
    public bool isSuccess()
    {
        // Row i covers indices 4i to 4i+3, with all six pairs compared; row 1, for example, checks
        // Num4 to Num7. Unclicked cells hold 0, so two of them in one line already fail.
        for(int i = 0; i < 4; i++)
        {
            if(numobjs[i * 4].GetComponent<sdNumBt>().curNum == numobjs[i * 4 + 1].GetComponent<sdNumBt>().curNum
                || numobjs[i * 4].GetComponent<sdNumBt>().curNum == numobjs[i * 4 + 2].GetComponent<sdNumBt>().curNum
                || numobjs[i*4].GetComponent<sdNumBt>().curNum == numobjs[i*4+3].GetComponent<sdNumBt>().curNum
                || numobjs[i * 4 + 1].GetComponent<sdNumBt>().curNum == numobjs[i*4 + 2].GetComponent<sdNumBt>().curNum
                || numobjs[i * 4 + 1].GetComponent<sdNumBt>().curNum == numobjs[i*4 + 3].GetComponent<sdNumBt>().curNum
                || numobjs[i * 4 + 2].GetComponent<sdNumBt>().curNum == numobjs[i*4 + 3].GetComponent<sdNumBt>().curNum)
            {
                return false;
            }

        }

        for(int i = 0; i < 4; i++)
        {
            // Column i covers indices i, 4+i, 8+i and 12+i, again comparing all six pairs.
            if (numobjs[0 + i].GetComponent<sdNumBt>().curNum == numobjs[4 + i].GetComponent<sdNumBt>().curNum
                || numobjs[0 + i].GetComponent<sdNumBt>().curNum == numobjs[8 + i].GetComponent<sdNumBt>().curNum
                || numobjs[0 + i].GetComponent<sdNumBt>().curNum == numobjs[12 + i].GetComponent<sdNumBt>().curNum
                || numobjs[4 + i].GetComponent<sdNumBt>().curNum == numobjs[8 + i].GetComponent<sdNumBt>().curNum
                || numobjs[4 + i].GetComponent<sdNumBt>().curNum == numobjs[12 + i].GetComponent<sdNumBt>().curNum
                || numobjs[8 + i].GetComponent<sdNumBt>().curNum == numobjs[12 + i].GetComponent<sdNumBt>().curNum)
            {

                return false;
            }
        }
        if (SmallBigRelJudge())
        {
            return true;
        }
        return false;
        
    }

    public void OnClickCheck()
    {
        GameObject.Find("MusicControler").GetComponent<MusicControl>().playSoundEffectbn(3);
        if (isSuccess())
        {
            affectObj.GetComponent<talkCtrl>().change2S2();
            ToolsBag.mysteryissolved["xlsold_wcsdgame"] = true;
	    //成就汇报
	    System.TimeSpan timedata=System.DateTime.Now-AchievementsLoad.allgamestart["ShuduGame"];
	    System.TimeSpan timedata_temp=System.DateTime.Now-AchievementsLoad.allgamestart["Scene2Game"];
	    // Times are added, not assigned, so time already recorded by ReturnBack stays in the
	    // total.
	    GameTime.gametimelist[9].duration+=(float)timedata.TotalSeconds;
	    GameTime.gametimelist[9].clicks+=1;
	    GameTime.gametimelist[9].gamestatus=true;
	    GameTime.gametimelist[9].temptime+=(float)timedata_temp.TotalSeconds;
            tip.SetActive(false);
            this.gameObject.SetActive(false);
        }
        else
        {
            tip.SetActive(true);
        }
    }
    public void ReturnBack()
    {
	// gamestatus is set on success, so leaving after solving records nothing further.
	if(!GameTime.gametimelist[9].gamestatus){
	    System.TimeSpan timedata=System.DateTime.Now-AchievementsLoad.allgamestart["ShuduGame"];
	    GameTime.gametimelist[9].duration+=(float)timedata.TotalSeconds;
	    GameTime.gametimelist[9].clicks+=1;
	}
        this.gameObject.SetActive(false);
    }
}
