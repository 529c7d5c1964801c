/*
 * On pointer enter, multiplies the label's starting color by the Button's highlighted color, and
 * on exit restores the starting color captured once in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using XLua;

public class TextAndButtonHighlight : ShowHideObject
{
    public Text text;
    // Use this for initialization
    public void Start()
    {
        var colors = GetComponent<Button>().colors;
        Color hCol = colors.highlightedColor;  //获得高亮色

        Color oldColor = text.color;

        this.AddTriggersListener(EventTriggerType.PointerEnter, (b) =>
        {
            // The multiply is per channel, so a white highlight leaves the color unchanged.
            text.color = oldColor * hCol;
        });
        this.AddTriggersListener(EventTriggerType.PointerExit, (b) =>
        {
            text.color = oldColor;

        });
    }
}
