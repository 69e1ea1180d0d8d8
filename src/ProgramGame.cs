using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputObject : MonoBehaviour
{
    public float value;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// Line data: id, position, length and the objects at either end.
/// </summary>
public class LineSelf : MonoBehaviour
{
    public int lineid;

    public Vector3 pos;

    public float length;

    public GameObject startObj;

    public GameObject endObj;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BindStartEnd()
    {
    }
}

public class Module : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }
}

public class OutputObject : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/// <summary>
/// OperateQ is created in Start, so it is null before Start has run.
/// </summary>
public class ProgramGameControl : MonoBehaviour
{

    public Queue<GameObject> OperateQ;

    public Vector3 thisPos;

    private void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        OperateQ = new Queue<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickObject()
    {
       
    }
}
