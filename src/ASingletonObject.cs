using UnityEngine;

/// <summary> 单例基类：场景里唯一的对象，通过 Instance 取得；没有对象时为 null（不自动创建） </summary>
public class ASingletonObject<T> : ShowHideObject where T : ASingletonObject<T>
{
    private static T instance;

    /// <summary> 场景中的实例，隐藏的也找得到；销毁后重新查找 </summary>
    public static T Instance
    {
        get
        {
            // A destroyed instance tests false, so the lookup runs again.
            if (!instance)
            {
                // FindObjectsOfTypeAll also returns inactive objects, so a hidden object counts;
                // the first one found wins.
                foreach (T one in Resources.FindObjectsOfTypeAll<T>())
                {
                    instance = one;
                    break;
                }
            }
            return instance;
        }
    }
}
