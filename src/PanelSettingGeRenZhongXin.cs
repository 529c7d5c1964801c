/*
 * Shows the personal center: profile data fetched from the server, renaming, avatar change and
 * switching between sub-panels. OnEnable calls GetGeRenXinXi, whose coroutine calls OnGeRenXinXi.
 * That method stores the data in UserInfo, fills the texts by VIP type, starts the avatar download
 * and starts a second request whose callback adds currency to the score. Renaming depends on the
 * Select trigger recording the old name before end-edit compares against it. Changing the avatar
 * runs gallery pick, Qiniu token, upload, profile update and then a fresh profile fetch. OnDisable
 * clears the texts, resets the sub-panels and calls OnSetHengPing, pairing with OnSetShuPing in
 * OnEnable.
 */
using LitJson;
using RenderHeads.Media.AVProVideo;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSettingGeRenZhongXin : APanelUniversal
{
    // 个人中心
    public PanelGeRenZhongXin panelGeRenZhongXin;
    // 意见反馈
    public PanelYiJianFanKui panelIderBack;
    // 下载历史
    public PanelXiaZaiJiLuOrChongZhiXiaoFei panelXiaZaiJiLuOrChongZhiXiaoFei;

    public InputField textUserName;
    /// <summary>
    /// Holds the name as it was when the field was selected. It is the baseline for
    /// OnEndEditTextUserName and is cleared on disable.
    /// </summary>
    public string textOldName;

    public Text textJiFen;
    //头像
    public DisplayUGUI imgTouXiang;
    public Text textVip;
    public Text textDaoQiRiQi;
    public Button btnAllScore;
    public Button openVip;

    public Button btnHuoQu;

    //下载权限
    public Text xiaZaiQuanXian;

    public Button btnXuFei;

    //优惠券管理
    public Button btnYouHuiQuanGuanLi;
    public PanelYouHuiQuanGuanLi panelYouHuiQuanGuanLi;
    //找回按钮
    [HideInInspector]
    public Button btnZhaoHui;

    public Text textLiuLiang;
    public override void OnEnable()
    {
       base.OnEnable();

        GetGeRenXinXi();
        ASingletonObject<DiversionRate>.Instance.OnSetShuPing();
    }


    public override void Start()
    {
        // The text is hidden before base.Start runs. SetTextLiuLiang still writes to it while it
        // is inactive.
        YinCangLiuLiang();
        base.Start();

        btnAllScore.onClick.AddListener(OnClickBtnAllScore);
        //点击头像修改头像
        imgTouXiang.GetComponent<Button>().onClick.AddListener(OnClickImgTouXiang);
        //更改用户名
        textUserName.AddTriggersListener(EventTriggerType.Select, OnSelectTextUserName);
        textUserName.onEndEdit.AddListener(OnEndEditTextUserName);

        //开通会员
        openVip.onClick.AddListener(panelGeRenZhongXin.OnClickBtnVIP);
        //优惠券管理
        btnYouHuiQuanGuanLi.onClick.AddListener(OnClickBtnYouHuiQuanGuanLi);

        //兑换规则
        btnHuoQu.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelDuiHuanGuiZe.Show);

        btnXuFei.onClick.AddListener(OnClickBtnXuFei);
    }
    /// <summary>
    /// 隐藏流量
    /// </summary>
    public void YinCangLiuLiang()
    {
        // The Unity object bool check is false when the field is unassigned, so panels without
        // this text skip it.
        if (textLiuLiang)
        {
            textLiuLiang.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 点击查看全部兑换记录
    /// </summary>
    public void OnClickBtnAllScore()
    {
        if (panelIderBack.gameObject.activeSelf)
        {
            panelIderBack.MoveOut();
        }
        if (panelYouHuiQuanGuanLi.gameObject.activeSelf)
        {
            panelYouHuiQuanGuanLi.MoveOut();
        }

        panelXiaZaiJiLuOrChongZhiXiaoFei.textTitle.text = "汇美币查询";
        panelGeRenZhongXin.OnChongZhiXiaZaiOpen();
    }

    public void OnSelectTextUserName(BaseEventData b)
    {
        //记录旧用户名
        textOldName = textUserName.text;
    }

    /// <summary>
    /// 点击头像图片
    /// </summary>
    public void OnClickImgTouXiang()
    {
        NativeGallery.GetImageFromGallery((value) =>
        {
            SetTouXiang(value);
        }, string.Empty, "image/*");
    }

    /// <summary>
    /// 用户名结束编辑
    /// </summary>
    /// <param name="v"></param>
    public void OnEndEditTextUserName(string v)
    {
        // An empty name restores the old one, and an unchanged name sends no request. For example,
        // "  Tom " with old name "Tom" does nothing. The local username changes only in the
        // success callback.
        string vv = v.Trim();
        if (string.IsNullOrEmpty(vv))
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("用户名不能为空！");
            textUserName.text = textOldName;
        }
        else if (vv != textOldName)
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.XiuGaiGeRenXinXi(ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<UserInfo>.Instance.userId, null, vv, null, null, (s) =>
            {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(s);
                //重新设置用户名
                ASingletonObject<UserInfo>.Instance.userData.username = vv;
            }));
        }
    }

    /// <summary>
    /// 优惠券管理
    /// </summary>
    public void OnClickBtnYouHuiQuanGuanLi()
    {
        // This acts only while the coupon panel is hidden. It moves out every other sub-panel,
        // including the main personal panel, so clicking again while coupons are shown does
        // nothing.
        if (!panelYouHuiQuanGuanLi.gameObject.activeSelf)
        {
            if (panelXiaZaiJiLuOrChongZhiXiaoFei.gameObject.activeSelf)
            {
                panelXiaZaiJiLuOrChongZhiXiaoFei.MoveOut();
            }
            if (panelIderBack.gameObject.activeSelf)
            {
                panelIderBack.MoveOut();
            }
            panelGeRenZhongXin.MoveOut();
            panelYouHuiQuanGuanLi.MoveIn();
        }
    }

    /// <summary>
    /// 点击续费
    /// </summary>
    public void OnClickBtnXuFei()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.ShowOpenVip();
        Hide();
    }

    /// <summary>
    /// 上传七牛
    /// </summary>
    /// <param name="value"></param>
    public void SetTouXiang(string value)
    {
        // An empty or null path starts no request.
        if (!string.IsNullOrEmpty(value))
        {
            Debug.Log(value);
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetQiNiuToken(ASingletonObject<UserInfo>.Instance.accessToken, (t) =>
            {
                DateTime d = DateTime.Now;
                // The name is the mobile number followed by the date and time parts concatenated
                // without separators or padding.
                string fileName = string.Format("{0}_{1}{2}{3}{4}{5}.png", ASingletonObject<UserInfo>.Instance.mobile, d.Year, d.Month, d.Day, d.Minute, d.Second);
                // The upload is called synchronously inside the token callback, and its return
                // value becomes the avatar path, prefixed with "/".
                string s1 = ASingletonObject<NetProbably>.Instance.UploadFile(value, t, fileName);
                StartCoroutine(ASingletonObject<NetProbably>.Instance.XiuGaiGeRenXinXi(ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<UserInfo>.Instance.userId, string.Format("/{0}", s1), null, null, null, (s) =>
                {
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(s);
                    // The profile is fetched again so the new avatar is downloaded and displayed.
                    GetGeRenXinXi();
                }));
            }));
        }
    }

    /// <summary>
    /// 获取个人信息
    /// </summary>
    public void GetGeRenXinXi()
    {
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GeRenXinXi(ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<UserInfo>.Instance.userId, OnGeRenXinXi, null));
    }

    /// <summary>
    /// 个人信息
    /// </summary>
    /// <param name="obj"></param>
    public void OnGeRenXinXi(OneUserDataBack obj)
    {
        // SetUserInfo runs first so that vipType reflects this response before the branches below
        // read it.
        ASingletonObject<UserInfo>.Instance.SetUserInfo(obj);

        textUserName.text = obj.data.username;
        textVip.text = ASingletonObject<UserInfo>.Instance.vipType.ToString();
        // For 普通会员 the expiry is written only when vip is 1; otherwise the text keeps its value,
        // which OnDisable empties. Every other type always shows the expiry.
        if (ASingletonObject<UserInfo>.Instance.vipType == VipType.普通会员)
        {
            if (obj.data.vip == 1)
            {
                textDaoQiRiQi.text = string.Format("到期时间：{0}", obj.data.expire_time);
            }
        }
        else
        {
            textDaoQiRiQi.text = "到期时间：" + obj.data.expire_time;
        }
        // The open-VIP button is visible only for 普通会员 without vip 1, which is the case where no
        // expiry is written.
        openVip.gameObject.SetActive(ASingletonObject<UserInfo>.Instance.vipType == VipType.普通会员 && obj.data.vip != 1);
        panelGeRenZhongXin.textQianDao.text = obj.data.is_sign == 1 ? "今日已签到" : "今日未签到";
        panelGeRenZhongXin.btnQianDao.gameObject.SetActive(obj.data.is_sign != 1);

        //下载权限
        if (ASingletonObject<UserInfo>.Instance.vipType == VipType.普通VIP || (ASingletonObject<UserInfo>.Instance.vipType == VipType.普通会员 && obj.data.vip == 1))
        {
            xiaZaiQuanXian.text = "《" + ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelCenter.hunLiSheJiName.text + "》 板块会员";
        }
        else if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
        {
            xiaZaiQuanXian.text = "全部板块会员";
        }

        //续费
        btnXuFei.gameObject.SetActive(ASingletonObject<UserInfo>.Instance.vipType == VipType.普通VIP);
        //0为未签到
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.isQianDao.SetActive(obj.data.is_sign == 0);
        StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(imgTouXiang, obj.data.avatar, true, null));
        //流量
        SetTextLiuLiang(obj);
        // The lambda captures obj so that the later currency callback can add the profile score.
        StartCoroutine(ASingletonObject<NetProbably>.Instance.ZaltaDorBiLieBiao(ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<UserInfo>.Instance.userId, (ohmbldb) => { OnZaltaDorBiLieBiao(obj, ohmbldb); }));
    }

    /// <summary>
    /// 设置用户流量
    /// </summary>
    public void SetTextLiuLiang(OneUserDataBack obj)
    {
        if (textLiuLiang)
        {
            // Each field's runtime type is checked because a boxed int must be unboxed as int
            // before it can widen to long; casting it straight to long would throw.
            long a1 = obj.data.flow_size_use.GetType().Equals(typeof(int)) ? (int)obj.data.flow_size_use : (long)obj.data.flow_size_use, b1 = obj.data.flow_size.GetType().Equals(typeof(int)) ? (int)obj.data.flow_size : (long)obj.data.flow_size;
            textLiuLiang.text = string.Format("已使用流量：{0}G/{1}G", Math.Round(a1 / 1024f / 1024f / 1024f, 2), Math.Round(b1 / 1024f, 2));
        }
    }
    /// <summary>
    /// 设置汇美币
    /// </summary>
    /// <param name="obj"></param>
    public void OnZaltaDorBiLieBiao(OneUserDataBack obj, OnZaltaDorBiListDataBack ohmbldb)
    {
        // A null or empty userCurrency counts as 0, and any other value goes through double.Parse.
        // For example, score 10 with "2.5" shows "汇美币：12.5个".
        double d1 = string.IsNullOrEmpty(ohmbldb.data.userCurrency) ? 0 : double.Parse(ohmbldb.data.userCurrency);
        //积分 我的汇美币
        textJiFen.text = "汇美币：" + (obj.data.score + d1) + "个";
        Debug.Log("积分" + obj.data.score + "\t" + "汇美币" + d1);
    }

    public void OnDisable()
    {
        if (textLiuLiang)
        {
            textLiuLiang.text = string.Empty;
        }


        textOldName = string.Empty;
        textDaoQiRiQi.text = string.Empty;
        panelGeRenZhongXin.textQianDao.text = string.Empty;
        xiaZaiQuanXian.text = string.Empty;

        // The sub-panels are reset so the next opening starts on the personal center with every
        // other sub-panel moved out.
        panelGeRenZhongXin.MoveIn();
        panelIderBack.MoveOut();
        panelXiaZaiJiLuOrChongZhiXiaoFei.MoveOut();
        //优惠券管理
        panelYouHuiQuanGuanLi.MoveOut();
        //分辨率适配 横屏
        if (ASingletonObject<DiversionRate>.Instance)
        {
            ASingletonObject<DiversionRate>.Instance.OnSetHengPing();
        }
    }
}
