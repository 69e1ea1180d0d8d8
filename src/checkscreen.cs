using UnityEngine;

/// <summary>
/// ratios is the current screen against the 1920 by 1080 design screen, set when this wakes.
/// </summary>
public class checkscreen : MonoBehaviour
{
    public static float ratios = 1;

    void Awake()
    {
        ratios = Mathf.Min(Screen.width / 1920.0f, Screen.height / 1080.0f);
    }
}
