/*
 * Runs a panda face puzzle: clicking each eye cycles it through five fixed positions, and clicking
 * the nose cycles four colours. Each single-part click is checked against one winning combination.
 * Pressing the body previews every part one step ahead, and releasing steps them all back. The
 * first solve records timing in the shared game-time list and marks the puzzle solved in ToolsBag.
 * It may also grant a room achievement once another puzzle is solved too.
 */
using UnityEngine;
using UnityEngine.UI;

public class PandaGameCtrl : MonoBehaviour
{
    [SerializeField]
    Image imgLeftEye;
    [SerializeField]
    Image imgRightEye;
    [SerializeField]
    Image imgNose;
    [SerializeField]
    GameObject closed;
    [SerializeField]
    GameObject opened;
    [SerializeField]
    GameObject jigsaw;
    [SerializeField]
    GameObject hammer;
    [SerializeField]
    GameObject mask;
    

    /// <summary>
    /// Index 0 of each table is the starting state, since the three indices below begin at 0 and
    /// Start applies entry 0.
    /// </summary>
    Vector3[] leftPositions = new Vector3[5];
    Vector3[] rightPositions = new Vector3[5];
    Color[] noseColors = new Color[4];

    int leftPosIndex;
    int rightPosIndex;
    int noseColorIndex;
    
    // Use this for initialization
    void Start()
    {
        
        leftPositions[0] = new Vector3(-75, 310, 0);
        leftPositions[1] = new Vector3(-100, 310, 0);
        leftPositions[2] = new Vector3(-86, 330, 0);
        leftPositions[3] = new Vector3(-50, 315, 0);
        leftPositions[4] = new Vector3(-75, 290, 0);
       

        rightPositions[0] = new Vector3(75, 310, 0);
        rightPositions[1] = new Vector3(100, 310, 0);
        rightPositions[2] = new Vector3(86, 330, 0);
        rightPositions[3] = new Vector3(50, 315, 0);
        rightPositions[4] = new Vector3(75, 290, 0);

        noseColors[0] = Color.black;
        noseColors[1] = Color.red;
        noseColors[2] = Color.blue;
        noseColors[3] = Color.green;

        // Applies the current indices so the face matches them before any click.
        imgLeftEye.rectTransform.localPosition = leftPositions[leftPosIndex];
        imgRightEye.rectTransform.localPosition = rightPositions[rightPosIndex];
        imgNose.color = noseColors[noseColorIndex];
    }

    // Update is called once per frame
    void Update()
    {
    }
    void SoundEffect(int i)
    {
        GameObject.Find("MusicControler").GetComponent<MusicControl>().playSoundEffectbn(i);
    }
    public void OnRightEyeClick()
    {
        SoundEffect(14);
        // Wraps to 0 after the last entry: from index 4, (4 + 1) % 5 gives 0.
        rightPosIndex = (rightPosIndex + 1) % rightPositions.Length;
        imgRightEye.rectTransform.localPosition = rightPositions[rightPosIndex];
        CheckSuccess();
    }

    public void OnLeftEyeClick()
    {
        SoundEffect(14);
        leftPosIndex = (leftPosIndex + 1) % leftPositions.Length;
        imgLeftEye.rectTransform.localPosition = leftPositions[leftPosIndex];
        CheckSuccess();
    }

    public void OnNoseClick()
    {
        SoundEffect(15);
        noseColorIndex = (noseColorIndex + 1) % noseColors.Length;
        imgNose.color = noseColors[noseColorIndex];
        CheckSuccess();
    }

    void CheckSuccess()
    {
        // The winning state is left eye at index 4, right eye at index 3 and nose at index 3.
        // Reaching it through the body press does not count, since only the three single-part
        // clicks call this check.
        if (leftPosIndex == 4 && rightPosIndex == 3 && noseColorIndex == 3)
        {
            SoundEffect(0);
            // Timing is recorded only while the puzzle is still unsolved, so repeat solves leave
            // slot 3 unchanged. Elapsed time is measured from both the puzzle's start and the
            // scene's start.
            if(!ToolsBag.mysteryissolved["PandaGame"]){
		    
		    System.TimeSpan timedata=System.DateTime.Now-AchievementsLoad.allgamestart["PandaGame"];
		    System.TimeSpan timedata_temp=System.DateTime.Now-AchievementsLoad.allgamestart["Scene1Game"];
		    GameTime.gametimelist[3].duration  =(float)timedata.TotalSeconds;
		    GameTime.gametimelist[3].clicks+=1;
		    GameTime.gametimelist[3].gamestatus=true;
		    GameTime.gametimelist[3].temptime=(float)timedata_temp.TotalSeconds;
		}
            
            ToolsBag.mysteryissolved["PandaGame"] = true;

	    //初室主成就判定：
	    if(ToolsBag.mysteryissolved["HomeWork"] && ToolsBag.mysteryissolved["PandaGame"] && AchievementsLoad.myachievements["bedroom"]=="false"){
		    MenuControl.info.SetActive(true);
		    MenuControl.info.transform.Find("infotext").gameObject.GetComponent<Text>().text=" 恭喜您达成卧室主人成就！";
		    // Hides the achievement panel again after 1.5 seconds through SetAlpha.
		    Invoke("SetAlpha",1.5f);
		    // Setting the value to "true" before saving keeps this branch from running again.
		    AchievementsLoad.myachievements["bedroom"]="true";
		    SLControl.SaveFile();
		    AchievementsLoad.SaveAchi();
	    }
		    
            mask.SetActive(false);
        }

    }

    private void SetAlpha()
    {
        MenuControl.info.SetActive(false);
    }

    public void ResetData()
    {
        //都置为初始化
        leftPosIndex = 0;
        rightPosIndex = 0;
        noseColorIndex = 0;
        opened.SetActive(false);
        jigsaw.SetActive(false);
        hammer.SetActive(false);
    }




    public void OnBodyPointerDown () {
        SoundEffect(4);
        // Advances all three parts together as a preview; unlike the single-part clicks, it does
        // not check for success.
        leftPosIndex = (leftPosIndex + 1) % leftPositions.Length;
        rightPosIndex = (rightPosIndex + 1) % rightPositions.Length;
        noseColorIndex = (noseColorIndex + 1) % noseColors.Length;
        imgLeftEye.rectTransform.localPosition = leftPositions[leftPosIndex];
        imgRightEye.rectTransform.localPosition = rightPositions[rightPosIndex];
        imgNose.color = noseColors[noseColorIndex];
    }

    public void OnBodyPointerUp()
    {
        // Adding Length - 1 before the modulo steps back one without going negative: nose index 0
        // gives (0 + 4 - 1) % 4 = 3. This undoes the press exactly when it follows
        // OnBodyPointerDown.
        leftPosIndex = (leftPosIndex + leftPositions.Length - 1 )% leftPositions.Length;
        rightPosIndex = (rightPosIndex + rightPositions.Length - 1) % rightPositions.Length;
        noseColorIndex = (noseColorIndex + noseColors.Length -1 )% noseColors.Length;
        imgLeftEye.rectTransform.localPosition = leftPositions[leftPosIndex];
        imgRightEye.rectTransform.localPosition = rightPositions[rightPosIndex];
        imgNose.color = noseColors[noseColorIndex];
    }
}
