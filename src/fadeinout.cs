using UnityEngine;

/// <summary>
/// Fades the scene in: the canvas group's alpha rises from 0 to 1 over fadeTime seconds.
/// </summary>
public class fadeinout : MonoBehaviour
{
    public static fadeinout instance;
    public float fadeTime = 1;
    private CanvasGroup group;
    private bool fading;

    void Awake()
    {
        instance = this;
        group = GetComponent<CanvasGroup>();
    }

    void Update()
    {
        if (fading)
        {
            group.alpha = Mathf.Min(1, group.alpha + Time.deltaTime / fadeTime);
            fading = group.alpha < 1;
        }
    }

    public void fadeinset()
    {
        group.alpha = 0;
        fading = true;
    }
}
