/*
 * Completes a dialogue step when a given tool is dragged onto this object. Each frame it compares
 * ToolsBag's current tool with keytoolname and checks the distance. On a match it consumes the
 * tool, moves the linked talkCtrl to its second stage and hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class RTTrigger : MonoBehaviour
{
    public GameObject talk;

    /// <summary>
    /// This value is compared with a squared distance, so 8000 means a radius of about 89.4 local
    /// units.
    /// </summary>
    public float distance = 8000;

    public string keytoolname;

    public string Uniquekey;


    // Start is called before the first frame update
    void Start()
    {
        if (Uniquekey != null && Uniquekey.Length > 0)
        {
            // If the key tool was used on an earlier visit, the dialogue jumps straight to stage
            // two and the trigger disappears at once.
            if (ToolsBag.mysteryissolved.ContainsKey(keytoolname) && ToolsBag.mysteryissolved[keytoolname])
            {
                talk.GetComponent<talkCtrl>().change2S2();
                talk.GetComponent<talkCtrl>().talk.SetActive(true);
                talk.GetComponent<talkCtrl>().talking = true;
                this.gameObject.SetActive(false);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (ToolsBag.curTools == keytoolname && CalDis())
        {
            ToolsBag.dragging = false;
            ToolsBag.resetcurToolPos();
            talk.GetComponent<talkCtrl>().change2S2();
            ToolsBag.RemoveTool(ToolsBag.curTools);
            talk.GetComponent<talkCtrl>().talk.SetActive(true);
            talk.GetComponent<talkCtrl>().talking = true;
            this.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Returns false whenever the key tool is not in ToolsBag.toolsname. This guards the IndexOf
    /// lookup into toolsList.
    /// </summary>
    bool CalDis()
    {
        if (ToolsBag.toolsname.Contains(keytoolname))
        {
            if ((ToolsBag.toolsList[ToolsBag.toolsname.IndexOf(keytoolname)].transform.localPosition - this.transform.localPosition).sqrMagnitude <= distance)
            {
                return true;
            }
        }

        return false;
    }

    void showDis()
    {
        if (ToolsBag.curTools == keytoolname)
        {
        }
    }


}
