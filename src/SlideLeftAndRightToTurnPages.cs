/*
 * Turns a single-finger horizontal swipe into a click on LeftBtn or RightBtn by comparing where
 * the touch began and ended against a pixel threshold.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using XLua;

public class SlideLeftAndRightToTurnPages : ShowHideObject
{
    public Button LeftBtn;
    public Button RightBtn;          

    public float dr = 0.15f;
    public Vector2 oldPos;
    public int touchType;
    // Use this for initialization
    public void Start()
    {
        // Start runs once, so the fraction becomes pixels only once: 0.15 on a 1920-wide screen
        // gives 288.
        dr = Screen.width * dr; //等比例 底分辨率改变变化距离 越大移动速度越慢
    }

    // Update is called once per frame
    public void Update()
    {        
        var touchCount = Input.touchCount;
        if (touchCount == 1)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                oldPos = t.position;
                touchType = 0;
            }
            if (t.phase == TouchPhase.Ended)
            {
                if (touchType == 0)
                {
                    Vector2 targetPos = t.position;
                    if (Mathf.Abs(oldPos.x - targetPos.x) > dr)
                    {
                        // A rightward swipe clicks LeftBtn and a leftward one clicks RightBtn.
                        if (targetPos.x > oldPos.x)
                        {
                            //进入前一个
                            LeftBtn.onClick.Invoke();

                        }
                        else            
                        {
                          RightBtn.onClick.Invoke();
                        }
                    }
                }
            }
        }
        else
        {
            // Any frame with no touch or several touches marks the gesture cancelled. A swipe that
            // picked up a second finger then does nothing until a new touch begins.
            touchType = -1;
        }
    }
}
