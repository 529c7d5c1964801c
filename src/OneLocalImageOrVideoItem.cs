/*
 * Shows a removable thumbnail for a local image or video. The close button asks for confirmation
 * before destroying the object, and destruction removes this item's entry from panelLocalChanPin.
 * SetImag loads the picture from the stored local path or from a given address.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
using XLua;
[Hotfix]
public class OneLocalImageOrVideoItem : ShowHideObject
{
    public Button btnClose;

    public OneImageOrVideoUrl oneImageOrVideoUrl;
    public void Awake()
    {
        oneImageOrVideoUrl = new OneImageOrVideoUrl();
    }
    public void Start()
    {
        btnClose.onClick.AddListener(() =>
        {
            CanvasSpaceOverlay.Instance.panelSelectDown.OnShow("确定要删除吗？", () =>
             {
                 Destroy(gameObject);
             }, null, "删除", "不删除");
        }
      );
    }

    public void SetImag()
    {
        if (! string.IsNullOrEmpty(  oneImageOrVideoUrl.url ))
        {          
            StartCoroutine(DownFileManager.Instance.DownloadImage(GetComponent<DisplayUGUI>(), "file://"+ oneImageOrVideoUrl.url));           
        }
    }

    public void SetImag(string u)
    {
        if (!string.IsNullOrEmpty(u))
        {
            StartCoroutine(DownFileManager.Instance.DownloadImage(GetComponent<DisplayUGUI>(), u, true));
        }
    }

    /// <summary>
    /// Runs on every destruction, not only after the close button, so the panel's list stays in
    /// step with its thumbnails.
    /// </summary>
    public void OnDestroy()
    {
        CanvasSpaceOverlay.Instance.panelLocalChanPin.OnDeleteOneItem(oneImageOrVideoUrl);
        CanvasSpaceOverlay.Instance.panelLocalChanPin.IsNotShangChuanBuXianShi();
    }
}
