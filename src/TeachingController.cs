using UnityEngine;

/// <summary>
/// The tutorial's finger, highlight, drop spot and mask. The finger visits fingerPos in turn, one
/// position for each step that moves it.
/// </summary>
public class TeachingController : MonoBehaviour
{
    public GameObject maskUI;
    public GameObject finger;
    public GameObject highlight;
    public GameObject moveSpot;
    public Transform[] fingerPos;
    public bool isDrag;

    private int posIndex;

    public void OpenFingerClick()
    {
        finger.SetActive(true);
    }

    public void CloseFingerClick()
    {
        finger.SetActive(false);
    }

    public void ShowFingerClickAtNextPos()
    {
        finger.transform.localPosition = fingerPos[posIndex].localPosition;
        posIndex++;
    }

    public void SetFingerRight()
    {
        finger.transform.localEulerAngles = new Vector3(0, 0, -90);
    }

    public void SetFingerUp()
    {
        finger.transform.localEulerAngles = Vector3.zero;
    }

    public void SetLightActive(bool active)
    {
        highlight.SetActive(active);
    }

    public void SetMoveSpot(bool active)
    {
        moveSpot.SetActive(active);
    }
}
