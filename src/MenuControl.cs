using UnityEngine;

/// <summary>
/// The canvas's function menu, and the pop-up that other scripts fill through info.
/// </summary>
public class MenuControl : MonoBehaviour
{
    public static GameObject info;

    public GameObject infoPopup;
    public GameObject menu;

    void Awake()
    {
        info = infoPopup;
    }

    public void OnClickButtonShowMenu()
    {
        menu.SetActive(true);
    }

    public void OnClickButtonCloseMenu()
    {
        menu.SetActive(false);
    }
}
