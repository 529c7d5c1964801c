/*
 * Drives one product tile in a catalog grid: Init binds a product record, sets the VIP badge, the
 * category tag and the collect button, loads the thumbnail, and then SetSomee wires the tile's
 * click handler for the product's category. A click passes an access check (IsCanLook, or a
 * separate rule for the design gallery), then opens a viewer panel on the shared
 * CanvasSpaceOverlay singleton and fetches product details through NetProbably coroutines. The
 * download button leads through DownChanPin to a count query, and OnCheckCiShu shows a
 * confirmation dialog before fetching details for the download. A right click builds a context
 * menu, while holding the pointer for one second fires the collect button; releasing or leaving
 * cancels that timer. Init must run before any handler, because they all read
 * nowDescriptionOfAProduct.
 */
using LitJson;
using RenderHeads.Media.AVProVideo;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class OneMuLuItem : ShowHideObject, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public Text textName;
    public DisplayUGUI img;
    public Button btnShouCang;
    public GameObject imgVip;
    public Button btnDown;
    public GameObject downLocal;
    public GameObject shouCangTiShi;
    public GameObject souSuoBiaoQian;
    /// <summary>
    /// Product bound by Init; the click, menu and download handlers read it when they run, not when
    /// they were wired, so reassigning it changes what later clicks act on.
    /// </summary>
    public DescriptionOfAProduct nowDescriptionOfAProduct;
    public void Init(DescriptionOfAProduct _descriptionOfAProduct, bool isGetShouCang)
    {
        nowDescriptionOfAProduct = _descriptionOfAProduct;
        SetImgVip();

        // The category tag appears only when no gallery is selected (nowKanDe null or empty) and
        // panelKanTu2 sits at scale one; IsCanLook and OnClickShouCang later test this tag's
        // activeSelf, so this step also affects access and collect behaviour.
        if (string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe) && CanvasSpaceOverlay.Instance.panelKanTu2.transform.localScale == Vector3.one)
        {
            souSuoBiaoQian.gameObject.SetActive(true);
            souSuoBiaoQian.GetComponentInChildren<Text>().text = CanvasSpaceOverlay.Instance.panelMain.panelCenter.GetBanKuanName(nowDescriptionOfAProduct.category);
        }

        // Normalises the flag to 1 or 0: it stays 1 if it was already 1, or becomes 1 when the
        // caller passes isGetShouCang true; for example, is_collect 2 with false becomes 0.
        nowDescriptionOfAProduct.is_collect = (nowDescriptionOfAProduct.is_collect == 1 || isGetShouCang) ? 1 : 0;

        textName.text = nowDescriptionOfAProduct.name;

        // A collected item's click sends the ShouCang request with the item id and
        // user_collect_id, shows the returned message and re-inits panelKanTu2 to refresh the
        // list; an uncollected item's click instead opens panelShouCang to pick a location for
        // this product.
        if (nowDescriptionOfAProduct.is_collect == 1)
        {
            btnShouCang.GetComponent<Image>().color = CanvasSpaceOverlay.Instance.panelKanTu2.shouCangDe;
            btnShouCang.onClick.AddListener(() =>
            {
                OnClickShouCang();
                StartCoroutine(NetProbably.Instance.ShouCang(UserInfo.Instance.accessToken, CanvasSpaceOverlay.Instance.panelKanTu2.ShouCangDuiYingGuanXi(), nowDescriptionOfAProduct.id.ToString(), nowDescriptionOfAProduct.user_collect_id.ToString(), (s) =>
                {
                    CanvasShow.Instance.panelTiShi.TiShi(s);
                    CanvasSpaceOverlay.Instance.panelKanTu2.Init();
                }));
            });
        }
        else
        {
            btnShouCang.onClick.AddListener(() =>
            {
                OnClickShouCang();
                CanvasSpaceOverlay.Instance.panelShouCang.textTitle.text = "请选择收藏的位置";
                CanvasSpaceOverlay.Instance.panelShouCang.nowDescriptionOfAProduct = nowDescriptionOfAProduct;
                CanvasSpaceOverlay.Instance.panelShouCang.Init();
            });
        }
        // Starts loading the thumbnail URL into img in the background; SetSomee then attaches the
        // category-specific click handler.
        StartCoroutine(DownFileManager.Instance.DownloadImage(img, nowDescriptionOfAProduct.image,true));
        SetSomee();

        // Hovering the collect button toggles its tooltip object on enter and exit.
        if (btnShouCang)
        {
            btnShouCang.AddTriggersListener(EventTriggerType.PointerEnter, b =>
            {
                shouCangTiShi.gameObject.SetActive(true);
            });
            btnShouCang.AddTriggersListener(EventTriggerType.PointerExit, b =>
            {
                shouCangTiShi.gameObject.SetActive(false);
            });
        }
    }

    public void SetImgVip()
    {
        // Shows the badge if any clause holds: outside the "婚礼设计图库" gallery, a non-public product
        // for a user who is not super VIP; outside it, a "vip11" product for a super VIP user
        // whose vip1Type is free; inside it, an is_vip1_down 1 product for a non-super-VIP user;
        // inside it, any non-public product, whatever the user's VIP level.
        bool isDiZhi = CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe == "婚礼设计图库";
        imgVip.SetActive(
            !(isDiZhi || nowDescriptionOfAProduct.is_public != 0 || UserInfo.Instance.vipType == VipType.超级VIP) ||
            (!isDiZhi && nowDescriptionOfAProduct.vip == "vip11" && UserInfo.Instance.vipType == VipType.超级VIP && UserInfo.Instance.vip1Type == Vip1Type.免费VIP) ||
            (isDiZhi && nowDescriptionOfAProduct.is_vip1_down == 1 && UserInfo.Instance.vipType != VipType.超级VIP) ||
            (isDiZhi && nowDescriptionOfAProduct.is_public == 0)
            );
    }

    public void SetSomee()
    {
        // Unknown categories are logged and get no click handler, but the download button below is
        // still wired.
        switch (nowDescriptionOfAProduct.category)
        {
            case "3D虚拟婚礼展示":
                GetComponent<Button>().onClick.AddListener(() =>
                {
                    // For 3D items the current thumbnail texture goes to panelLiCheng, the
                    // particle effect is hidden and the loading panel is shown before the detail
                    // request returns.
                    if (IsCanLook())
                    {
                        CanvasSpaceOverlay.Instance.panelLiCheng.SetShow3D(img._defaultTexture);

                        ParticleHua.Instance.Hide();

                        CanvasSpaceCamera.Instance.panelLoad3DShow.Show();

                        StartCoroutine(NetProbably.Instance.GetChanPinXiangQing(UserInfo.Instance.accessToken, nowDescriptionOfAProduct.id, (d) =>
                        {
                            SetGeRenZhongXin();

                            bool isNoPack = false;
                            // isNoPack starts true only when load_price parses to exactly 666; it
                            // is then narrowed to whether zan_men_bai_and is null or empty.
                            // Example: load_price "666" with two zan_men_bai_and entries gives
                            // false, yet the file_url check below still runs because control is
                            // already inside this block.
                            if (float.TryParse(d.load_price, out float loadPrice) && loadPrice == 666f)
                            {
                                isNoPack = true;
                            }

                            if (isNoPack)
                            {
                                isNoPack = d.zan_men_bai_and == null || d.zan_men_bai_and.Count == 0;
                                // An empty file_url shows a tip to the user and stops, while an
                                // empty file_url_android_2 below is only logged.
                                if (d.file_url.Count == 0)
                                {
                                    CanvasShow.Instance.panelTiShi.TiShi(string.Format("未上传{0}", d.id));
                                    return;
                                }
                            }
                            if (!isNoPack)
                            {
                                if (d.file_url_android_2.Count == 0)
                                {
                                    Debug.Log(string.Format("未上传{0}", d.id));
                                    return;
                                }
                            }

                            // Free builds open only entries that are not isNoPack, so an isNoPack
                            // entry on Free does nothing; Pay and PayExpired open isNoPack entries
                            // through openScene and the rest through Show3D; other values are only
                            // logged.
                            switch (UserInfo.Instance.softwareVersion)
                            {
                                case ThisSoftwareVersion.Free:
                                    if (!isNoPack)
                                    {
                                        Show3D(d);
                                    }
                                    break;
                                case ThisSoftwareVersion.Pay:
                                case ThisSoftwareVersion.PayExpired:
                                    if (isNoPack)
                                    {
                                        SetNowItemKanTu3();

                                        CanvasSpaceOverlay.Instance.openScene.Open(d);
                                    }
                                    else
                                    {
                                        Show3D(d);
                                    }
                                    break;
                                default:
                                    Debug.LogError(string.Format("{0}!!!!", UserInfo.Instance.softwareVersion));
                                    break;
                            }
                        }));
                    }
                }
                );
                break;

            case "婚礼作品图库":

                // The work gallery shows the download button, sets the viewer's two button
                // captions and registers this item before loading images.
                ShowDown();
                GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (IsCanLook())
                    {
                        CanvasSpaceOverlay.Instance.panelKanTu3.btnDownShiGong.GetComponentInChildren<Text>().text = "保存到手机";
                        CanvasSpaceOverlay.Instance.panelKanTu3.btnDing.GetComponentInChildren<Text>().text = "定制此图集施工文件";
                        SetNowItemKanTu3();
                        SetGeRenZhongXin();
                        OnKanTuShiJiZuoPin();
                    }
                });
                break;
            case "婚礼视频库":
                // Video items show panelKanTu3 and its video panel before the request, and pass
                // ShowVideo as the callback that receives the details.
                ShowDown();
                GetComponent<Button>().onClick.AddListener(() =>
                {
                    if (IsCanLook())
                    {
                        CanvasSpaceOverlay.Instance.panelKanTu3.btnDownShiGong.GetComponentInChildren<Text>().text = "保存到手机";
                        CanvasSpaceOverlay.Instance.panelKanTu3.btnDing.GetComponentInChildren<Text>().text = "定制此视频施工文件";
                        SetNowItemKanTu3();
                        SetGeRenZhongXin();
                        CanvasSpaceOverlay.Instance.panelKanTu3.Show();
                        CanvasSpaceOverlay.Instance.panelKanTu3.panelVideo3.Show();
                        StartCoroutine(NetProbably.Instance.GetChanPinXiangQing(UserInfo.Instance.accessToken, nowDescriptionOfAProduct.id, CanvasSpaceOverlay.Instance.panelKanTu3.panelVideo3.ShowVideo));
                    }
                });
                break;
            case "婚礼设计图库":
                GetComponent<Button>().onClick.AddListener(() =>
                {
                    // This gallery skips IsCanLook: public items, or any item for a super VIP
                    // user, open the viewer; non-public items for other users get the super-VIP
                    // download prompt; any other is_public value, such as 2, falls to the generic
                    // upgrade panel.
                    if (nowDescriptionOfAProduct.is_public == 1 || (nowDescriptionOfAProduct.is_public == 0 && UserInfo.Instance.vipType == VipType.超级VIP))
                    {
                        CanvasSpaceOverlay.Instance.panelKanTu3.btnDownShiGong.GetComponentInChildren<Text>().text = "下载效果图源文件";
                        CanvasSpaceOverlay.Instance.panelKanTu3.btnDing.GetComponentInChildren<Text>().text = "协助修改制作";
                        SetNowItemKanTu3();
                        SetGeRenZhongXin();
                        OnKanTuShiJiZuoPin();
                    }
                    else if (nowDescriptionOfAProduct.is_public == 0 && UserInfo.Instance.vipType != VipType.超级VIP)
                    {
                        CanvasSpaceOverlay.Instance.panelJinXianChaoJiVIPXiaZai.Show();
                    }
                    else
                    {
                        CanvasSpaceOverlay.Instance.panelTiShiOpenVIP.Show();
                    }
                });
                break;

            default:
                Debug.LogError(string.Format("{0}!!!!!!!!!!!!!", nowDescriptionOfAProduct.category));
                break;
        }

        if (btnDown)
        {
            // Downloads from the tile are never shares, so DownChanPin runs with isShare false.
            btnDown.onClick.AddListener(() =>
            {
                DownChanPin();
            });
        }
    }

    public bool IsCanLook()
    {
        // When viewing is restricted, the upgrade panel blocks the item if the filter or featured
        // caption reads "全部", the collection caption is not "收藏", the search box has text, or the
        // category tag is visible.
        if (UserInfo.Instance.isXianZhiChaKan)
        {
            //筛选
            //精选
            //没有收藏
            //没搜索  
            //有右下角标签
            if (CanvasSpaceOverlay.Instance.panelKanTu2.btnShaiXuan.GetComponentInChildren<Text>().text == "全部" ||
                CanvasSpaceOverlay.Instance.panelKanTu2.btnJingXuan.GetComponentInChildren<Text>().text == "全部" ||
                CanvasSpaceOverlay.Instance.panelKanTu2.btnShouCang.GetComponentInChildren<Text>().text != "收藏" ||
                !string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelMain.panelMainTitle.inputSouSuo.text) ||
                souSuoBiaoQian.activeSelf
)
            {
                CanvasSpaceOverlay.Instance.panelTiShiOpenVIP.Show();
                return false;
            }
        }


        // Grants access for public items, for super VIP users with super vip1Type, or for super
        // VIP users with free vip1Type on items whose vip is not "vip11". Example: a super VIP
        // user with free vip1Type on a non-public "vip11" item fails all three and gets the tip
        // below.
        if (
    nowDescriptionOfAProduct.is_public == 1
    ||
    (nowDescriptionOfAProduct.is_public == 0 && UserInfo.Instance.vipType == VipType.超级VIP && UserInfo.Instance.vip1Type == Vip1Type.超级VIP)
    ||
    (nowDescriptionOfAProduct.is_public == 0 && UserInfo.Instance.vipType == VipType.超级VIP && UserInfo.Instance.vip1Type == Vip1Type.免费VIP && nowDescriptionOfAProduct.vip != "vip11")
    )
        {
            return true;
        }
        else
        {
            if (UserInfo.Instance.vipType == VipType.超级VIP && UserInfo.Instance.vip1Type == Vip1Type.免费VIP)
            {
                CanvasShow.Instance.panelTiShi.TiShi("此方案为套餐二专享");
                return false;
            }
            else
            {
                CanvasSpaceOverlay.Instance.panelTiShiOpenVIP.Show();
            }
        }
        // The upgrade-panel branch also ends here, so true is returned only from the access check
        // above.
        return false;
    }

    public void OnClickShouCang()
    {
        // Stores the item's category in panelKanTu2.nowShouCang only when the category tag is
        // visible or panelKanTu2 is not at scale one.
        if (souSuoBiaoQian)
        {
            if (souSuoBiaoQian.activeSelf || CanvasSpaceOverlay.Instance.panelKanTu2.transform.localScale != Vector3.one)
            {
                CanvasSpaceOverlay.Instance.panelKanTu2.nowShouCang = nowDescriptionOfAProduct.category;
            }
        }
    }

    public void SetGeRenZhongXin()
    {
        // Runs on each open path after SetNowItemKanTu3.
        if (CanvasSpaceOverlay.Instance.panelKanTu2.transform.localScale != Vector3.one)//设置我的界面可能被操作成功，中心转化回搜索界面
        {
            CanvasSpaceOverlay.Instance.panelSettingGeRenZhongXin.Hide();
        }
    }

    public void SetNowItemKanTu3()
    {
        // Registers this tile as the viewer's current item, then matches the viewer's collect
        // button colour and caption to is_collect and writes this tile's sibling index into that
        // button's name.
        CanvasSpaceOverlay.Instance.panelKanTu3.nowItem = this;

        OnClickShouCang();

        CanvasSpaceOverlay.Instance.panelKanTu3.btnShouCang.targetGraphic.color = nowDescriptionOfAProduct.is_collect == 1 ? CanvasSpaceOverlay.Instance.panelKanTu2.shouCangDe : CanvasSpaceOverlay.Instance.panelKanTu2.shouCang;
        CanvasSpaceOverlay.Instance.panelKanTu3.btnShouCang.GetComponent<Text>().text = nowDescriptionOfAProduct.is_collect == 1 ? "已收藏" : "收藏";
        CanvasSpaceOverlay.Instance.panelKanTu3.btnShouCang.name = transform.GetSiblingIndex().ToString();
    }

    public void ShowDown()
    {
        // Shows the download button with a hover tooltip and moves the name text to a fixed
        // anchored position and size.
        if (btnDown)
        {
            btnDown.gameObject.SetActive(true);
            btnDown.AddTriggersListener(EventTriggerType.PointerEnter, b =>
            {
                downLocal.gameObject.SetActive(true);
            });
            btnDown.AddTriggersListener(EventTriggerType.PointerExit, b =>
            {
                downLocal.gameObject.SetActive(false);
            });
        }

        if (textName)
        {
            RectTransform rt = textName.GetComponent<RectTransform>();
            rt.anchoredPosition = new Vector2(-25, -280);

            rt.sizeDelta = new Vector2(290, 40);
        }
    }

    public void OnKanTuShiJiZuoPin()
    {
        // Shows the image viewer first, then fetches details with ShowImage as the callback.
        CanvasSpaceOverlay.Instance.panelKanTu3.Show();
        StartCoroutine(NetProbably.Instance.GetChanPinXiangQing(UserInfo.Instance.accessToken, nowDescriptionOfAProduct.id, CanvasSpaceOverlay.Instance.panelKanTu3.ShowImage));
    }

    public void Show3D(DescriptionOfAProduct d)
    {
        // The item must be registered with panelKanTu3 before panelLiCheng loads the scene for
        // these details.
        SetNowItemKanTu3();

        CanvasSpaceOverlay.Instance.panelLiCheng.OnLoadAScene(d);
    }

    public void DownChanPin(bool isShare = false)
    {
        // Only super VIP users reach a count query; design-gallery items use the design
        // download-count request, others send the gallery name (nowKanDe, or the product category
        // when nowKanDe is empty) with "vip1". Both replies go to OnCheckCiShu.
        if (UserInfo.Instance.vipType == VipType.超级VIP)
        {
            if (nowDescriptionOfAProduct.category == "婚礼设计图库")
            {
                StartCoroutine(NetProbably.Instance.OnSheJiTuKuXiaZaiCiShu(UserInfo.Instance.accessToken, UserInfo.Instance.userId, nowDescriptionOfAProduct.id.ToString(),
                    (OnVip1DownDataBack ovddb) =>
                    {
                        OnCheckCiShu(ovddb, isShare);
                    }));
            }
            else
            {
                StartCoroutine(NetProbably.Instance.OnVip1DownTuJiShiPin(UserInfo.Instance.accessToken, UserInfo.Instance.userId, nowDescriptionOfAProduct.id.ToString(), string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe) ? nowDescriptionOfAProduct.category : CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe, "vip1",
                    (OnVip1DownDataBack ovddb) =>
                    {
                        OnCheckCiShu(ovddb, isShare);
                    }));
            }
        }
        else
        {
            CanvasSpaceOverlay.Instance.panelTiShiOpenVIP.Show();
        }
    }


    public void OnCheckCiShu(OnVip1DownDataBack ovddb, bool isShare)
    {
        // Action word: a share in the design gallery uses "分享效果图", a share elsewhere "下载(分享)", a
        // plain download "下载".
        string a = isShare ? CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe == "婚礼设计图库" ?  "分享效果图" :  "下载(分享)" : "下载";


        CanvasSpaceOverlay.Instance.panelSelectDown.textTiShiButtom.text = isShare ? "请问本次要分享吗?" : "请问本次要下载吗?";

        // With code 1 the dialog shows usage: monthly counts when vip1_max_load_num is 0,
        // otherwise daily counts, with remaining = limit minus used; for example, limit 5 and
        // useNum 2 says 3 remain. Any other code shows the already-done-today text instead.
        CanvasSpaceOverlay.Instance.panelSelectDown.OnShow(
        ovddb.code == 1
    ?
      ovddb.data.vip1_max_load_num == 0
    ?
      string.Format("您本月已经{0}{1}次了!\n", a, ovddb.data.useMonthNum) + string.Format("您本月还可以{0}{1}次", a, ovddb.data.load_max_num_month - ovddb.data.useMonthNum)
    :
          string.Format("您今天已{0}{1}次了!\n", a, ovddb.data.useNum) + string.Format("您今天还可以{0}{1}次", a , ovddb.data.vip1_max_load_num - ovddb.data.useNum)
    :
        CanvasSpaceOverlay.Instance.panelKanTu2.nowKanDe == "婚礼设计图库" ? "您今天已分享此效果图\n今天可重复分享" : "您今天已" + a + "此作品\n今天可重复" + a,
        () =>
        {
            // Confirming shows the progress overlay, fetches fresh details, then runs
            // DownImagePhone with the details, the count reply and the share flag.
            CanvasSpaceOverlay.Instance.panelDownImageOrVideo.gameObject.SetActive(true);
            CanvasSpaceOverlay.Instance.panelDownImageOrVideo.text.text = (isShare ? "分享" : "下载") + "中";
            StartCoroutine(NetProbably.Instance.GetChanPinXiangQing(UserInfo.Instance.accessToken, nowDescriptionOfAProduct.id, (d) =>
            {
                StartCoroutine(DownImagePhone(d, ovddb, isShare));
            }));
        }, null, 
        isShare ? "分享" : "下载", isShare ? "不分享" : "不下载", false);
    }

    public void OnRightDown()
    {
        List<OneMenuItemNameAndFunc> oenMenuItemNameAndFuncs = new List<OneMenuItemNameAndFunc>();

        // A "收藏" caption means the normal listing: super VIP users outside the local view get
        // "hide" at scale one or "show" otherwise, sending "0" or "1"; success closes every menu
        // and reloads panelKanTu2. In the collection view, collected items instead get a
        // move-to-album entry.
        if (CanvasSpaceOverlay.Instance.panelKanTu2.btnShouCang.GetComponentInChildren<Text>().text == "收藏")
        {
            if (UserInfo.Instance.vipType == VipType.超级VIP && !CanvasSpaceOverlay.Instance.panelKanTu2.isBenDi)
            {
                if (CanvasSpaceOverlay.Instance.panelKanTu2.transform.localScale == Vector3.one)
                {
                    oenMenuItemNameAndFuncs.Add(new OneMenuItemNameAndFunc()
                    {
                        name = "隐藏此作品",
                        action = () =>
                        {
                            StartCoroutine(NetProbably.Instance.YinCangXianShi(UserInfo.Instance.accessToken, nowDescriptionOfAProduct.id.ToString(), "0",
                                () =>
                                {
                                    CanvasShow.Instance.panelTiShi.TiShi("隐藏成功！");
                                    AMenu.CloseAll();
                                    CanvasSpaceOverlay.Instance.panelKanTu2.Init();
                                }));
                        }
                    });
                }
                else
                {
                    oenMenuItemNameAndFuncs.Add(new OneMenuItemNameAndFunc()
                    {
                        name = "显示此作品",
                        action = () =>
                        {
                            StartCoroutine(NetProbably.Instance.YinCangXianShi(UserInfo.Instance.accessToken, nowDescriptionOfAProduct.id.ToString(), "1",
                                () =>
                                {
                                    CanvasShow.Instance.panelTiShi.TiShi("显示成功！");
                                    AMenu.CloseAll();
                                    CanvasSpaceOverlay.Instance.panelKanTu2.Init();
                                }));
                        }
                    });
                }
            }
        }
        else
        {
            if (nowDescriptionOfAProduct.is_collect == 1)
            {
                oenMenuItemNameAndFuncs.Add(new OneMenuItemNameAndFunc()
                {
                    name = "将此作品移动到其他专辑",
                    action = () =>
                    {
                        CanvasSpaceOverlay.Instance.panelShouCang.textTitle.text = "请选择移动到的位置";
                        CanvasSpaceOverlay.Instance.panelShouCang.nowDescriptionOfAProduct = nowDescriptionOfAProduct;
                        CanvasSpaceOverlay.Instance.panelShouCang.Init();
                    }
                });
            }
        }




        // With no entries no menu opens; otherwise the menu prefab is created under the overlay
        // canvas and given the list.
        if (oenMenuItemNameAndFuncs.Count != 0)
        {
            GameObject gameObject = Instantiate(CanvasSpaceOverlay.Instance.prefabRightChickMenu, CanvasSpaceOverlay.Instance.transform);
            gameObject.GetComponent<AMenu>().Init(oenMenuItemNameAndFuncs);
        }
    }




    public void CancelChangAn()
    {
        // Cancels every LeanTween tween on this object, which includes the long-press timer set in
        // OnPointerDown.
        LeanTween.cancel(gameObject);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Only the right mouse button opens the context menu; left clicks reach the Button
        // listeners instead.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            OnRightDown();
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // Holding the pointer for 1 second fires the collect button's click as if it were pressed;
        // OnPointerUp and OnPointerExit cancel the timer, so a shorter press does nothing here.
        LeanTween.delayedCall(gameObject, 1, () =>
        {
            if (btnShouCang)
            {
                btnShouCang.onClick.Invoke();
            }
        });
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        CancelChangAn();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        CancelChangAn();
    }
}
