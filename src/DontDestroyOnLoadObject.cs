/*
 * Keeps one persistent object per name: on Awake each instance counts the same-named objects of
 * this type and survives scene loads only when it finds at most one.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// <remarks>不销毁的物体，同一次场景下保证只会存在一个这个物体，多出来的会被销毁</remarks>
/// </summary>
public class DontDestroyOnLoadObject : ShowHideObject
{
    public void Awake()
    {
        DontDestroyOnLoadObject[] bs = FindObjectsOfType<DontDestroyOnLoadObject>();//返回特定类型的所有匹配对象
        int count = 0;//统计和自己同名的个数
        for (int i = 0; i < bs.Length; i++)
        {
            if (bs[i].name == this.name)
            {
                count++;
                // Destroy is deferred to the end of the frame, so the loop keeps counting and may
                // call it again on this object.
                if (count > 1)
                {
                    Destroy(this.gameObject);//当前第二个或多个同名的则销毁
                }
            }
        }
        if (count <= 1)
        {
            DontDestroyOnLoad(this.gameObject);//不让挂载脚本的对象销毁
        }
    }
}
