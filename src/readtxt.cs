/*
 * Types a chapter text onto a UI Text one character at a time, choosing the text asset by
 * SLControl.scenenum. For chapters 1 and 2, it hides the bjgs panel when an achievement value is
 * not "0".
 */
using UnityEngine;
using UnityEngine.UI;
public class Readtxt : MonoBehaviour
{
    /// <summary>
    /// Despite the name, this is seconds per character: at 0.2, a 100-character text takes about 20
    /// seconds.
    /// </summary>
    public float charsPerSecond = 0.2f;
    private string words;//显示的文本内容
    private bool isActive;

    private float timer;//记录已经过去的时间
    private Text myText;
    private int currentPos;//当前需要显示到的位置
    public GameObject bjgs;

    void Start()
    {
        timer = 0;
        isActive = true;     

        myText = GetComponent<Text>();
        

        if (SLControl.scenenum == 0)
        {
            words = Resources.Load("cpt0").ToString(); 
        }

        else if (SLControl.scenenum == 1)
        {
            words = Resources.Load("cpt1").ToString();
		if(AchievementsLoad.myachievements["chtime"]!="0"){
			bjgs.SetActive(false);
		}
        }

        else if(SLControl.scenenum == 2 )
        {
            words = Resources.Load("cpt2").ToString();
		if(AchievementsLoad.myachievements["untime"]!="0"){
			bjgs.SetActive(false);
		}
        }
       
    }

    void Update()
    {
        
       OnStartWriter();
    }

    public void StartEffect()
    {
        isActive = true;
    }
    private void OnStartWriter()
    {
        if (isActive)
        {
            timer += Time.deltaTime;
            if (timer >= charsPerSecond)
            {
                // The timer is set to 0 rather than reduced, so at most one character is added per
                // frame.
                timer = 0;
                currentPos++;

                myText.text = words.Substring(0, currentPos);

                if (currentPos >= words.Length)
                {
                    OnFinish();
                }
            }
        }
    }

    public void OnFinish()
    {
        isActive = false;
        timer = 0;
        // currentPos returns to 0, so a later StartEffect types the text again from its first
        // character.
        currentPos = 0;
        myText.text = words;
    }

    public void ClickAll()
    {
        Debug.Log("测试成功！！");
        isActive = false;
        timer = 0;
        currentPos = 0;
        myText.text = words;
    }

    public void OnClick()
    {
        fadeinout.instance.fadeinset();
        bjgs.SetActive(false);

           
    }

    
}
