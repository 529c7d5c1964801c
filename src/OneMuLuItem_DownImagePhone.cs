using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary> 目录项的另一半：把作品保存到手机相册或分享 </summary>
public partial class OneMuLuItem
{
    /// <summary>
    /// 下载图集（视频库下载视频）后存入手机相册，或交给分享面板；进度显示在 panelDownImageOrVideo
    /// </summary>
    public IEnumerator DownImagePhone(DescriptionOfAProduct d, OnVip1DownDataBack ovddb, bool isShare)
    {
        // 今天第一次下载此作品时先记下次数，次数用完时后台拒绝，不下载
        bool recorded = ovddb.code != 1;
        // Only code 1 needs a record; any other code goes straight to the download.
        if (!recorded)
        {
            yield return StartCoroutine(NetProbably.Instance.OnSheJiTuKuXiaZaiCiShuJiLu(UserInfo.Instance.accessToken, UserInfo.Instance.userId, d.id.ToString(), "vip1day", () => recorded = true));
        }
        PanelDownImageOrVideo panel = CanvasSpaceOverlay.Instance.panelDownImageOrVideo;
        // This is still false if the record call never ran its callback. The panel then closes and
        // nothing is downloaded.
        if (!recorded)
        {
            panel.Hide();
            yield break;
        }
        bool isVideo = d.category == "婚礼视频库";
        // A missing list counts as empty. The loop is then skipped, but the done message or the
        // share panel still shows.
        List<string> urls = (isVideo ? d.video : d.images) ?? new List<string>();
        List<string> paths = new List<string>();
        panel.allValue = urls.Count;
        for (int i = 0; i < urls.Count; i++)
        {
            string url = AddressData.Instance.GetUrl(urls[i]);
            // Saved under the URL's file name, so ".../a/b.jpg" goes to savePath + "/b.jpg".
            string path = DownFileManager.Instance.savePath + '/' + Path.GetFileName(url);
            yield return StartCoroutine(DownFileManager.Instance.DownAFile(url, path));
            paths.Add(path);
            if (!isShare)
            {
                if (isVideo)
                {
                    NativeGallery.SaveVideoToGallery(path, d.name, Path.GetFileName(path), null);
                }
                else
                {
                    NativeGallery.SaveImageToGallery(path, d.name, Path.GetFileName(path), null);
                }
            }
            // Progress counts finished files, from 1 up to allValue.
            panel.oneOKValue = i + 1;
        }
        panel.Hide();
        // The share panel gets all the paths at once, after the loop. Saving to the gallery has
        // already happened file by file.
        if (isShare)
        {
            CanvasSpaceOverlay.Instance.panelShare.Init(paths);
        }
        else
        {
            CanvasShow.Instance.panelTiShi.TiShi("保存完成了\n请到相册中查看");
        }
    }
}
