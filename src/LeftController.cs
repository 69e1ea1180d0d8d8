using UnityEngine;

/// <summary>
/// Left-hand side of the wall-jump game. gameover is -1 while no round runs, so walls and runner
/// stand still.
/// </summary>
public class LeftController : MonoBehaviour
{
    public static int gameover = -1;
}
