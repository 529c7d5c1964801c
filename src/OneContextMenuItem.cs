/*
 * Labels a context menu button with the given name and, when an action is given, adds it as the
 * button's click listener.
 */
using UnityEngine.UI;
using XLua;
[Hotfix]
public class OneContextMenuItem : ShowHideObject
{


    public void Init(OneMenuItemNameAndFunc funcs)
    {
        GetComponentInChildren<Text>().text = funcs.name;
        if (funcs.action != null)
        {
            GetComponent<Button>().onClick.AddListener(funcs.action);
        }
    }

}
