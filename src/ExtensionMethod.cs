/*
 * Stateless extension helpers for UI event wiring, child cleanup, building materials from
 * textures, lenient parsing and sibling checks, each usable on its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 扩展方法
/// </summary>
public static class ExtensionMethod
{
    public static void AddTriggersListener(this Component com, EventTriggerType eventType, UnityAction<BaseEventData> action)
    {
        EventTrigger trigger = com.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = com.gameObject.AddComponent<EventTrigger>();
        }

        if (trigger.triggers == null)
        {
            trigger.triggers = new List<EventTrigger.Entry>();
        }
        EventTrigger.Entry entry = new EventTrigger.Entry() { eventID = eventType };
        // Each call adds a new entry even when one for the same eventType already exists, so
        // repeated calls fire the action several times.
        entry.callback.AddListener(action.Invoke);
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// 摧毁物体从指定索引开始的子物体
    /// </summary>
    /// <param name="tra">摧毁对象</param>
    /// <param name="left">摧毁的范围</param>
    public static void DestroyChinds(this Transform tra, int left = 0)
    {
        //这样写是为了不在循环中重复调用childCount属性
        for (int i = tra.childCount - 1; i >= left; i--)
        {
            // Destroy is deferred, so GetChild indices stay valid. With 5 children and left 2,
            // children 4, 3 and 2 are removed.
            GameObject.Destroy(tra.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 用贴图做材质：天空用全景天空盒，地板用标准材质；给了颜色就染色
    /// </summary>
    public static Material TextureToMaterial(this Texture tex, bool isSky, Color? color)
    {
        Material mat = new Material(Shader.Find(isSky ? "Skybox/Panoramic" : "Standard"));
        mat.name = isSky ? "Skybox" : "Floor";
        mat.mainTexture = tex;
        if (color.HasValue)
        {
            mat.color = color.Value;
        }
        return mat;
    }

    /// <summary>
    /// 字符串转整数，不是数字时为 0
    /// </summary>
    public static int AsInt(this string s)
    {
        // TryParse leaves i at 0 on failure, including for null input.
        int.TryParse(s, out int i);
        return i;
    }

    public static bool IsLastActiveGameObject(this GameObject obj)
    {
        // Later siblings are scanned from the end, and any active one gives false. The object must
        // have a parent, and its own active state is not checked.
        for (int i = obj.transform.parent.childCount - 1; i > obj.transform.GetSiblingIndex(); i--)
        {
            if (obj.transform.parent.GetChild(i).gameObject.activeSelf)
            {
                return false;
            }
        }
        return true;
    }
}
