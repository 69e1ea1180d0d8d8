using UnityEngine;

/// <summary>
/// The download spinner: turns a little each frame while shown.
/// </summary>
public class circleProcess : MonoBehaviour
{
    public float degreesPerSecond = 360;

    void Update()
    {
        transform.Rotate(new Vector3(0, 0, -degreesPerSecond * Time.deltaTime));
    }

    public void ReSetStart()
    {
        transform.localEulerAngles = Vector3.zero;
    }
}
