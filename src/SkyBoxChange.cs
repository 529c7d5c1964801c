using UnityEngine;

/// <summary> 场景的天空切换：指向控制白天、夜晚、过渡的天空 </summary>
public class SkyBoxChange : MonoBehaviour
{
    public SoftSky divine;
}
