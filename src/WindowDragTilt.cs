using UnityEngine;

/// <summary> 拖动窗口时按水平移动的快慢让窗口倾斜，停下后慢慢回正 </summary>
public class WindowDragTilt : MonoBehaviour
{
    /// <summary> 最大倾斜角度 </summary>
    public float degrees = 30f;
    private Vector3 lastPos;
    private float angle;

    public void OnEnable()
    {
        // Reset on enable, so a move made while disabled adds no tilt.
        lastPos = transform.position;
    }

    public void Update()
    {
        // 一帧移动屏幕宽度的十分之一就倾斜到最大
        float dx = transform.position.x - lastPos.x;
        lastPos = transform.position;
        // With degrees 30 and a width of 1000 px, a 10 px move adds 10 * 30 * 10 / 1000 = 3
        // degrees, clamped to ±30.
        angle = Mathf.Clamp(angle + dx * degrees * 10f / Screen.width, -degrees, degrees);
        // Eases back by 10 * deltaTime of the angle each frame: about 17% at 60 fps, and all of it
        // at 10 fps or slower.
        angle -= angle * Mathf.Clamp01(Time.deltaTime * 10f);
        transform.localRotation = Quaternion.Euler(0f, 0f, -angle);
    }

    /// <summary> 去掉时摆正窗口 </summary>
    public void OnDestroy()
    {
        transform.localRotation = Quaternion.identity;
    }
}
