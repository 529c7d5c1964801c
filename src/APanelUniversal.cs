using UnityEngine;
using UnityEngine.UI;

/// <summary> 通用面板基类：关闭按钮、显示、隐藏、显示时置顶 </summary>
public class APanelUniversal : ShowHideObject
{
    public Button btnClose;

    public virtual void Start()
    {
        // A panel with no close button leaves this empty and can then only be hidden from code.
        if (this.btnClose)
        {
            this.btnClose.onClick.AddListener(this.Hide);
        }
    }

    public virtual void OnEnable()
    {
        // Moving to the last sibling draws the panel above its siblings each time it is shown.
        base.transform.SetAsLastSibling();
    }

    /// <summary> 移到屏幕中央 </summary>
    public void MoveToCenter()
    {
        base.transform.localPosition = Vector3.zero;
    }
}
