/*
 * Drives the right-hand runner in a dodge game: a constant sideways force pushes the body toward a
 * wall, and a tap pushes it away, but only while it is close to that wall. The same fixed step
 * spawns a random obstacle at random intervals and removes it once it has fallen far enough. Game
 * state is shared through LeftController.gameover, where -1 means over; hitting an obstacle sets
 * it and shows the next menu buttons. Most fields are static, so ResetData and SetDeadR act on the
 * fields set by the most recently started instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class RightController : MonoBehaviour
{
    //jump force
    public float JumpForce = -65000.0f * checkscreen.ratios;
    //gravity force
    public float Gravity = 2500.0f * checkscreen.ratios;

    private bool JumpEnable = true;
    

    //rigidbody2d
    static private Rigidbody2D m_rigid;

    //obstacle
    static float duration = 3; //next obstacle time
    static private GameObject wall_r;
    static GameObject obstacle;
    static float startTime; //start time

    static private Animator animator;

    public static Vector3 defaultPosition;

    Rigidbody2D obs_rigid;

    bool pointerDown;
    void JumpSound()
    {
        GameObject.Find("MusicControler").GetComponent<MusicControl>().playSoundEffectbn(12);
    }
    void DeadSound()
    {
        GameObject.Find("MusicControler").GetComponent<MusicControl>().playSoundEffectbn(11);
    }

    // Use this for initialization
    private void Start()
    {

        // Recomputed here so both forces scale with the screen ratio at start, replacing any value
        // set in the inspector.
        JumpForce = -65000.0f * checkscreen.ratios;
        Gravity = 2500.0f * checkscreen.ratios;

        wall_r = GameObject.Find("wall_2");

        animator = GetComponent<Animator>();
        m_rigid = GetComponent<Rigidbody2D>();
        animator.SetBool("JumpR", false);
        animator.SetBool("DeadR", false);
        startTime = Time.time;

        defaultPosition = m_rigid.transform.localPosition;
    }

    private void FixedUpdate()
    {
        if (LeftController.gameover != -1)
        {
            m_rigid.AddForce(new Vector2(Gravity, 0));
        }
        else
        {
            m_rigid.velocity = new Vector2(0, 0);
        }

        // Jumping is allowed only within 178.5 units of wall_2 on the x axis.
        if (Mathf.Abs(wall_r.transform.localPosition.x - m_rigid.transform.localPosition.x) > 178.5f)
        {
            JumpEnable = false;
        }
        else
        {
            JumpEnable = true;
        }

        if ((JumpEnable == true) && (LeftController.gameover != -1))
        {
            //also no mouse down, retrieve
            animator.SetBool("JumpR", false);
        }
        
        // A tap is consumed only when the jump fires. A tap made while too far from the wall stays
        // pending and triggers the jump as soon as the body is back in range.
        if(pointerDown && JumpEnable && LeftController.gameover != -1)
        {
            JumpSound();
            m_rigid.AddForce(new Vector2(JumpForce, 0));
            //animator : jump
            animator.SetBool("JumpR", true);
            pointerDown = false;
            
        }
        //obstacle
        if (Time.time > (startTime + duration) && LeftController.gameover != -1)
        {
            // An obstacle appears once duration seconds have passed since the last one; the next
            // interval is then drawn from MainController's range.
            CreateObstacle();
            startTime = Time.time;
            //get next time
            duration = UnityEngine.Random.Range(MainController.GetRangeBegin(), MainController.GetRangeEnd());
        }

        // Only the newest obstacle is tracked here; it is destroyed once it has fallen to a local
        // y of -560 or below.
        if (obstacle)
        {
            if (obstacle.transform.localPosition.y <= -560)
            {
                Destroy(obstacle);
                obstacle = null;
            }
        }
    }

    void CreateObstacle()
    {
        // The integer overload excludes the upper bound, so index is 1 to 4, selecting one of four
        // prefabs and its matching spawn point.
        int index = UnityEngine.Random.Range(1, 5);
        Vector3 position = new Vector3();
        obstacle = (GameObject)Instantiate(Resources.Load(string.Format("Prefabs/obstacle{0}", index)));
        switch (index)
        {
            case 1:
                position.Set(501.0f, 564.0f, 0);
                break;
            case 2:
                position.Set(528, 596, 0);
                break;
            case 3:
                position.Set(564, 563.5f, 0);
                break;
            case 4:
                position.Set(518.95f, 596, 0);
                break;
        }

        obstacle.transform.parent = this.transform.parent;
        obstacle.transform.localPosition = position;

        // Rotating 180 degrees about y mirrors the prefab; the scale is then multiplied by the
        // screen ratio on x and y only.
        obstacle.transform.Rotate(new Vector3(0.0f, 180.0f, 0.0f));
        obstacle.transform.localScale = new Vector3(obstacle.transform.localScale.x * checkscreen.ratios, obstacle.transform.localScale.y * checkscreen.ratios, obstacle.transform.localScale.z);
        
        obs_rigid = obstacle.GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only the first obstacle hit counts; once gameover is -1, further hits are ignored.
        if (collision.collider.tag == "Obstacle" && LeftController.gameover != -1)
        {
            DeadSound();
            MainController.isDead = true;
            //animator : dead
            if (LeftController.gameover == 1)
            {
                // When gameover was 1, the start and back buttons appear. The password panel also
                // appears, with the camera turned off, while NinjiaGame is present and unsolved.
                // Any other running value shows restart and back instead.
                LeftController.gameover = -1;
                MainController.SetStartActive(true);
                MainController.SetBackActive(true);
                if (ToolsBag.mysteryissolved.ContainsKey("NinjiaGame") && ToolsBag.mysteryissolved["NinjiaGame"] == false)
                {

                    ToolsBag.ActivateCamera(false);
                    MainController.SetPasswordActive(true);
                }
            }
            else
            {
                LeftController.gameover = -1;
                MainController.SetRestartActive(true);
                MainController.SetBackActive(true);
            }
            animator.SetBool("DeadR", true);
        }
    }

    /// <summary>
    /// Static, so it works on the fields set by the last Start; the obstacle timer restarts with
    /// the default 3-second interval.
    /// </summary>
    static public void ResetData()
    {
        //reset position
        if (obstacle != null)
        {
            Destroy(obstacle);
            obstacle = null;
        }
        m_rigid.transform.localPosition = defaultPosition;
        animator.SetBool("JumpR", false);
        animator.SetBool("DeadR", false);
        startTime = Time.time;
        duration = 3;

    }

    public void OnPointerDown()
    {
        pointerDown = true;
    }

    public static void SetDeadR(bool val)
    {
        animator.SetBool("DeadR", val);
    }

}
