/*
 * Fetches the exchange-rules image by key when enabled, downloads it into img, and drops its
 * texture when disabled.
 */
using UnityEngine.SceneManagement;
using UnityEngine;


public class PanelDuiHuanGuiZe : APanelUniversal
{
    public RenderHeads.Media.AVProVideo.DisplayUGUI img;

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("兑换积分或现金规则", (o) =>
        {
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(img, o.data.url));
        }));
    }
    private void OnDisable()
    {
        img._defaultTexture = null;
    }
}
