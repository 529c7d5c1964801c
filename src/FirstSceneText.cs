using UnityEngine;
using UnityEngine.UI;

/// <summary> 记录当前读取的场景名；同一个场景再次读取时跳过 </summary>
public class FirstSceneText : ASingletonObject<FirstSceneText>
{
    public Text firstSceneText;

    /// <summary> 是否就是当前已读取的这一个 </summary>
    public bool IsThisGaiWuPin(string url)
    {
        // Only the file name without its extension is compared, so "a/b/Hall.unity3d" matches the
        // text "Hall".
        return System.IO.Path.GetFileNameWithoutExtension(url) == firstSceneText.text;
    }

    public void SetFirstSceneText(string sceneName)
    {
        firstSceneText.text = sceneName;
    }
}
