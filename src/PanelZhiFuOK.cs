/*
 * Shows the outcome of a completed purchase: the product name inside 《》 marks, a link and its
 * code. Buttons pass either value to Tools.CopyAValue, and a tap on the link opens it when it
 * passes Tools.IsUrl. While the panel is enabled, an optional tutorial image is fetched by a fixed
 * key, and its click handler opens the item's title when that title is a URL. Disabling restores
 * the placeholder texture and removes that handler, so each enable adds exactly one.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
public class PanelZhiFuOK : APanelUniversal
{
    public Text zhifuOkTitle;
    public Text downUrl;
    public Text downTiQuMa;
    public Button btnCopyDownUrl;
    public Button btnCopyTiQuMa;
    public DisplayUGUI imgJiaoXue;

    public override void OnEnable()
    {
        base.OnEnable();
        if (imgJiaoXue)
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("微信扫码查看下载教学", (OnGetAItemDataBack ogadb) =>
            {
                StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(imgJiaoXue, ogadb.data.url, true));
                // A listener is added on every successful fetch; OnDisable clears them, so
                // handlers do not pile up across openings.
                imgJiaoXue.GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (Tools.IsUrl(ogadb.data.title))
                    {
                        Application.OpenURL(ogadb.data.title);
                    }
                });
            }));
        }
    }

    public override void Start()
    {
        base.Start();
        btnCopyDownUrl.onClick.AddListener(OnClickBtnCopyDownUrl);
        btnCopyTiQuMa.onClick.AddListener(OnClickBtnCopyTiQuMa);
        // The downUrl text object must also carry a Button component, or this lookup returns null.
        downUrl.GetComponent<Button>().onClick.AddListener(OnClickDownUrl);
    }

    public void OnClickDownUrl()
    {
        if (Tools.IsUrl(downUrl.text))
        {
            Application.OpenURL(downUrl.text);
        }
    }

    public void OnClickBtnCopyTiQuMa()
    {
        Tools.CopyAValue(downTiQuMa.text, "复制成功!");
    }

    public void OnClickBtnCopyDownUrl()
    {
        Tools.CopyAValue(downUrl.text, "复制成功!");
    }

    public void Init(OneChanPinZhiFuData fuData)
    {
        // Forwards the product's name, load_url and load_pwd to the string overload, which does
        // the actual display.
        Init(fuData.name, fuData.load_url, fuData.load_pwd);
    }

    public void Init(string name, string load_url, string load_pwd)
    {
        Show();
        zhifuOkTitle.text = $"《{name}》";
        downUrl.text = load_url;
        downTiQuMa.text = load_pwd;
    }

    public void OnDisable()
    {
        if (imgJiaoXue)
        {
            // Puts back the shared loading texture, so a reopened panel shows the placeholder
            // until the new image arrives.
            imgJiaoXue._defaultTexture = ASingletonObject<CanvasShow>.Instance.texLoad;
            imgJiaoXue.GetComponent<Button>().onClick.RemoveAllListeners();
        }
    }
}
