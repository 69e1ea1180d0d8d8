using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The tool bag. Clicking a tool in the room puts it in the bag. Pressing a tool in the bag picks
/// it and drags it with the pointer; letting go puts it back. canload is set by the press and cleared
/// once the pointer moves, so a press let go without moving is a click. showdetailyes opens the
/// detail view once. Its state is static, shared by the room's scripts.
/// </summary>
public class ToolsBag : MonoBehaviour
{
    public static Dictionary<string, bool> mysteryissolved = new Dictionary<string, bool>();
    public static string curTools;
    public static bool dragging;
    public static List<string> toolsname = new List<string>();
    public static List<GameObject> toolsList = new List<GameObject>();
    public static bool canload;
    public static bool showdetailyes;
    public static List<string> tipPermitted = new List<string>();
    public static string curRoom;

    public GameObject roomCamera;
    public GameObject detailPanel;
    public Image detailImage;

    private static GameObject camera;
    private static Vector3 pickedPos;
    private Vector3 pressedAt;

    void Awake()
    {
        camera = roomCamera;
        // Every game starts unsolved; progress already made is kept.
        foreach (string game in AchievementsLoad.allgamestart.Keys)
        {
            if (!game.StartsWith("Scene"))
            {
                mysteryissolved.TryAdd(game, false);
            }
            if (GameTime.gametimelist.Count < AchievementsLoad.allgamestart.Count)
            {
                GameTime.gametimelist.Add(new GameTime { name = game });
            }
        }
    }

    void Update()
    {
        curRoom = SceneManager.GetActiveScene().name;
        if (dragging)
        {
            GameObject tool = toolsList[toolsname.IndexOf(curTools)];
            canload = canload && Input.mousePosition == pressedAt;
            tool.transform.localPosition = Input.mousePosition;
            if (Input.GetMouseButtonUp(0))
            {
                dragging = false;
                resetcurToolPos();
            }
        }
        if (showdetailyes)
        {
            showdetailyes = false;
            detailPanel.SetActive(true);
            if (toolsname.Contains(curTools))
            {
                detailImage.sprite = toolsList[toolsname.IndexOf(curTools)].GetComponent<Image>().sprite;
            }
        }
    }

    public void OnClickPickUp(GameObject tool)
    {
        toolsname.Add(tool.name);
        toolsList.Add(tool);
        tool.transform.SetParent(transform);
    }

    public void OnToolPointerDown(GameObject tool)
    {
        curTools = tool.name;
        pickedPos = tool.transform.localPosition;
        pressedAt = Input.mousePosition;
        canload = true;
        dragging = true;
    }

    public static void resetcurToolPos()
    {
        toolsList[toolsname.IndexOf(curTools)].transform.localPosition = pickedPos;
    }

    public static void RemoveTool(string name)
    {
        int index = toolsname.IndexOf(name);
        toolsList[index].SetActive(false);
        toolsList.RemoveAt(index);
        toolsname.RemoveAt(index);
    }

    public static void ActivateCamera(bool active)
    {
        camera.SetActive(active);
    }

    public static void setImage(Image image, string path)
    {
        image.sprite = Resources.Load<Sprite>(path);
    }
}
