/*
 * Represents one locally stored work in a catalogue list and wires its buttons according to the
 * user's software version. In the free version, each work is a folder whose name starts with a
 * numeric type before '_' and which holds a description.json. GetLoo reads that file into absolute
 * paths before anything is viewed or edited. In the paid version, the item uses the inherited
 * nowDescriptionOfAProduct, and delete and edit go through NetProbably coroutines using the user's
 * access token.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;
using LitJson;
using System.IO;

public class OneLocalMuLuItem : OneMuLuItem
{
    /// <summary>
    /// Folder of the local work; its file name must begin with an integer type code followed by
    /// '_', e.g. "3_x", which yields 3.
    /// </summary>
    public string path;
    public Button btnEdit;
    public Button btnDelete;
    public string fengMianUrl;
    /// <summary>
    /// Filled only by GetLoo; it holds absolute paths once that method has run.
    /// </summary>
    public List<OneImageOrVideoUrl> myOneImageOrVideoUrls;

    public void Start()
    {
        // The edit button starts hidden in every version; the Free and Pay branches still attach a
        // listener to it.
        btnEdit.gameObject.SetActive(false);
        switch (ASingletonObject<UserInfo>.Instance.softwareVersion)
        {
            case ThisSoftwareVersion.Free:
                btnEdit.onClick.AddListener(OnClickFreeBtnEdit);
                this.GetComponent<Button>().onClick.AddListener(OnClickFreeButton);
                btnDelete.onClick.AddListener(OnClickFreeBtnDelete);
                break;
            case ThisSoftwareVersion.Pay:
                {
                    // Depends on nowDescriptionOfAProduct already being set on the item when Start
                    // runs; the item's label and image come from it.
                    GetComponentInChildren<Text>().text = nowDescriptionOfAProduct.name;
                    // Kept in img so OnClickPayBtnEdit can later pass the downloaded texture as
                    // the cover.
                    img = GetComponentInChildren<DisplayUGUI>();
                    StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(img, nowDescriptionOfAProduct.image, true, null));
                    SetSomee();
                    btnEdit.onClick.AddListener(OnClickPayBtnEdit);
                    btnDelete.onClick.AddListener(OnClickPayBtnDelete);
                }
                break;
            case ThisSoftwareVersion.PayExpired:
                // An expired paid version attaches no listeners, so the buttons do nothing.
                break;
            default:
                Debug.LogError(string.Format("{0}!!!!!!!!", ASingletonObject<UserInfo>.Instance.softwareVersion));
                break;
        }
    }

    public void OnClickPayBtnDelete()
    {
        // The remote delete runs only after the user confirms in the dialog; declining passes no
        // action.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.OnShow("确定要删除吗？", delegate
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.ShanChuShangChuanChanPin(ASingletonObject<UserInfo>.Instance.accessToken, nowDescriptionOfAProduct.id.ToString(), delegate
            {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("删除成功", null, null, null, true);
                // After the server confirms the delete, the uploaded list is refetched rather than
                // this object being destroyed.
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.GetShangChuanBenDi(null, null, null, null, null, null);
            }));
        }, null, "删除", "不删除",false);
    }

    public void OnClickPayBtnEdit()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.isBiaJi = true;
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.Show();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.textTitle.text = "编辑本地作品";
        // The edit panel is shown at once, but OnShow is filled in only when the product detail
        // request calls back.
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetChanPinXiangQing(ASingletonObject<UserInfo>.Instance.accessToken, nowDescriptionOfAProduct.id, delegate (DescriptionOfAProduct d)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.OnShow(GetComponentInChildren<Text>().text,img._defaultTexture,d);
        }));
    }

    public void OnClickFreeBtnDelete()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.OnShow("确定要删除吗？", delegate
        {
            // A missing folder is only logged, and the item is left in the list.
            if (Directory.Exists(path))
            {
                Directory.Delete(path,true); 
                // Deletes the folder recursively, then reloads the page being viewed before
                // removing this list item.
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.OnBenDi(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.pageManager.AskPage);
                Destroy(this.gameObject);
            }
            else
            {
                Debug.LogError(string.Format("{0}!!!!!!!!!", path));
            }
        }, null, "删除", "不删除",false);
    }

    public void OnClickFreeButton()
    {
        if (!string.IsNullOrEmpty(path))
        {
            // Reread on every click, so the list always reflects the current description.json with
            // freshly prefixed paths.
            GetLoo();
            // A name without a numeric prefix makes int.Parse throw here.
            string zi = Path.GetFileName(path).Split('_')[0];
            switch (int.Parse(zi))
            {
                case 1://1图集施工文件 
                case 3://3图集作品
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.Show();
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.btnDing.GetComponentInChildren<Text>().text = "定制此图集施工文件";
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.ShowImage(myOneImageOrVideoUrls, false,"file://");
                    break;
                case 2://2视频施工文件 
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.Show();
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.btnDing.GetComponentInChildren<Text>().text = "定制此视频施工文件";
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.panelVideo3.Show();
                    // The first entry with an image url enables the related-images button; the
                    // whole list is handed over, not just that entry.
                    for (int j = 0; j < myOneImageOrVideoUrls.Count; j++)
                    {
                        if (!string.IsNullOrEmpty(myOneImageOrVideoUrls[j].url))
                        {
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.btnXiangGuan.GetComponent<Text>().text = "相关图片";
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.nowOneImageOrVideoUrls = myOneImageOrVideoUrls;
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.SetShowBtnXiangGuan(true);
                            break;
                        }
                    }

                    // Plays only the first entry that has a video fileUrl; later ones are ignored.
                    for (int j = 0; j < myOneImageOrVideoUrls.Count; j++)
                    {
                        if (!string.IsNullOrEmpty(myOneImageOrVideoUrls[j].fileUrl))
                        {
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.panelVideo3.ShowVideo(GetComponentInChildren<Text>().text, myOneImageOrVideoUrls[j].fileUrl);
                            break;
                        }
                    }
                    break;
                case 4://4里程管理
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.SetShow3D(GetComponentInChildren<DisplayUGUI>()._defaultTexture);
                    // Requires at least one entry in description.json, since it reads index 0
                    // without a count check.
                    ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.Open(myOneImageOrVideoUrls[0].xmlUrl);
                    break;
                default:
                    Debug.LogError(string.Format("{0}!!!!", int.Parse(zi)));
                    break;
            }
        }
    }

    public void OnClickFreeBtnEdit()
    {
        if (!string.IsNullOrEmpty(path))
        {
            GetLoo();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.isBiaJi = true;
            // Hands the folder path to the panel as the old full name of the work being edited.
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.strBianJiOldFullName = path;
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.Show();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.textTitle.text = "编辑本地作品";
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.OnShow(GetComponentInChildren<Text>().text, GetComponentInChildren<DisplayUGUI>()._defaultTexture, fengMianUrl, myOneImageOrVideoUrls);
        }
    }

    public void GetLoo()
    {
        // File.ReadAllText throws if the folder has no description.json.
        string s = File.ReadAllText(path + "/description.json");
        myOneImageOrVideoUrls = JsonMapper.ToObject<List<OneImageOrVideoUrl>>(s);

        // Example: path "D:\w\2_a" and fileUrl "v.mp4" become "D:\w\2_a\v.mp4".
        string folderPrefix = path + '\\';

        for (int i = 0; i < myOneImageOrVideoUrls.Count; i++)
        {
            // Empty or null fields are left as they are, so later IsNullOrEmpty checks still skip
            // them.
            if (!string.IsNullOrEmpty(myOneImageOrVideoUrls[i].url))
            {
                myOneImageOrVideoUrls[i].url = folderPrefix + myOneImageOrVideoUrls[i].url;
            }

            if (!string.IsNullOrEmpty(myOneImageOrVideoUrls[i].fileUrl))
            {
                myOneImageOrVideoUrls[i].fileUrl = folderPrefix + myOneImageOrVideoUrls[i].fileUrl;
            }

            if (!string.IsNullOrEmpty(myOneImageOrVideoUrls[i].xmlUrl))
            {
                myOneImageOrVideoUrls[i].xmlUrl = folderPrefix + myOneImageOrVideoUrls[i].xmlUrl;
            }
        }
    }

}
