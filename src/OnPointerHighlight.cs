/*
 * Turns the assigned text Outline on while the pointer is over this object and off when it leaves;
 * with no Outline assigned, both handlers do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

/// <summary>
/// 控制文字高亮
/// </summary>
[Hotfix]
public class OnPointerHighlight : ShowHideObject, IPointerEnterHandler, IPointerExitHandler
{
    public Outline textOutLine;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (textOutLine)
        {
            textOutLine.enabled = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (textOutLine)
        {
            textOutLine.enabled = false;
        }
    }
}
