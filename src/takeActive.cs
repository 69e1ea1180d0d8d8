using UnityEngine;

/// <summary>
/// Switches takedobj on once, when this component starts.
/// </summary>
public class takeActive : MonoBehaviour
{
    public GameObject takedobj;

    // Start is called before the first frame update
    void Start()
    {
        takedobj.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
