/*
 * Holds the current style settings, loading them from PlayerPrefs as JSON on Start and writing
 * them back on Save. It applies them to UI by setting the font whose name matches the saved name
 * and by setting the background image's alpha. Fonts come from the fonts list, looked up either by
 * index or by name.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class ShuiYinStyleManager : ASingletonObject<ShuiYinStyleManager>
{
    private const string SaveKey = "ShuiYinStyle";
    public ShuiYinStyle shuiYinStyle;
    public List<OneFont> fonts;

    public void Start()
    {
        // Without a saved key, shuiYinStyle keeps whatever value it had before Start.
        if (PlayerPrefs.HasKey(SaveKey))
        {
            string jsonStr = PlayerPrefs.GetString(SaveKey);
            Debug.Log(jsonStr);
            shuiYinStyle = JsonMapper.ToObject<ShuiYinStyle>(jsonStr);
        }
    }

    /// <summary>
    /// 设置当前水印样式表的 字体
    /// </summary>
    /// <param name="index"></param>
    /// <param name="texts"></param>
    public void SetFont(int index, params Text[] texts)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            // The index must be valid in fonts, otherwise indexing throws an out-of-range
            // exception.
            texts[i].font = fonts[index].font;
        }
    }

    public void SetNowFont(params Text[] texts)
    {
        for (int i = 0; i < fonts.Count; i++)
        {
            // Only the first font with a matching name is used; if none matches, the texts keep
            // their current fonts.
            if (fonts[i].name == shuiYinStyle.font)
            {
                for (int j = 0; j < texts.Length; j++)
                {
                    texts[j].font = fonts[i].font;
                }

                break;
            }
        }
    }

    public void SetImgTouMingDu(float f, Image image)
    {
        Color c = image.color;
        c.a = f;
        image.color = c;
    }

    public void SetShuiYinStyle(Image bg, Text text)
    {
        SetNowFont(text);
        // bgTouMingDu is cast to float and used directly as alpha, where 0 is transparent and 1 is
        // opaque.
        SetImgTouMingDu((float)shuiYinStyle.bgTouMingDu, bg);
    }

    /// <summary>
    /// 保存当前的配置
    /// </summary>
    public void Save()
    {
        string jsonStr = JsonMapper.ToJson(shuiYinStyle);
        jsonStr = Tools.ToSolveTheCode(jsonStr);
        Debug.Log(jsonStr);
        PlayerPrefs.SetString(SaveKey, jsonStr);
    }
}
