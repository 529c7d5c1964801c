using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using XLua;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// h获取公告通知
/// </summary>
public class PanelTongZhi : ShowHideObject
{
    public GameObject imgTongZhi;
    public List<OnXiaoXiLieBiaoData> tongZhis;
    int index;

    public void Start()
    {
        GetComponent<Button>().onClick.AddListener(GetOneTongZhi);
    }

    /// <summary>
    /// 拿到了公告
    /// </summary>
    /// <param name="obj"></param>
    public void SetGongGao(List<OnXiaoXiLieBiaoData> obj)
    {
        tongZhis = obj;
        if (tongZhis.Count > 0)
        {
            imgTongZhi.GetComponentInChildren<Text>().text = obj.Count.ToString();
            imgTongZhi.SetActive(true);
            if (PlayerPrefs.HasKey(nameof(PanelTiShiChangAnShouCang)))
                GetOneTongZhi();
        }
    }

    //点击了显示消息公告
    public void GetOneTongZhi()
    {
        if (tongZhis == null) return;
        if (tongZhis.Count == 0)
        {
            CanvasSpaceOverlay.Instance.panelXiaoXiLieBiao.Show();
            return;
        }
        if (index >= tongZhis.Count)
        {
            CanvasSpaceOverlay.Instance.panelXiaoXiLieBiao.Show();
            return;
        }

        GameObject oneTongZhi = Instantiate(CanvasSpaceOverlay.Instance.prefabTongZhi, CanvasSpaceOverlay.Instance.transform);
        oneTongZhi.transform.localScale = Vector3.one * 1.1f;
        oneTongZhi.transform.Find("Image/BtnX").GetComponent<Button>().onClick.
            AddListener(() => { Destroy(oneTongZhi); });
        oneTongZhi.transform.Find("Image/Group/btnNext").GetComponent<Button>().onClick.AddListener(() =>
        {
            int iid = tongZhis[index].id;
            StartCoroutine(NetProbably.Instance.DontShowNotice
            (
                ASingletonObject<UserInfo>.Instance.userId,
                iid,
                () =>
                {
                    Debug.Log(string.Format("{0}\t不显示公告成功！", iid));
                    Destroy(oneTongZhi);
                    index++;
                    imgTongZhi.GetComponentInChildren<Text>().text = (tongZhis.Count - index).ToString();
                    if (index == tongZhis.Count)
                    {
                        Debug.Log("没有消息了");
                        imgTongZhi.SetActive(false);
                    }
                    else
                        GetOneTongZhi();
                }
            ));
        });
        oneTongZhi.transform.Find("Image/Center").GetComponent<Text>().text = tongZhis[index].content;

        //是否含有图片
        string tu = ASingletonObject<AddressData>.Instance.GetUrl(tongZhis[index].image);
        if (!string.IsNullOrEmpty(tu))
        {
            var img = oneTongZhi.transform.Find("Image/RawImage").GetComponent<DisplayUGUI>();
            img._defaultTexture = CanvasShow.Instance.texLoad;
            StartCoroutine(DownFileManager.Instance.DownloadImage(img, tu));
        }

        //是否是调用了lua脚本
        if (!string.IsNullOrEmpty(tongZhis[index].gan_sha))
        {
            var btnChaKan = oneTongZhi.transform.Find("Image/Group/btnChaKan");
            btnChaKan.gameObject.SetActive(true);
            btnChaKan.GetComponent<Button>().onClick.AddListener(() =>
            {
                HotUpdate.Instance.luaenv.DoString(tongZhis[index].gan_sha);
            });
        }
    }
}
