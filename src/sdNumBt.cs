/*
 * Cycles a button's shown value through 1 to 4 on each click; curNum stays 0 until the first
 * click.
 */
using UnityEngine;
using UnityEngine.UI;
public class sdNumBt : MonoBehaviour {
    public int curNum;                  // 按钮点击后获取的数字
    public int[] nums;                  // 存储数字
    int counter;                        // 计数器（辅助数值改变）

    Text t;

	// Use this for initialization
	void Start () {
        nums = new int[4];
        for(int i = 0; i < nums.Length; i++)
        {
            nums[i] = i + 1;
        }
        t = GetComponentInChildren<Text>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnClickChangeValue()
    {
        // counter starts at 0, so the first click shows 2, then 3 and 4, and then 1 after the wrap
        // to 0.
        counter++;
        
        if (counter >= 4)
        {
            counter = 0;
        }
        if (counter < 4)
        {
            curNum = nums[counter];
            t.text = curNum + "";
        }
    }

}
