using UnityEngine;

public class KeyController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Unity calls OnMouseDown only if this object has a collider.
    /// </summary>
    void OnMouseDown()
    {
       
    }
}
