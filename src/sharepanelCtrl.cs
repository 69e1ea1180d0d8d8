/*
 * Slides this panel toward local position (0, -440, 0) after OnClickStartMove, and back to its
 * starting position after OnClickStartBack. It moves at most 20 units per FixedUpdate, for 0.3 s
 * after the click.
 */
using UnityEngine;

public class sharepanelCtrl : MonoBehaviour
{
    private Vector3 oripos;
    private float lasttime;
    private bool startmove;
    private Vector3 targetpos;

    void Start()
    {
        oripos = transform.localPosition;
        targetpos = new Vector3(0, -440, 0);
    }
    void FixedUpdate()
    {
        if (startmove && (Time.time - lasttime) <= 0.3f)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetpos, 20);
        }
        else if (!startmove && (Time.time - lasttime) <= 0.3f)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, oripos, 20);
        }
        else if (!startmove && (Time.time - lasttime) > 0.5f)
        {
            // After a back move the panel deactivates itself once 0.5 s have passed. Because
            // lasttime starts at 0, it also does so as soon as Time.time passes 0.5 if no click
            // has happened.
            this.gameObject.SetActive(false);
        }
    }
    public void OnClickStartMove()
    {
        startmove = true;
        lasttime = Time.time;
    }
    public void OnClickStartBack()
    {
        startmove = false;
        lasttime = Time.time;
    }
}
