using UnityEngine;

/// <summary> 通用面板基类（无关闭按钮）：显示、隐藏、显示时置顶 </summary>
public class APanelUniversalOnEnable : ShowHideObject
{
    public virtual void OnEnable()
    {
        // Moving to the last sibling draws the panel above its siblings each time it is shown.
        base.transform.SetAsLastSibling();
    }
}
