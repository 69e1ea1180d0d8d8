using UnityEngine;

public class phototest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void test()
    {
        // Loads icon.png from the persistent data folder and scales it to 1024 by 768.
        TextureUtility.ScalePoint(TextureUtility.LoadTexture(Application.persistentDataPath + "/icon.png"), 1024, 768);
    }
}
