/*
 * A Unity payment panel that shows a product or a membership plan and works out the amount due
 * after the member coupon, the user's points and the currency balance are subtracted, then hands
 * the chosen order to panelZhiFuWaitToZhiFu. Init and InitOpenVip each clear the panel with
 * Dispose and then run the same chain of nested network coroutines on NetProbably: the coupon
 * list, then the user's coupons, then the "vip2" plan list, then the currency list and balance,
 * then the user's points. Each step starts only inside the previous step's callback, so every
 * toggle and pay-button listener is registered last and can read the values captured by the
 * earlier steps. Labels double as state: the coupon amounts, the balance, the product name and
 * price are written as text and parsed back when totals are computed. WeChat versus Alipay is
 * chosen by which of two Graphic components is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Coffee.UIExtensions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The whole payment flow lives in this one MonoBehaviour; Hide is overridden so that closing it
/// also clears its listeners and closes the parent panelZhiFu.
/// </summary>
public class PanelZhiFuBegin : APanelUniversal
{
    /// <summary>
    /// Coupon cards for entries 0 and 1 of the coupon list; when the user's copy is used, their
    /// UIEffect factor is set to 1.
    /// </summary>
    public GameObject youHuiQuan1;
    public GameObject youHuiQuan2;

    /// <summary>
    /// Face values of coupon-list entries 0 and 1, written as "&lt;money&gt; 元".
    /// </summary>
    public Text textYouHuiQuanMoney1;
    public Text textYouHuiQuanMoney2;

    /// <summary>
    /// Description labels for the two coupons; no method here writes them.
    /// </summary>
    public Text textYouHuiQuanShuoMing1;
    public Text textYouHuiQuanShuoMing2;

    /// <summary>
    /// Per-coupon status labels, set to "已使用" when the user's matching coupon has is_use other than
    /// 0.
    /// </summary>
    public Text textYouHuiLingQu1;
    public Text textYouHuiLingQu2;

    /// <summary>
    /// Claim or open button; its child Text caption ("领取并开通" or "立即开通") is the state
    /// LingQuYouHuiQuan switches on.
    /// </summary>
    public Button btnLingQuBingKaiTong;

    public Text textName;
    public Text textPrice;
    /// <summary>
    /// Holds the user's currency balance as text; the membership and direct-pay totals parse it
    /// back as the amount to subtract, with empty treated as 0.
    /// </summary>
    public Text textZaltaDorBi;
    /// <summary>
    /// Shows how the user's points apply to the selected price; written only through
    /// SetTextQianDaoJiangLi.
    /// </summary>
    public Text textQianDaoJiangLi;

    public Text textKaiYueHuiYuan;
    /// <summary>
    /// Coupon discount for the month plan as "-&lt;money&gt;元", or empty when the coupon is missing
    /// or used; the month total strips "-" and "元" from it and parses the rest.
    /// </summary>
    public Text textKaiYueHuiYuanYouHuiQuan;
    public Toggle togYueHuiYuan;
    public Button btnYueHuiYuanJieShao;

    public Text textKaiNianHuiYuan;
    public Text textKaiNianHuiYuanYouHuiQuan;
    public Toggle togNianHuiYuan;
    public Button btnNianHuiYuanJieShao;

    public Text textChongZhiSong1;
    public Text textChongZhiSong2;
    public Toggle togChongZhi1;
    public Toggle togChongZhi2;

    /// <summary>
    /// Direct-payment option: product price minus points and balance, with no coupon.
    /// </summary>
    public Toggle togZhiJieZhiFu;

    /// <summary>
    /// Amount-due label, always written as "应付 ￥ " plus the total rounded to two decimals with
    /// midpoints away from zero.
    /// </summary>
    public Text textYingFu;
    /// <summary>
    /// Payment-method chooser, shown only while the computed amount due is above 0.
    /// </summary>
    public GameObject objXuanZeZhiFuFangShi;

    /// <summary>
    /// The enabled flag of these two graphics records the selected payment method; the pay handlers
    /// send "wechat" when togWeiXin is enabled and otherwise "ali", except direct pay in Init,
    /// which checks both.
    /// </summary>
    public Graphic togZhiFuBao;
    public Graphic togWeiXin;

    public Button btnLiJiZhiFu;

    /// <summary>
    /// Wires the payment-method and plan-introduction buttons once; Dispose never removes these
    /// listeners, so they survive every Init.
    /// </summary>
    public override void Start()
    {
        base.Start();
        // The clickable Button sits inside each payment graphic, so the first Button found among
        // its children is used.
        togWeiXin.GetComponentInChildren<Button>().onClick.AddListener(OnClickTogWeiXin);
        togZhiFuBao.GetComponentInChildren<Button>().onClick.AddListener(OnClickTogZhiFuBao);
        btnYueHuiYuanJieShao.onClick.AddListener(OnClickBtnYueHuiYuanJieShao);
        btnNianHuiYuanJieShao.onClick.AddListener(OnClickBtnNianHuiYuanJieShao);
    }

    /// <summary>
    /// Opens the year-plan introduction panel, passing its content key as a literal string.
    /// </summary>
    public void OnClickBtnNianHuiYuanJieShao()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuKaiTongBiDu.Init("年会员开通必读手机");
    }

    public void OnClickBtnYueHuiYuanJieShao()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuKaiTongBiDu.Init("月会员开通必读手机");
    }

    /// <summary>
    /// Selecting Alipay enables its graphic and disables the WeChat one, keeping at most one
    /// enabled after a click.
    /// </summary>
    public void OnClickTogZhiFuBao()
    {
        togZhiFuBao.enabled = true;
        togWeiXin.enabled = false;
    }

    /// <summary>
    /// Mirror of OnClickTogZhiFuBao; togWeiXin.enabled is what the pay handlers read to send
    /// "wechat".
    /// </summary>
    public void OnClickTogWeiXin()
    {
        togWeiXin.enabled = true;
        togZhiFuBao.enabled = false;
    }

    /// <summary>
    ///     chanPinZhiFuData    产品支付数据
    ///     action              配送数据完成后执行的事件
    /// </summary>
    public void Init(OneChanPinZhiFuData chanPinZhiFuData, Action action)
    {
        // Dispose must run before the chain below registers new listeners; otherwise each
        // reopening would stack another copy of every toggle and button handler.
        Show();
        Dispose();
        // && binds tighter than ||, so the claim button shows when vipType is 普通会员, or when
        // vipType is 普通VIP and vipTimeType is 月会员.
        btnLingQuBingKaiTong.gameObject.SetActive(ASingletonObject<UserInfo>.Instance.vipType == VipType.普通会员 ||
                                                  ASingletonObject<UserInfo>.Instance.vipType == VipType.普通VIP &&
                                                  ASingletonObject<UserInfo>.Instance.vipTimeType == VipTimeType.月会员);
        // Name and price come from the product data; load_price is later parsed as a number, so it
        // must hold a numeric string.
        textName.text = "《" + chanPinZhiFuData.name + "》";
        textPrice.text = "￥ " + chanPinZhiFuData.load_price;
        // First network step: the coupon list o. Everything after it runs inside its callback, so
        // nothing is computed until the request answers.
        StartCoroutine(
            ASingletonObject<NetProbably>.Instance.YouHuiQuanList((OnGetYouHuiQuanListDataBack o) =>
            {
                // Entries 0 and 1 of the coupon list are assumed to exist; fewer than two would
                // throw here.
                textYouHuiQuanMoney1.text = o.data[0].money + " 元";
                textYouHuiQuanMoney2.text = o.data[1].money + " 元";
                StartCoroutine(
                    ASingletonObject<NetProbably>.Instance.UserYouHuiQuanList(ASingletonObject<UserInfo>.Instance.userId,
                        (OnGetYouHuiQuanListDataBack d) =>
                        {
                            // For each listed coupon, finds the user's copy by id. Entry 0 feeds
                            // the month-plan discount and entry 1 the year-plan discount; any
                            // later entries are matched but ignored. The break stops at the first
                            // match in the user list.
                            for (int i = 0; i < o.data.Count; i++) //优惠券列表
                                for (int j = 0; j < d.data.Count; j++) //用户优惠券列表
                                    if (o.data[i].id == d.data[j].id)
                                    {
                                        if (i == 0)
                                        {
                                            if (d.data[j].is_use == 0)
                                                textKaiYueHuiYuanYouHuiQuan.text = "-" + d.data[j].money + "元";
                                            else
                                            {
                                                // A used coupon is greyed via UIEffect and its plan
                                                // discount label cleared, so the totals below
                                                // subtract nothing for it.
                                                youHuiQuan1.GetComponent<UIEffect>().effectFactor = 1;
                                                textYouHuiLingQu1.text = "已使用";
                                                textKaiYueHuiYuanYouHuiQuan.text = string.Empty;
                                            }
                                        }
                                        else if (i == 1)
                                        {
                                            if (d.data[j].is_use == 0)
                                                textKaiNianHuiYuanYouHuiQuan.text = "-" + d.data[j].money + "元";
                                            else
                                            {
                                                youHuiQuan2.GetComponent<UIEffect>().effectFactor = 1;
                                                textYouHuiLingQu2.text = "已使用";
                                                textKaiNianHuiYuanYouHuiQuan.text = string.Empty;
                                            }
                                        }

                                        break;
                                    }

                            // If the user already holds any listed coupon, the caption becomes
                            // "立即开通", which LingQuYouHuiQuan treats as "open the year plan"
                            // instead of "claim coupons".
                            for (int i = 0; i < o.data.Count; i++)
                            for (int j = 0; j < d.data.Count; j++)
                                if (o.data[i].id == d.data[j].id)
                                {
                                    btnLingQuBingKaiTong.GetComponentInChildren<Text>().text = "立即开通";
                                    break;
                                }

                            // The handler captures both coupon lists; LingQuYouHuiQuan reads the
                            // caption only when clicked, so the caption set just above decides the
                            // branch.
                            btnLingQuBingKaiTong.onClick.AddListener(() => { StartCoroutine(LingQuYouHuiQuan(o, d)); });
                            // Third step: plans for "vip2". Index 0 is used as the year plan and
                            // index 1 as the month plan throughout, including the ids sent on
                            // payment.
                            StartCoroutine(
                                ASingletonObject<NetProbably>.Instance.HuiYuanSaoMaZhiFu(
                                    ASingletonObject<UserInfo>.Instance.accessToken, "vip2", ovtdb =>
                                    {
                                        // Example: month money "30.00" with loadNum_4 10 gives
                                        // "开通月会员30元(周月下载10套)".
                                        textKaiYueHuiYuan.text = "开通月会员" + QuDiaoDianLingLing(ovtdb.data[1].money) + "元(周月下载" + ovtdb.data[1].loadNum_4 +
                                                                 "套)";
                                        textKaiNianHuiYuan.text = "开通年会员" + QuDiaoDianLingLing(ovtdb.data[0].money) + "元(周年下载" + ovtdb.data[0].loadNum_4 +
                                                                  "套)";
                                        // Fourth step: the currency list and the user's balance.
                                        // An empty balance is shown as "0" so later parsing never
                                        // meets an empty string.
                                        StartCoroutine(
                                            ASingletonObject<NetProbably>.Instance.ZaltaDorBiLieBiao(
                                                ASingletonObject<UserInfo>.Instance.accessToken,
                                                ASingletonObject<UserInfo>.Instance.userId, ohmbldb =>
                                                {
                                                    // 当前汇美币数量
                                                    textZaltaDorBi.text = string.IsNullOrEmpty(ohmbldb.data.userCurrency)
                                                        ? 0.ToString()
                                                        : ohmbldb.data.userCurrency;
                                                    // Both recharge options read currencyList entries 0
                                                    // and 1; for example money "50.00" and handsel_money
                                                    // "5.00" give "充50元送5元".
                                                    textChongZhiSong1.text = "充" + QuDiaoDianLingLing(ohmbldb.data.currencyList[0].money) +
                                                                             "元送" +
                                                                             QuDiaoDianLingLing(ohmbldb.data.currencyList[0].handsel_money) + "元";
                                                    textChongZhiSong2.text = "充" + QuDiaoDianLingLing(ohmbldb.data.currencyList[1].money) +
                                                                             "元送" +
                                                                             QuDiaoDianLingLing(ohmbldb.data.currencyList[1].handsel_money) + "元";
                                                    // Recharge options ignore coupon, points and
                                                    // balance: the points line becomes "-￥ 0" and the
                                                    // amount due is the full recharge money.
                                                    togChongZhi1.onValueChanged.AddListener(isOn =>
                                                    {
                                                        if (isOn)
                                                        {
                                                            SetTextQianDaoJiangLi("0", 0);
                                                            // Parses the currency entry's money, so it must be
                                                            // numeric; a value of 0 hides the payment-method
                                                            // chooser.
                                                            double d1 = double.Parse(ohmbldb.data.currencyList[0].money);
                                                            textYingFu.text = "应付 ￥ " + Math.Round(d1, 2, MidpointRounding.AwayFromZero);
                                                            objXuanZeZhiFuFangShi.SetActive(d1 > 0);
                                                        }
                                                    });
                                                    togChongZhi2.onValueChanged.AddListener(isOn =>
                                                    {
                                                        if (isOn)
                                                        {
                                                            SetTextQianDaoJiangLi("0", 0);
                                                            double d2 = double.Parse(ohmbldb.data.currencyList[1].money);
                                                            textYingFu.text = "应付 ￥ " + Math.Round(d2, 2, MidpointRounding.AwayFromZero);
                                                            objXuanZeZhiFuFangShi.SetActive(d2 > 0);
                                                        }
                                                    });
                                                    // Last step: the user's points v, an int subtracted
                                                    // one-for-one from prices in yuan.
                                                    StartCoroutine(
                                                        ASingletonObject<NetProbably>.Instance.NoHuiYuanGetJiFen(
                                                            ASingletonObject<UserInfo>.Instance.accessToken,
                                                            ASingletonObject<UserInfo>.Instance.userId, v => //用户积分
                                                            {
                                                                // Shows the points line for the product price as
                                                                // soon as points arrive, before any option is
                                                                // picked.
                                                                SetTextQianDaoJiangLi(chanPinZhiFuData.load_price, v);
                                                                // The balance is read once here and captured by the
                                                                // handlers below, so later edits to textZaltaDorBi
                                                                // do not change these totals.
                                                                double hmb = string.IsNullOrEmpty(textZaltaDorBi.text)
                                                                    ? 0
                                                                    : double.Parse(textZaltaDorBi.text);
                                                                // Month plan: amount due = plan money − month coupon
                                                                // − points − balance. Example: "30.00" − 10 − 5 − 3
                                                                // = 12, shown as "应付 ￥ 12".
                                                                togYueHuiYuan.onValueChanged.AddListener(isOn =>
                                                                {
                                                                    if (isOn)
                                                                    {
                                                                        SetTextQianDaoJiangLi(ovtdb.data[1].money, v);
                                                                        // The coupon amount is recovered from its label; an
                                                                        // empty label (missing or used coupon) counts as 0.
                                                                        double yhq = string.IsNullOrEmpty(textKaiYueHuiYuanYouHuiQuan.text)
                                                                            ? 0
                                                                            : double.Parse(textKaiYueHuiYuanYouHuiQuan.text.Replace("-", string.Empty)
                                                                                .Replace("元", string.Empty));

                                                                        // The subtraction may go below zero when points and
                                                                        // balance exceed the price.
                                                                        double d1 = double.Parse(ovtdb.data[1].money) - yhq - v - hmb;
                                                                        // Negative totals clamp to 0 through a float round
                                                                        // trip, which then hides the payment-method chooser.
                                                                        d1 = Mathf.Clamp((float)d1, 0, float.MaxValue);
                                                                        textYingFu.text = "应付 ￥ " + Math.Round(d1, 2, MidpointRounding.AwayFromZero);
                                                                        objXuanZeZhiFuFangShi.SetActive(d1 > 0);
                                                                    }
                                                                });
                                                                // Year plan: same formula with plan index 0 and the
                                                                // year coupon label.
                                                                togNianHuiYuan.onValueChanged.AddListener(isOn =>
                                                                {
                                                                    if (isOn)
                                                                    {
                                                                        SetTextQianDaoJiangLi(ovtdb.data[0].money, v);
                                                                        double yhq = string.IsNullOrEmpty(textKaiNianHuiYuanYouHuiQuan.text)
                                                                            ? 0
                                                                            : double.Parse(textKaiNianHuiYuanYouHuiQuan.text.Replace("-", string.Empty)
                                                                                .Replace("元", string.Empty));

                                                                        double d2 = double.Parse(ovtdb.data[0].money) - yhq - v - hmb;
                                                                        d2 = Mathf.Clamp((float)d2, 0, float.MaxValue);
                                                                        textYingFu.text = "应付 ￥ " + Math.Round(d2, 2, MidpointRounding.AwayFromZero);
                                                                        objXuanZeZhiFuFangShi.SetActive(d2 > 0);
                                                                    }
                                                                });
                                                                // Direct payment: product price − points − balance,
                                                                // no coupon. Example: 20 − 25 − 0 clamps to 0.
                                                                togZhiJieZhiFu.onValueChanged.AddListener(isOn =>
                                                                {
                                                                    if (isOn)
                                                                    {
                                                                        SetTextQianDaoJiangLi(chanPinZhiFuData.load_price, v);
                                                                        double load_price = double.Parse(chanPinZhiFuData.load_price);
                                                                        double d = load_price - v - hmb;
                                                                        d = Mathf.Clamp((float)d, 0, float.MaxValue);
                                                                        textYingFu.text = "应付 ￥ " + Math.Round(d, 2, MidpointRounding.AwayFromZero);
                                                                        objXuanZeZhiFuFangShi.SetActive(d > 0);
                                                                    }
                                                                });
                                                                // The caller's callback runs only after every
                                                                // network step has answered and all option handlers
                                                                // exist; if any step never answers, it never runs.
                                                                if (action != null)
                                                                    action();
                                                                // Pay handler: checks the month and year plans
                                                                // first, then recharge, then direct pay. With no
                                                                // option on, clicking does nothing.
                                                                btnLiJiZhiFu.onClick.AddListener(() =>
                                                                {
                                                                    if (togYueHuiYuan.isOn || togNianHuiYuan.isOn)
                                                                    {
                                                                        // Year selected maps to plan index 0, otherwise the
                                                                        // month plan at index 1.
                                                                        int index = togNianHuiYuan.isOn ? 0 : 1;
                                                                        // When the parent panel was opened as CiShuMaiNian,
                                                                        // the month plan is refused with a prompt and
                                                                        // nothing is sent.
                                                                        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.openType == OnPanelOpenVipOpwnType.CiShuMaiNian && index == 1)
                                                                        {
                                                                            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您只能选择续费年会员");
                                                                            return;
                                                                        }

                                                                        // Defaults to coupon id 0 when no unused coupon
                                                                        // qualifies.
                                                                        OnGetYouHuiQuanListData oneYouHuiQuanData = new OnGetYouHuiQuanListData() { id = 0 };
                                                                        // Unused coupons sorted by use_money from highest to
                                                                        // lowest; on equal thresholds Reverse also flips
                                                                        // their list order.
                                                                        List<OnGetYouHuiQuanListData> onGetYouHuiQuanListDatas = d.data.Where(dd => dd.is_use == 0).OrderBy(og => og.use_money).Reverse().ToList();
                                                                        double money = double.Parse(ovtdb.data[index].money);

                                                                        // Takes the first coupon whose use_money threshold
                                                                        // the plan money meets, i.e. the highest threshold
                                                                        // reached. Example: thresholds 100, 50, 20 and money
                                                                        // 68 pick the 50 coupon.
                                                                        for (int i = 0; i < onGetYouHuiQuanListDatas.Count; i++)
                                                                            if (money >= onGetYouHuiQuanListDatas[i].use_money)
                                                                            {
                                                                                oneYouHuiQuanData = onGetYouHuiQuanListDatas[i];
                                                                                break;
                                                                            }

                                                                        // The coupon chosen here is picked by threshold and
                                                                        // can differ from the plan discount label used for
                                                                        // the displayed total.
                                                                        ASingletonObject<CanvasSpaceOverlay>.Instance.
                                                                            panelZhiFu.panelZhiFuWaitToZhiFu.InitOpenVip(
                                                                                togNianHuiYuan.isOn ? "年会员" : "月会员",
                                                                                togWeiXin.enabled ? "wechat" : "ali",
                                                                                ovtdb.data[index].id.ToString(),
                                                                                oneYouHuiQuanData.id.ToString());
                                                                    }
                                                                    else if (togChongZhi1.isOn || togChongZhi2.isOn)
                                                                    {
                                                                        // A recharge order sends the option's label text as
                                                                        // its name and the matching currencyList id.
                                                                        ASingletonObject<CanvasSpaceOverlay>.Instance.
                                                                            panelZhiFu.panelZhiFuWaitToZhiFu.InitZaltaDorBiChongZhi(
                                                                                togChongZhi1.isOn ? textChongZhiSong1.text : textChongZhiSong2.text,
                                                                                togWeiXin.enabled ? "wechat" : "ali",
                                                                                togChongZhi1.isOn ? ohmbldb.data.currencyList[0].id.ToString() : ohmbldb.data.currencyList[1].id.ToString());
                                                                    }
                                                                    else if (togZhiJieZhiFu.isOn)
                                                                    {
                                                                        // Direct pay sets payType from the enabled payment
                                                                        // graphic; with neither enabled it is left empty
                                                                        // unless the fallback below applies.
                                                                        string payType = string.Empty;
                                                                        if (togWeiXin.enabled)
                                                                            payType = "wechat";
                                                                        else if (togZhiFuBao.enabled)
                                                                            payType = "ali";
                                                                        else
                                                                        {
                                                                            // With no method selected, "wechat" is still used
                                                                            // when the points cover the whole price, e.g. price
                                                                            // 20 and points 25; otherwise payType stays empty.
                                                                            if (float.Parse(chanPinZhiFuData.load_price) <= v)
                                                                            {
                                                                                payType = "wechat";
                                                                            }
                                                                        }

                                                                        // An empty payType sends nothing, so the click has
                                                                        // no effect.
                                                                        if (string.IsNullOrEmpty(payType) == false)
                                                                        {
                                                                            ASingletonObject<CanvasSpaceOverlay>.Instance.
                                                                            panelZhiFu.panelZhiFuWaitToZhiFu.InitChanPinZhiFu(textName.text, payType);
                                                                        }
                                                                    }
                                                                });
                                                            })
                                                    );
                                                })
                                        );
                                    })
                            );
                        }, string.Empty)
                );
            }, string.Empty)
        );
    }

    /// <summary>
    /// Membership-only variant of Init: the same network chain, but the price comes from the plans
    /// instead of a product, the year plan is preselected, and the name label tracks the selected
    /// plan.
    /// </summary>
    public void InitOpenVip()
    {
        Show();
        Dispose();
        btnLingQuBingKaiTong.gameObject.SetActive(ASingletonObject<UserInfo>.Instance.vipType == VipType.普通会员 ||
                                                  ASingletonObject<UserInfo>.Instance.vipType == VipType.普通VIP &&
                                                  ASingletonObject<UserInfo>.Instance.vipTimeType == VipTimeType.月会员);
        // Starts on the year plan; the pay handler later reads textName to decide between plan
        // index 0 and 1.
        textName.text = "年会员";
        StartCoroutine(
            ASingletonObject<NetProbably>.Instance.YouHuiQuanList((OnGetYouHuiQuanListDataBack o) =>
            {
                textYouHuiQuanMoney1.text = o.data[0].money + " 元";
                textYouHuiQuanMoney2.text = o.data[1].money + " 元";

                StartCoroutine(
                    ASingletonObject<NetProbably>.Instance.UserYouHuiQuanList(ASingletonObject<UserInfo>.Instance.userId,
                        (OnGetYouHuiQuanListDataBack d) =>
                        {
                            for (int i = 0; i < o.data.Count; i++) //优惠券列表
                                for (int j = 0; j < d.data.Count; j++) //用户优惠券列表
                                    if (o.data[i].id == d.data[j].id)
                                    {
                                        if (i == 0)
                                        {
                                            if (d.data[j].is_use == 0)
                                                textKaiYueHuiYuanYouHuiQuan.text = "-" + d.data[j].money + "元";
                                            else
                                            {
                                                youHuiQuan1.GetComponent<UIEffect>().effectFactor = 1;
                                                textYouHuiLingQu1.text = "已使用";
                                                textKaiYueHuiYuanYouHuiQuan.text = string.Empty;
                                            }
                                        }
                                        else if (i == 1)
                                        {
                                            if (d.data[j].is_use == 0)
                                                textKaiNianHuiYuanYouHuiQuan.text = "-" + d.data[j].money + "元";
                                            else
                                            {
                                                youHuiQuan2.GetComponent<UIEffect>().effectFactor = 1;
                                                textYouHuiLingQu2.text = "已使用";
                                                textKaiNianHuiYuanYouHuiQuan.text = string.Empty;
                                            }
                                        }

                                        break;
                                    }

                            for (int i = 0; i < o.data.Count; i++)
                            for (int j = 0; j < d.data.Count; j++)
                                if (o.data[i].id == d.data[j].id)
                                {
                                    btnLingQuBingKaiTong.GetComponentInChildren<Text>().text = "立即开通";
                                    break;
                                }

                            // Same claim/open wiring as in Init: the caption decides what
                            // LingQuYouHuiQuan does.
                            btnLingQuBingKaiTong.onClick.AddListener(() => { StartCoroutine(LingQuYouHuiQuan(o, d)); });
                            StartCoroutine(
                                ASingletonObject<NetProbably>.Instance.HuiYuanSaoMaZhiFu(
                                    ASingletonObject<UserInfo>.Instance.accessToken, "vip2", ovtdb =>
                                    {
                                        textKaiYueHuiYuan.text = "开通月会员" + QuDiaoDianLingLing(ovtdb.data[1].money) + "元(周月下载" + ovtdb.data[1].loadNum_4 +
                                                                 "套)";
                                        textKaiNianHuiYuan.text = "开通年会员" + QuDiaoDianLingLing(ovtdb.data[0].money) + "元(周年下载" + ovtdb.data[0].loadNum_4 +
                                                                  "套)";
                                        // The price label starts at the year plan money; direct
                                        // pay parses it back from this label.
                                        textPrice.text = "￥ " + ovtdb.data[0].money;

                                        StartCoroutine(
                                            ASingletonObject<NetProbably>.Instance.ZaltaDorBiLieBiao(
                                                ASingletonObject<UserInfo>.Instance.accessToken,
                                                ASingletonObject<UserInfo>.Instance.userId, ohmbldb =>
                                                {
                                                    // 当前汇美币数量
                                                    textZaltaDorBi.text = string.IsNullOrEmpty(ohmbldb.data.userCurrency)
                                                        ? 0.ToString()
                                                        : ohmbldb.data.userCurrency;
                                                    textChongZhiSong1.text = "充" + QuDiaoDianLingLing(ohmbldb.data.currencyList[0].money) +
                                                                             "元送" +
                                                                             QuDiaoDianLingLing(ohmbldb.data.currencyList[0].handsel_money) + "元";
                                                    textChongZhiSong2.text = "充" + QuDiaoDianLingLing(ohmbldb.data.currencyList[1].money) +
                                                                             "元送" +
                                                                             QuDiaoDianLingLing(ohmbldb.data.currencyList[1].handsel_money) + "元";
                                                    togChongZhi1.onValueChanged.AddListener(isOn =>
                                                    {
                                                        if (isOn)
                                                        {
                                                            SetTextQianDaoJiangLi("0", 0);
                                                            double d1 = double.Parse(ohmbldb.data.currencyList[0].money);
                                                            textYingFu.text = "应付 ￥ " + Math.Round(d1, 2, MidpointRounding.AwayFromZero);
                                                            objXuanZeZhiFuFangShi.SetActive(d1 > 0);
                                                        }
                                                    });
                                                    togChongZhi2.onValueChanged.AddListener(isOn =>
                                                    {
                                                        if (isOn)
                                                        {
                                                            SetTextQianDaoJiangLi("0", 0);
                                                            double d2 = double.Parse(ohmbldb.data.currencyList[1].money);
                                                            textYingFu.text = "应付 ￥ " + Math.Round(d2, 2, MidpointRounding.AwayFromZero);
                                                            objXuanZeZhiFuFangShi.SetActive(d2 > 0);
                                                        }
                                                    });
                                                    StartCoroutine(
                                                        ASingletonObject<NetProbably>.Instance.NoHuiYuanGetJiFen(
                                                            ASingletonObject<UserInfo>.Instance.accessToken,
                                                            ASingletonObject<UserInfo>.Instance.userId, v => //用户积分
                                                            {
                                                                // Selecting the month plan also switches the name
                                                                // and price labels, which direct pay and the pay
                                                                // handler read later.
                                                                togYueHuiYuan.onValueChanged.AddListener(isOn =>
                                                                {
                                                                    if (isOn)
                                                                    {
                                                                        // Keeps textName in step with the selection; the pay
                                                                        // handler maps anything other than "年会员" to the
                                                                        // month plan.
                                                                        textName.text = "月会员";
                                                                        textPrice.text = "￥ " + ovtdb.data[1].money;
                                                                        SetTextQianDaoJiangLi(ovtdb.data[1].money, v);
                                                                        // Unlike Init, the balance is re-read from its label
                                                                        // on each selection instead of once.
                                                                        double hmb = string.IsNullOrEmpty(textZaltaDorBi.text) ? 0 : double.Parse(textZaltaDorBi.text);
                                                                        double yhq = string.IsNullOrEmpty(textKaiYueHuiYuanYouHuiQuan.text)
                                                                            ? 0
                                                                            : double.Parse(textKaiYueHuiYuanYouHuiQuan.text.Replace("-", string.Empty)
                                                                                .Replace("元", string.Empty));
                                                                        double d1 = double.Parse(ovtdb.data[1].money) - yhq - v - hmb;
                                                                        d1 = Mathf.Clamp((float)d1, 0, float.MaxValue);
                                                                        textYingFu.text = "应付 ￥ " + Math.Round(d1, 2, MidpointRounding.AwayFromZero);
                                                                        objXuanZeZhiFuFangShi.SetActive(d1 > 0);
                                                                    }
                                                                });
                                                                togNianHuiYuan.onValueChanged.AddListener(isOn =>
                                                                {
                                                                    if (isOn)
                                                                    {
                                                                        textName.text = "年会员";
                                                                        textPrice.text = "￥ " + ovtdb.data[0].money;
                                                                        SetTextQianDaoJiangLi(ovtdb.data[0].money, v);
                                                                        double hmb = string.IsNullOrEmpty(textZaltaDorBi.text) ? 0 : double.Parse(textZaltaDorBi.text);
                                                                        double yhq = string.IsNullOrEmpty(textKaiNianHuiYuanYouHuiQuan.text)
                                                                            ? 0
                                                                            : double.Parse(textKaiNianHuiYuanYouHuiQuan.text.Replace("-", string.Empty)
                                                                                .Replace("元", string.Empty));
                                                                        double d2 = double.Parse(ovtdb.data[0].money) - yhq - v - hmb;
                                                                        d2 = Mathf.Clamp((float)d2, 0, float.MaxValue);
                                                                        textYingFu.text = "应付 ￥ " + Math.Round(d2, 2, MidpointRounding.AwayFromZero);
                                                                        objXuanZeZhiFuFangShi.SetActive(d2 > 0);
                                                                    }
                                                                });
                                                                togZhiJieZhiFu.onValueChanged.AddListener(isOn =>
                                                                {
                                                                    if (isOn)
                                                                    {
                                                                        // Strips "￥" from the price label; the leading space
                                                                        // that remains is accepted by double.Parse. Example:
                                                                        // "￥ 30.00" → " 30.00" → 30.
                                                                        string price = textPrice.text.Replace("￥", string.Empty);
                                                                        SetTextQianDaoJiangLi(price, v);
                                                                        double hmb = string.IsNullOrEmpty(textZaltaDorBi.text) ? 0 : double.Parse(textZaltaDorBi.text);
                                                                        // Direct pay charges the currently shown plan price
                                                                        // minus points and balance, with no coupon.
                                                                        double load_price = double.Parse(price);
                                                                        double d = load_price - v - hmb;
                                                                        d = Mathf.Clamp((float)d, 0, float.MaxValue);
                                                                        textYingFu.text = "应付 ￥ " + Math.Round(d, 2, MidpointRounding.AwayFromZero);
                                                                        objXuanZeZhiFuFangShi.SetActive(d > 0);
                                                                    }
                                                                });
                                                                // Setting isOn raises onValueChanged only when the
                                                                // value changes.
                                                                togNianHuiYuan.isOn = true;
                                                                // This explicit invoke makes the year totals compute
                                                                // even when the toggle was already on; if setting
                                                                // isOn did change the value, the handler simply runs
                                                                // twice with the same result.
                                                                togNianHuiYuan.onValueChanged.Invoke(true);
                                                                // Pay handler; here the plan index comes from the
                                                                // name label, not from the toggles.
                                                                btnLiJiZhiFu.onClick.AddListener(() =>
                                                                {
                                                                    // Any name other than "年会员" counts as the month plan
                                                                    // at index 1.
                                                                    int index = textName.text == "年会员" ? 0 : 1;

                                                                    if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.openType ==
                                                                        OnPanelOpenVipOpwnType.CiShuMaiNian && index == 1)
                                                                    {
                                                                        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您只能选择续费年会员");
                                                                        return;
                                                                    }

                                                                    // Coupon choice and hand-off follow the same rules
                                                                    // as Init's pay handler.
                                                                    if (togYueHuiYuan.isOn || togNianHuiYuan.isOn)
                                                                    {
                                                                        OnGetYouHuiQuanListData oneYouHuiQuanData = new OnGetYouHuiQuanListData {id = 0};
                                                                        List<OnGetYouHuiQuanListData> onGetYouHuiQuanListDatas = d.data.Where(dd => dd.is_use == 0).OrderBy(og => og.use_money).Reverse().ToList();
                                                                        double money = double.Parse(ovtdb.data[index].money);

                                                                        for (int i = 0; i < onGetYouHuiQuanListDatas.Count; i++)
                                                                            if (money >= onGetYouHuiQuanListDatas[i].use_money)
                                                                            {
                                                                                oneYouHuiQuanData = onGetYouHuiQuanListDatas[i];
                                                                                break;
                                                                            }

                                                                        ASingletonObject<CanvasSpaceOverlay>.Instance.
                                                                            panelZhiFu.panelZhiFuWaitToZhiFu.InitOpenVip(
                                                                                togNianHuiYuan.isOn ? "年会员" : "月会员",
                                                                                togWeiXin.enabled ? "wechat" : "ali",
                                                                                ovtdb.data[index].id.ToString(), oneYouHuiQuanData.id.ToString());
                                                                    }
                                                                    else if (togChongZhi1.isOn || togChongZhi2.isOn)
                                                                    {
                                                                        ASingletonObject<CanvasSpaceOverlay>.Instance.
                                                                            panelZhiFu.panelZhiFuWaitToZhiFu.InitZaltaDorBiChongZhi(
                                                                                togChongZhi1.isOn ? textChongZhiSong1.text : textChongZhiSong2.text,
                                                                                togWeiXin.enabled ? "wechat" : "ali",
                                                                                togChongZhi1.isOn ? ohmbldb.data.currencyList[0].id.ToString() : ohmbldb.data.currencyList[1].id.ToString());
                                                                    }
                                                                    else if (togZhiJieZhiFu.isOn)
                                                                    {
                                                                        // Direct pay here still opens a membership order for
                                                                        // the shown plan, but with coupon id "0".
                                                                        ASingletonObject<CanvasSpaceOverlay>.Instance.
                                                                            panelZhiFu.panelZhiFuWaitToZhiFu.InitOpenVip(
                                                                            textName.text == "年会员" ? "年会员" : "月会员",
                                                                            togWeiXin.enabled ? "wechat" : "ali",
                                                                            ovtdb.data[index].id.ToString(), 0.ToString());
                                                                    }
                                                                });
                                                            })
                                                    );
                                                })
                                        );
                                    })
                            );
                        }, string.Empty)
                );
            }, string.Empty)
        );
    }

    /// <summary>
    /// Coroutine behind the claim/open button; it branches on the button caption, which Dispose
    /// resets and the coupon check may change.
    /// </summary>
    public IEnumerator LingQuYouHuiQuan(OnGetYouHuiQuanListDataBack o, OnGetYouHuiQuanListDataBack d)
    {
        switch (btnLingQuBingKaiTong.GetComponentInChildren<Text>().text)
        {
            // Claims each listed coupon the user does not hold yet, one at a time, then shows the
            // success panel with the full list.
            case "领取并开通":
                for (int i = 0; i < o.data.Count; i++)
                {
                    bool isOk = false;
                    for (int j = 0; j < d.data.Count; j++)
                        if (o.data[i].id == d.data[j].id)
                        {
                            isOk = true;
                            break;
                        }

                    // Yielding the request makes the coroutine wait for each claim before starting
                    // the next; the callback ignores the response, so the success panel opens even
                    // if a claim fails.
                    if (isOk == false)
                        yield return ASingletonObject<NetProbably>.Instance.LingQuYouHuiQuan(o.data[i].id.ToString(),
                            ASingletonObject<UserInfo>.Instance.userId, s => { });
                }
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuLingQuOk.Init(o);
                break;
            // The user already holds a listed coupon, so the success panel jumps to the year plan
            // instead.
            case "立即开通":
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.panelZhiFuLingQuOk.SelectNianHuiYuan();
                break;
            // Any other caption is only logged; nothing is claimed or opened.
            default:
                Debug.LogError(btnLingQuBingKaiTong.GetComponentInChildren<Text>().text + "!!!!!");
                break;
        }
    }

    /// <summary>
    /// Drops a trailing ".00" for display, e.g. "30.00" → "30"; "30.50" is unchanged. A null
    /// argument would throw.
    /// </summary>
    public string QuDiaoDianLingLing(string v)
    {
        // Replace removes every ".00", not only the last one; prices shaped like the examples
        // contain it only once.
        if (v.EndsWith(".00")) return v.Replace(".00", string.Empty);
        return v;
    }

    /// <summary>
    /// Shows how the points v apply to a price string that must parse as a number.
    /// </summary>
    public void SetTextQianDaoJiangLi(string sshangPinJiaGe, int v)
    {
        double shangPinJiaGe = double.Parse(sshangPinJiaGe);
        // Points above the price cover all of it and the rest is shown as left over: price 30 and
        // 50 points give "抵扣￥ 30 剩余 20 积分". Otherwise all points are deducted: 10 points give "-￥
        // 10". Points equal to the price take the second form.
        if (v > shangPinJiaGe) textQianDaoJiangLi.text = "抵扣￥ " + shangPinJiaGe + " 剩余 " + (v - shangPinJiaGe) + " 积分";
        else textQianDaoJiangLi.text = "-￥ " + v;
    }

    /// <summary>
    /// Resets the panel between openings: clears every computed label and drops the listeners Init
    /// and InitOpenVip add. The Start listeners and the coupon card effects are not touched.
    /// </summary>
    public void Dispose()
    {
        // Blanking the coupon labels matters because the totals treat an empty coupon label as no
        // discount.
        textYingFu.text =
        textYouHuiQuanMoney1.text =
        textYouHuiQuanMoney2.text =
        textName.text =
        textPrice.text =
        textZaltaDorBi.text =
        textQianDaoJiangLi.text =
        textKaiYueHuiYuan.text =
        textKaiYueHuiYuanYouHuiQuan.text =
        textKaiNianHuiYuan.text =
        textKaiNianHuiYuanYouHuiQuan.text =
        textChongZhiSong1.text =
        textChongZhiSong2.text = string.Empty;
        // Restores the default caption so LingQuYouHuiQuan claims coupons unless the next coupon
        // check changes it.
        btnLingQuBingKaiTong.GetComponentInChildren<Text>().text = "领取并开通";
        // Removes all listeners on these components, including any added by other code, so
        // re-running Init does not stack handlers.
        btnLingQuBingKaiTong.onClick.RemoveAllListeners();
        togYueHuiYuan.onValueChanged.RemoveAllListeners();
        togChongZhi1.onValueChanged.RemoveAllListeners();
        togChongZhi2.onValueChanged.RemoveAllListeners();
        togNianHuiYuan.onValueChanged.RemoveAllListeners();
        togZhiJieZhiFu.onValueChanged.RemoveAllListeners();
        btnLiJiZhiFu.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Closing clears this panel's state first and then hides the parent payment panel.
    /// </summary>
    public override void Hide()
    {
        // Dispose runs before the parent hides, so no stale handler stays attached while the panel
        // is closed.
        Dispose();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.Hide();
    }
}
