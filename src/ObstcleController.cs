using UnityEngine;

/// <summary>
/// Moves its obstacle down each physics step while a round runs, at the speed the walls share.
/// </summary>
public class ObstcleController : MonoBehaviour
{
    static float speed = -10.0f;

    void FixedUpdate()
    {
        if (LeftController.gameover != -1)
        {
            transform.Translate(0.0f, GetSpeed(), 0.0f);
        }
    }

    public static float GetSpeed()
    {
        return speed * checkscreen.ratios;
    }
}
