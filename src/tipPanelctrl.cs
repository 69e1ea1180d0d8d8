/*
 * Shows tip images on a panel, gated by permission. A tip whose button name is in
 * ToolsBag.tipPermitted is shown freely. A new tip can be unlocked only while Permit is true, and
 * each unlock uses up Permit. Without permission, ensurepanel opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class tipPanelctrl : MonoBehaviour
{
    public GameObject[] imgbtn;

    public string[] paths;
    public Image details;

    public bool Permit;

    public GameObject ensurepanel;
    /// <summary>
    /// -1 means no tip button has been clicked yet, which keeps Update from unlocking anything.
    /// </summary>
    private int pid = -1;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Retries the last clicked tip after PermitByShare, once SLControl.Permittip is also set.
        // All three flags are then cleared, so the unlock happens only once.
        if (Permit && SLControl.Permittip)
        {
            if (SLControl.Sharetip && pid>=0&&pid<imgbtn.Length)
            {
                OnClickImagei(pid);
                Permit = false;
                SLControl.Permittip = false;
                SLControl.Sharetip = false;
            }
        }
    }

    public void PermitByShare()
    {
        Permit = true;
        SLControl.Sharetip = true;
    }


    public void OnClickImagei(int ind)
    {
            if (ind< imgbtn.Length && ind< paths.Length && Permit && !ToolsBag.tipPermitted.Contains(imgbtn[ind].name))
            {
                Permit = false;
                ToolsBag.setImage(details, paths[ind]);
                ToolsBag.tipPermitted.Add(imgbtn[ind].name);
            }
            else
            {
                if (ToolsBag.tipPermitted.Contains(imgbtn[ind].name))
                {
                    ToolsBag.setImage(details, paths[ind]);
                }
                else
                {
                    OpenESP();
                }
            }

    }

    /// <summary>
    /// pid is set after the call, so it records this button for the retry in Update after a share
    /// grants permission.
    /// </summary>
    public void OnClick0()
    {
        OnClickImagei(0);
        pid = 0;
    }
    public void OnClick1()
    {
        OnClickImagei(1);
        pid = 1;
    }
    public void OnClick2()
    {
        OnClickImagei(2);
        pid = 2;

    }
    public void OnClick3()
    {
        OnClickImagei(3);
        pid = 3;
    }
    public void OnClick4()
    {
        OnClickImagei(4);
        pid = 4;
    }
    public void OnClick5()
    {
        OnClickImagei(5);
        pid = 5;
    }
    public void OnClick6()
    {
        OnClickImagei(6);
        pid = 6;
    }


    

    void OpenESP()
    {
        ensurepanel.SetActive(true);
    }

    void CloseESP()
    {
        ensurepanel.SetActive(false);
    }


}
