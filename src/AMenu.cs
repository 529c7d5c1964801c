using System.Collections.Generic;
using UnityEngine;

/// <summary> 右键菜单：出现在鼠标处，按名字和方法生成菜单项 </summary>
public class AMenu : ShowHideObject
{
    /// <summary> 菜单项预制体 </summary>
    public OneContextMenuItem prefabItem;

    /// <summary>
    /// Adds one copy of the prefab per entry under the prefab's own parent, then hides the prefab,
    /// so only the copies show.
    /// </summary>
    public void Init(List<OneMenuItemNameAndFunc> funcs)
    {
        // The menu opens at the cursor, in screen pixels.
        transform.position = Input.mousePosition;
        for (int i = 0; i < funcs.Count; i++)
        {
            OneContextMenuItem item = Instantiate(prefabItem, prefabItem.transform.parent);
            item.Show();
            item.Init(funcs[i]);
        }
        prefabItem.Hide();
    }

    /// <summary> 关闭所有打开着的菜单 </summary>
    public static void CloseAll()
    {
        // FindObjectsOfType skips inactive objects, so a hidden menu is not destroyed here.
        AMenu[] menus = FindObjectsOfType<AMenu>();
        for (int i = 0; i < menus.Length; i++)
        {
            Destroy(menus[i].gameObject);
        }
    }
}
