/*
 * Fixes the app to landscape at startup, with single touch and a 60 fps target. Start then turns
 * on auto-rotation limited to the two landscape orientations, so the device can flip between them
 * without rotating to portrait.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

public class screenset : MonoBehaviour
{
    public Camera mainCamera;
    void Awake()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
    }
    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
    }
    void adjustcamera()
    {
        float screenHeight = Screen.height;
        float size = this.GetComponent<Camera>().orthographicSize;
        float aspect = Screen.width * 1.0f / Screen.height;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
