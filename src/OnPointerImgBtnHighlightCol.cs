/*
 * Fades this object's Graphic color over 0.2 seconds toward the Button's highlighted color when
 * the pointer enters, and back to the color captured in Awake when it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

/// <summary>
/// 带面板的按钮高亮处理
/// </summary>
[Hotfix]
public class OnPointerImgBtnHighlightCol : ShowHideObject, IPointerEnterHandler, IPointerExitHandler
{
    public Color oldImgColor;

    public void Awake()
    {
        // Captured once, so later changes to the Graphic's color in the editor or code are not
        // picked up as the base color.
        oldImgColor   = GetComponent<Graphic>().color;
    }


    public void OnPointerEnter(PointerEventData eventData)//进入
    {
        ColorBlock cb = GetComponent<Button>().colors;
        LeanTween.value(gameObject, oldImgColor, cb.highlightedColor, 0.2f).setOnUpdate(
            (Color c) =>
            {
                GetComponent<Graphic>().color = c;
            }
            );
    }

    public void OnPointerExit(PointerEventData eventData)//离开
    {
        ColorBlock cb = GetComponent<Button>().colors;
        LeanTween.value(gameObject, cb.highlightedColor, oldImgColor, 0.2f).setOnUpdate(
            (Color c) =>
            {
             
                GetComponent<Graphic>().color =c;
            }
            );
    }

    /// <summary>
    /// Snaps back to the captured color so a row hidden while highlighted shows its normal color
    /// next time.
    /// </summary>
    public void OnDisable()
    {
        GetComponent<Graphic>().color = oldImgColor;
    }
}
