/*
 * Ends a chapter: resets save slots 1 to 4, advances and stores the chapter number, then returns
 * to chapter selection starting at scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenedDoorController : MonoBehaviour {


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnClickWhiteLight()
    {
        
        // Covers slots 1 to 4; i stops before 5.
        for (int i=1;i<5;++i)
        {
            SLControl.setSLFileName(i);
            SLControl.resetSLFile();
        }
        SLControl.chapternum++;
        SLControl.WriteCnBack();
        SLControl.scenenum = 1;
        SceneManager.LoadScene("sceneChooseChapters");
    }
}
