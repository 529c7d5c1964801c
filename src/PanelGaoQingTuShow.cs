using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary> 读取三维场景时显示的高清图 </summary>
public class PanelGaoQingTuShow : APanelUniversal
{
    public RawImage rawImage;
    /// <summary> 体验VIP看到的是试看图 </summary>
    public bool isTrial;

    public void OnLoad()
    {
        Show();
    }

    public void DowonOneSceneTex(string url, bool isTrial)
    {
        this.isTrial = isTrial;
        // The picture sits at the same url with a .jpg extension: "x/a.unity3d" gives "x/a.jpg".
        StartCoroutine(DownTex(System.IO.Path.ChangeExtension(url, ".jpg")));
    }

    private IEnumerator DownTex(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // On error the previous texture stays.
        if (string.IsNullOrEmpty(www.error))
        {
            rawImage.texture = www.texture;
        }
    }
}
