/*
 * Drives the waiting step of three payment flows: product purchase, VIP opening and ZaltaDorBi
 * top-up. Each Init shows the panel, sets the title and scan hint, then starts a server request.
 * For the first two flows, the callback finishes at once when qrcodeUrl equals the string 积分支付成功.
 * Otherwise it hands the order to the Interaction singleton for WeChat or Alipay and polls
 * ChickZhiFu until the order callback fires. Each completion path then refreshes data, shows a
 * result panel and hides this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
public class PanelZhiFuWaitToZhiFu : APanelUniversal
{
    public Text textShangPinMingCheng;
    public DisplayUGUI erWeiMa;

    public Text textShiYongSaoMa;

    public void SetTitleMethod(string title, string method)
    {
        textShangPinMingCheng.text = title;
        // Any method other than "wechat" gets the Alipay hint.
        textShiYongSaoMa.text = method == "wechat" ? "请使用微信扫描二维码支付" : "请使用支付宝扫描二维码支付";
    }

    public void InitChanPinZhiFu(string title, string method)
    {
        Show();
        SetTitleMethod(title, method);
        // The product id is read from panelKanTu3's current product, so that must be set before
        // this runs.
        StartCoroutine(ASingletonObject<NetProbably>.Instance.FaQiZiFu(
            ASingletonObject<UserInfo>.Instance.accessToken,
            ASingletonObject<UserInfo>.Instance.userData.channel,
            method,
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.nowDescriptionOfAProduct.id.ToString(),
            ASingletonObject<UserInfo>.Instance.userId,
            "1",
            1.ToString(), OnInitChanPinZhiFu));
    }
    public void OnInitChanPinZhiFu(OneFaQiZiFuData ofqzfd)
    {
        if (ofqzfd.qrcodeUrl == "积分支付成功")
        {
            OnChanPinZhiFuOK();
        }
        else
        {
            // The provider is chosen by comparing the hint text written in SetTitleMethod, not by
            // the method value. Changing either hint wording would send every order to WechatPay.
            if (textShiYongSaoMa.text == "请使用支付宝扫描二维码支付")
            {
                ASingletonObject<Interaction>.Instance.AliPay(ofqzfd.data);
            }
            else
            {
                ASingletonObject<Interaction>.Instance.WechatPay(ofqzfd.prepayid, ofqzfd.noncestr, ofqzfd.timestamp, ofqzfd.sign);
            }
            StartCoroutine(ChickZhiFu(ofqzfd.order_sn, OnChanPinZhiFuOK));
        }
    }
    public void OnChanPinZhiFuOK()
    {
        // Hides this panel and the parent payment panel, then asks panelKanTu3 for the download
        // URL of the bought product.
        Hide();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.Hide();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.GetDownUrl();
    }

    public void InitOpenVip(string title, string method, string id, string useYouHuiQuanId)
    {
        Show();
        SetTitleMethod(title, method);
        StartCoroutine(ASingletonObject<NetProbably>.Instance.HuiYuanZhiFu(
           ASingletonObject<UserInfo>.Instance.accessToken,
           ASingletonObject<UserInfo>.Instance.userData.channel,
           method, id,
           ASingletonObject<UserInfo>.Instance.userId,
           useYouHuiQuanId,
           "1",
           1.ToString(),
           (OneFaQiZiFuData ofqzfd) =>
           {
               OnInitOpenVip(method, ofqzfd);
           }));
    }

    public void OnInitOpenVip(string method, OneFaQiZiFuData ofqzfd)
    {
        if (ofqzfd.qrcodeUrl == "积分支付成功")
        {
            OnOpenVipOK();
        }
        else
        {
            if (method == "wechat")
            {
                ASingletonObject<Interaction>.Instance.WechatPay(ofqzfd.prepayid, ofqzfd.noncestr, ofqzfd.timestamp, ofqzfd.sign);
            }
            else
            {
                ASingletonObject<Interaction>.Instance.AliPay(ofqzfd.data);
            }
            StartCoroutine(ChickZhiFu(ofqzfd.order_sn, OnOpenVipOK));
        }
    }

    public void OnOpenVipOK()
    {
        // After a VIP payment the user profile is reloaded, so the new expiry date and sign state
        // come from the server.
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GeRenXinXi(
            ASingletonObject<UserInfo>.Instance.accessToken,
            ASingletonObject<UserInfo>.Instance.userId,
            OnOpenVipOKGeRenXinXi));
    }

    public void OnOpenVipOKGeRenXinXi(OneUserDataBack oudb)
    {
        // The title depends on whether togYueHuiYuan in panelZhiFuBegin is on; the second line
        // carries expire_time from the reloaded profile.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuGouMaiOkMoblie.Init(
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuBegin.togYueHuiYuan.isOn ? "月会员购买成功" : "年会员购买成功",
                "到期日期为：" + oudb.data.expire_time, string.Empty);

        ASingletonObject<UserInfo>.Instance.SetUserInfo(oudb);
        // isQianDao is shown only when the server reports is_sign as 0.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.isQianDao.SetActive(oudb.data.is_sign == 0);

        Hide();
    }


    public void InitZaltaDorBiChongZhi(string title, string method, string id)
    {
        Show();
        SetTitleMethod(title, method);
        StartCoroutine(ASingletonObject<NetProbably>.Instance.ZaltaDorBiChongZhi(
            ASingletonObject<UserInfo>.Instance.accessToken,
            ASingletonObject<UserInfo>.Instance.userId,
            method, id,
            ASingletonObject<UserInfo>.Instance.userData.channel,
            (OneFaQiZiFuData ofqzfd) =>
            {
                OnInitZaltaDorBiChongZhi(method, ofqzfd);
            }));
    }

    public void OnInitZaltaDorBiChongZhi(string method, OneFaQiZiFuData ofqzfd)
    {
        // Unlike the other two flows, this response is not checked for the 积分支付成功 string; every
        // reply goes to a payment provider.
        if (method == "wechat")
        {
            ASingletonObject<Interaction>.Instance.WechatPay(ofqzfd.prepayid, ofqzfd.noncestr, ofqzfd.timestamp, ofqzfd.sign);
        }
        else
        {
            ASingletonObject<Interaction>.Instance.AliPay(ofqzfd.data);
        }

        // Once the order is confirmed, the ZaltaDorBi list is fetched, so the success message
        // shows the updated userCurrency before the panel hides.
        StartCoroutine(ChickZhiFu(ofqzfd.order_sn, () =>
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.ZaltaDorBiLieBiao(
            ASingletonObject<UserInfo>.Instance.accessToken,
            ASingletonObject<UserInfo>.Instance.userId,
            (OnZaltaDorBiListDataBack ohmbldb) =>
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuGouMaiOk.Init("充值成功",
                    "您目前汇美币数量为" + ohmbldb.data.userCurrency, "查询汇美币数量可到个人中心哦");
                Hide();
            }));

        }));
    }

    /// <summary>
    /// Waits 3 seconds before every check, then yields on the ZhiFuHuiDiao coroutine. Only its
    /// callback sets the flag and runs action, so action runs once and the loop exits after it. For
    /// example, an order confirmed on the second check completes about 6 seconds in; until the
    /// callback fires, checks keep repeating.
    /// </summary>
    public IEnumerator ChickZhiFu(string _order_sn, Action action)
    {
        bool isZhiFuOk = false;
        while (!isZhiFuOk)
        {
            yield return new WaitForSeconds(3f);
            yield return ASingletonObject<NetProbably>.Instance.ZhiFuHuiDiao(_order_sn, () =>
            {
                isZhiFuOk = true;
                action();
            });
        }
    }

    public void OnDisable()
    {
        // Resets the QR display to the shared payment-code placeholder whenever the panel is
        // disabled.
        erWeiMa._defaultTexture = ASingletonObject<CanvasSpaceOverlay>.Instance.texLoadFuKuanMa;
    }
}
