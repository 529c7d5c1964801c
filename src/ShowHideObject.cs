using UnityEngine;

/// <summary> 显示隐藏类 </summary>
public class ShowHideObject : MonoBehaviour
{
    /// <summary> 显示 </summary>
    public virtual void Show()
    {
        // Virtual so subclasses can add behaviour around activation.
        gameObject.SetActive(true);
    }

    /// <summary> 隐藏 </summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
