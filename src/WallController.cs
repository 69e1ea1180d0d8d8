/*
 * Scrolls a wall along its local y by the shared Speed each fixed step while the game runs. Once
 * it reaches -1070 or below, it jumps back to y 1080 so it repeats.
 */
using UnityEngine;

public class WallController : MonoBehaviour {

    //wall fall speed
    public static float Speed;
	

	void Start () {

        Speed = ObstcleController.GetSpeed();
	}
	
	
	void FixedUpdate () {

        if (LeftController.gameover != -1)
        {
            transform.Translate(0.0f, Speed, 0.0f);
            if (transform.localPosition.y <= -1070)
            {
                transform.localPosition = new Vector3(transform.localPosition.x, 1080, 0);
            }
        }
	}
  
    public static void SetSpeed()
    {
        Speed = ObstcleController.GetSpeed();
    }

}
