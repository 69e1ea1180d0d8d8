/*
 * Cross-fades between two UI road views through their CanvasGroups. Left2Right or Right2Left
 * starts a fade only when none is running and the opposite direction was last used. FixedUpdate
 * then raises the target's alpha by 0.03 per step, gives the other view the complement, and
 * enables the target's input only once its alpha reaches 1.
 */
using UnityEngine;

public class roadCtrl : MonoBehaviour
{
    public GameObject roadleft;
    public GameObject roadright;
    private CanvasGroup cgl;
    private CanvasGroup cgr;
    public bool changing;
    /// <summary>
    /// Starts false, so Left2Right is the first call that takes effect.
    /// </summary>
    bool lor;//true表示从左到右
    void Start()
    {
        cgl = roadleft.GetComponent<CanvasGroup>();
        cgr = roadright.GetComponent<CanvasGroup>();
    }
    void FixedUpdate()
    {
        if (changing && lor && cgr.alpha < 1)
        {
            cgl.interactable = false;
            cgl.blocksRaycasts = false;
            // Starting from 0, this takes 34 steps to pass 1 (34 × 0.03 = 1.02).
            cgr.alpha += 0.03f;
            cgl.alpha = 1 - cgr.alpha;
        }
        else if (changing && lor)
        {
            cgr.interactable = true;
            cgr.blocksRaycasts = true;
            changing = false;
        }
        else if (changing && !lor && cgl.alpha < 1)
        {
            cgr.interactable = false;
            cgr.blocksRaycasts = false;
            cgl.alpha += 0.03f;
            cgr.alpha = 1 - cgl.alpha;
        }
        else if (changing && !lor)
        {
            cgl.interactable = true;
            cgl.blocksRaycasts = true;
            changing = false;
        }
    }
    public void Left2Right()
    {
        if (!changing && !lor)
        {
            changing = true;
            lor = true;
        }
    }
    public void Right2Left()
    {
        if (!changing && lor)
        {
            changing = true;
            lor = false;
        }
    }
}
