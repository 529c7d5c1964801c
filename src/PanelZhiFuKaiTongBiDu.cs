/*
 * Shows a panel whose background image is fetched by key: the item lookup returns a URL, which is
 * then downloaded into bG. The btnYiYueDu button hides the panel.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
public class PanelZhiFuKaiTongBiDu : APanelUniversal
{
    public DisplayUGUI bG;
    public Button btnYiYueDu;
    public override void Start()
    {
        base.Start();
        btnYiYueDu.onClick.AddListener(Hide);
    }

    public void Init(string key)
    {
        Show();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem(key, (OnGetAItemDataBack ogadb) =>
        {
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(bG, ogadb.data.url, true));
        }));
    }

    public void OnDisable()
    {
        // The loaded texture is dropped on disable, so the next Init starts without the previous
        // image.
        bG._defaultTexture = null;
    }
}
