/*
 * Shows a product's pictures as a strip of thumbnails in scrollButtom, with the selected one drawn
 * in bigImage and mirrored into the full-screen panel, plus a set of action buttons for saving,
 * downloading, contact, collecting, sharing and related media. ShowImage(DescriptionOfAProduct)
 * turns the product's image URLs into nowOneImageOrVideoUrls. The list overload then creates one
 * thumbnail per entry and wires each to JumpPage, and it starts the download, which clicks the
 * first thumbnail once it arrives. JumpPage and the arrow handlers share nowImage and allPage.
 * Related-images mode is entered through OnShowSmallImage with isShowXiangGuan set, and in that
 * mode Hide returns to the video panel instead of closing. OnDisable resets the shared state for
 * the next opening.
 */
using LitJson;
using RenderHeads.Media.AVProVideo;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using XLua;

public class PanelkanTu3 : APanelUniversal
{

    /// <summary>
    /// Thumbnail strip. The arrow handlers use nowImage as a child index of its content, so the
    /// child order has to match the item order built in ShowImage.
    /// </summary>
    public ScrollRect scrollButtom;
    public GameObject prefabSamallImg;
    public DisplayUGUI bigImage;
    /// <summary>
    /// Index of the thumbnail on display. JumpPage sets it, and the arrows step it within
    /// 0..allPage-1, wrapping at both ends.
    /// </summary>
    int nowImage;

    public Button btnLeft;
    public Button btnRight;

    /// <summary>
    /// Number of thumbnails created by the last ShowImage call, counted after any local video entry
    /// has been removed from the list.
    /// </summary>
    int allPage = 0;

    public Button btnQuanPing;

    public Text shuiYin;
    public Button btnGoHome;
    public Button btnDownShiGong;
    public Button btnDownShiGongGengDuoGongNeng;
    public GameObject btnDownShiGongObj;
    public GameObject btnDownShiGongGengDuoGongNengObj;
    public Button btnDownUp;
    public PanelVideo3 panelVideo3;

    public Button btnDing;
    public Button btnDingGengDuoGongNeng;
    public GameObject btnDingGameObject;
    public GameObject btnDingGengDuoGongNengGameObject;

    /// <summary>
    /// Action-button group. An x scale of 0 means closed and 1 means open.
    /// OnBtnGengDuoGongNengPointerClickE tweens between the two, and OnDisable puts it back to 0.
    /// </summary>
    public GameObject group;
    [HideInInspector]
    public GameObject groupGengDuoGongNeng;

    public OneMuLuItem nowItem;
    public Button btnShouCang;
    public Button btnShouCangGengDuoGongNeng;
    public GameObject btnShouCangShowHide1;
    public GameObject btnShouCangShowHide2;

    /// <summary>
    /// Side length of a square thumbnail on Default devices. It is read once from the content
    /// height while it is still 0, and reused after that.
    /// </summary>
    public float smallButtomY;
    public SlideLeftAndRightToTurnPages turnPages;

    public DragSmallThings btnGengDuoGongNeng;

    public Image shuiYinBg;
    public Button btnXiangGuan;
    public Button btnXiangGuanGengDuoGongNeng;
    public GameObject btnXiangGuanGameObject;
    public GameObject btnXiangGuanGengDuoGongNengGameObject;

    /// <summary>
    /// True while this panel shows related images on top of the video panel. It makes ShowImage
    /// hide the related button and makes Hide return to the video instead of closing.
    /// </summary>
    public bool isShowXiangGuan;

    /// <summary>
    /// fileUrl of the first local entry that has one. ShowImage takes that entry out of the image
    /// list, PlayXiangGuanShiPin plays it, and OnDisable clears it.
    /// </summary>
    public string localXiangGuanShiPin;

    public RectTransform childButton;
    public RectTransform childCenter;

    public Button btnClose2;
    public Button btnDownYuanWenJian;
    public Button btnFenXiang;
    public GameObject btnFenXiangGameObject;

    public Texture texYinCang;
    public Texture texZhanKai;

    /// <summary>
    /// Entries passed to the list overload of ShowImage, which stores each entry's thumbnail object
    /// in it. In local mode without super VIP, OnShowSmallImage shows this list as it is, so it has
    /// to be filled before that call.
    /// </summary>
    public List<OneImageOrVideoUrl> nowOneImageOrVideoUrls;
    public DescriptionOfAProduct nowDescriptionOfAProduct;

    #region CustomBaseCode

    /// <summary>
    /// Runs on every activation and recomputes swipe paging for panelKanTu2 and for this panel. It
    /// shows the source-file button only for the "婚礼设计图库" gallery, and copies the watermark style
    /// and text from the main title.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        SetSlideLeftAndRightToTurnPages();
        btnDownYuanWenJian.gameObject.SetActive(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "婚礼设计图库");
        ASingletonObject<ShuiYinStyleManager>.Instance.SetShuiYinStyle(shuiYinBg, shuiYin);
        shuiYin.text = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.textGongSiXinXi.text;

        // The object is active at this point, so the group re-layout coroutine is allowed to
        // start.
        SArrayGroup();
        IsBenDiXiaZaiBtn();
        IsBenDiShouCang();
    }

    // Use this for initialization
    public override void Start()
    {
        // Device layout is applied before any listener is added. The listeners are added only
        // here, so they are registered once for the panel's lifetime.
        base.Start();
        SetDeviceModelStyle();

        // The list is a public field and may already have been assigned. It is created only when
        // missing, so an existing list is kept.
        if (null == nowOneImageOrVideoUrls)
        {
            nowOneImageOrVideoUrls = new List<OneImageOrVideoUrl>();
        }


        btnLeft.onClick.AddListener(OnClickBtnLeft);
        btnRight.onClick.AddListener(OnClickBtnRight);

        btnQuanPing.onClick.AddListener(() =>
        {
            OnQuanPing(true);
        });

        btnGoHome.onClick.AddListener(OnClickBtnGoHome);

        btnDownShiGong.onClick.AddListener(OnClickBtnDownShiGong);
        // Each action button is a Text element with its own Button, plus an icon (targetGraphic)
        // that carries a second Button. Both get the same handler, so tapping either the label or
        // the icon works.
        btnDownShiGong.targetGraphic.GetComponent<Button>().onClick.AddListener(OnClickBtnDownShiGong);

        btnDownUp.onClick.AddListener(OnClickBtnDownUp);

        btnDing.onClick.AddListener(ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show);
        btnDing.targetGraphic.GetComponent<Button>().onClick.AddListener(ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show);

        btnShouCang.onClick.AddListener(OnClickShouCang);
        btnShouCang.targetGraphic.GetComponent<Button>().onClick.AddListener(OnClickShouCang);

        btnXiangGuan.onClick.AddListener(OnClickBtnXiangGuan);
        btnXiangGuan.targetGraphic.GetComponent<Button>().onClick.AddListener(OnClickBtnXiangGuan);

        // The delegate is bound to btnClose's event object, so btnClose2 runs whatever listeners
        // btnClose has at the moment of the click.
        btnClose2.onClick.AddListener(btnClose.onClick.Invoke);

        btnGengDuoGongNeng.OnPointerClickE += OnBtnGengDuoGongNengPointerClickE;
        btnGengDuoGongNeng.OnEndDragEndDo += OnBtnGengDuoGongNengEndDragEndDo;

        // When a drag on the thumbnail strip ends, turnPages.touchType is set to -1.
        scrollButtom.AddTriggersListener(EventTriggerType.EndDrag, e => { turnPages.touchType = -1; });

        // Reuses btnDownShiGong's click. That handler branches on btnDownShiGong's label text, not
        // on which button was pressed.
        btnDownYuanWenJian.onClick.AddListener(btnDownShiGong.onClick.Invoke);

        btnFenXiang.onClick.AddListener(OnClickBtnFenXiang);
        btnFenXiang.targetGraphic.GetComponent<Button>().onClick.AddListener(OnClickBtnFenXiang);

        // Tapping the big image closes the action group if it is fully open.
        bigImage.GetComponent<Button>().onClick.AddListener(OnClickBtnKongBaiChu);
    }

    /// <summary>
    /// Acts only while the panel's first child is at full scale. For the "婚礼作品图库" and "婚礼视频库"
    /// galleries it shows the draggable more-functions button and hides save, contact and collect.
    /// For any other gallery it does the reverse.
    /// </summary>
    public void OnXiangGuanAddToSet()
    {
        if (this.transform.GetChild(0).localScale == Vector3.one)
        {
            bool isTrue = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "婚礼作品图库" || ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "婚礼视频库";
            btnGengDuoGongNeng.gameObject.SetActive(isTrue);

            btnDownShiGong.gameObject.SetActive(!isTrue);
            btnDownShiGongObj.gameObject.SetActive(!isTrue);
            btnDing.gameObject.SetActive(!isTrue);
            btnDingGameObject.gameObject.SetActive(!isTrue);
            btnShouCang.gameObject.SetActive(!isTrue);
        }
    }

    /// <summary>
    /// Adds hover tooltips to four buttons, and each call adds another set of listeners. A tooltip
    /// appears only when the button's text object is inactive, meaning only the icon is visible.
    /// The position is the icon position minus (-18, 24), so an icon at (200, 300) gets its tooltip
    /// at (218, 276).
    /// </summary>
    public void SetOnPointer()
    {
        btnXiangGuan.targetGraphic.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            if (!btnXiangGuan.gameObject.activeSelf)
            {
                GameObject go = Instantiate(ASingletonObject<CanvasSpaceOverlay>.Instance.objPointerEnterTiShi, ASingletonObject<CanvasSpaceOverlay>.Instance.transform);
                go.transform.position = btnXiangGuan.targetGraphic.transform.position - new Vector3(-18, 24);
                go.GetComponent<OnePointerEnterTiShi>().Init(btnXiangGuan.GetComponent<Text>().text);
            }
        });
        btnXiangGuan.targetGraphic.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            OnePointerEnterTiShi.CloseAll();
        });
        btnDownShiGong.targetGraphic.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            if (!btnDownShiGong.gameObject.activeSelf)
            {
                GameObject go = Instantiate(ASingletonObject<CanvasSpaceOverlay>.Instance.objPointerEnterTiShi, ASingletonObject<CanvasSpaceOverlay>.Instance.transform);
                go.transform.position = btnDownShiGong.targetGraphic.transform.position - new Vector3(-18, 24);
                go.GetComponent<OnePointerEnterTiShi>().Init(btnDownShiGong.GetComponent<Text>().text);
            }
        });
        btnDownShiGong.targetGraphic.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            OnePointerEnterTiShi.CloseAll();
        });
        btnDing.targetGraphic.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            if (!btnDing.gameObject.activeSelf)
            {
                GameObject go = Instantiate(ASingletonObject<CanvasSpaceOverlay>.Instance.objPointerEnterTiShi, ASingletonObject<CanvasSpaceOverlay>.Instance.transform);
                go.transform.position = btnDing.targetGraphic.transform.position - new Vector3(-18, 24);
                go.GetComponent<OnePointerEnterTiShi>().Init(btnDing.GetComponent<Text>().text);
            }
        });
        btnDing.targetGraphic.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            OnePointerEnterTiShi.CloseAll();
        });
        btnShouCang.targetGraphic.AddTriggersListener(EventTriggerType.PointerEnter, b =>
        {
            if (!btnShouCang.gameObject.activeSelf)
            {
                GameObject go = Instantiate(ASingletonObject<CanvasSpaceOverlay>.Instance.objPointerEnterTiShi, ASingletonObject<CanvasSpaceOverlay>.Instance.transform);
                go.transform.position = btnShouCang.targetGraphic.transform.position - new Vector3(-18, 24);
                go.GetComponent<OnePointerEnterTiShi>().Init(btnShouCang.GetComponent<Text>().text);
            }
        });
        btnShouCang.targetGraphic.AddTriggersListener(EventTriggerType.PointerExit, b =>
        {
            OnePointerEnterTiShi.CloseAll();
        });

    }

    /// <summary>
    /// After the more-functions button is dropped, the group is anchored to the side it docked on.
    /// Left uses pivot x 0 at offset 0, so the group extends rightward. Right uses pivot x 1 at
    /// offset -100, so it extends leftward. Any other direction leaves the layout as it is.
    /// </summary>
    public void OnBtnGengDuoGongNengEndDragEndDo()
    {
        RectTransform rt = group.GetComponent<RectTransform>();
        switch (btnGengDuoGongNeng.direction)
        {
            case DragSmallThings.Direction.Left:
                rt.pivot = new Vector2(0, 0.5f);
                rt.anchoredPosition = Vector2.zero;
                break;
            case DragSmallThings.Direction.Right:
                rt.pivot = new Vector2(1, 0.5f);
                rt.anchoredPosition = new Vector2(-100, 0);
                break;
            default:
                break;
        }
    }

    public void OnClickBtnDownUp()
    {
        RectTransform rt = scrollButtom.GetComponent<RectTransform>();
        // A collapsed strip has anchorMax.y written as an exact 0, so the float compare is
        // reliable. Expanding uses 0.094 of the height on Default devices and 0.15 on iPhone X
        // models. For other device types the height stays unchanged, but the icon still switches.
        if (rt.anchorMax.y == 0)
        {
            switch (ASingletonObject<DeviceModel>.Instance.deviceModelType)
            {
                case DeviceModelType.Default:
                    rt.anchorMax = new Vector2(0.94f, 0.094f);
                    break;
                case DeviceModelType.IPhoneX:
                case DeviceModelType.IPhoneXsMax:
                    rt.anchorMax = new Vector2(0.94f, 0.15f);
                    break;
                default:
                    break;
            }

            btnDownUp.GetComponent<DisplayUGUI>()._defaultTexture = texYinCang;
        }
        else
        {
            rt.anchorMax = new Vector2(0.94f, 0);
            btnDownUp.GetComponent<DisplayUGUI>()._defaultTexture = texZhanKai;
        }
    }

    /// <summary>
    /// Closes every overlay on the way back to the start. The final base.Hide skips this class's
    /// Hide override, so the related-images return path does not run.
    /// </summary>
    public void OnClickBtnGoHome()
    {
        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.transform.localScale != Vector3.one)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.OnClickBtnOnShowUserHideItemClose();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.OnClickBtnOnShowUserHideItemClose();
        }
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.SetParent(ASingletonObject<CanvasSpaceOverlay>.Instance.transform);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelVIP.gameObject.SetActive(false);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Hide();
        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.gameObject.activeSelf)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.UnLoadScene();
        }
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFuOK.Hide();
        base.Hide();
    }

    public void OnClickBtnFenXiang()
    {
        // Unity's bool conversion of nowItem is false when it is unset or destroyed, so sharing
        // does nothing without a current item.
        if (nowItem)
        {
            nowItem.DownChanPin(true);
        }
    }

    public void OnClickBtnRight()
    {
        // Wraps around. With allPage 5 and nowImage 4 the next index is 0. Invoking the
        // thumbnail's own click runs JumpPage, so the strip and the big image stay in step. At
        // least one thumbnail must exist.
        if (nowImage == allPage - 1)
        {
            nowImage = 0;
        }
        else
        {
            ++nowImage;
        }
        scrollButtom.content.GetChild(nowImage).GetComponent<Button>().onClick.Invoke();
    }

    public void OnClickBtnLeft()
    {
        // Wraps backward. With allPage 5, index 0 goes to 4.
        if (nowImage == 0)
        {
            nowImage = allPage - 1;
        }
        else
        {
            --nowImage;
        }
        scrollButtom.content.GetChild(nowImage).GetComponent<Button>().onClick.Invoke();
    }

    public void OnClickBtnKongBaiChu()
    {
        // Acts only when the group is fully open. Partway through a tween the x scale is not
        // exactly 1, so the tap is ignored.
        if (group.transform.localScale.x == 1)
        {
            OnBtnGengDuoGongNengPointerClickE(null);
        }
    }

    public void OnBtnGengDuoGongNengPointerClickE(UnityEngine.EventSystems.PointerEventData e)
    {
        // Tweens to 1 only from an exact 0 and otherwise toward 0. A click in the middle of an
        // opening, at scale 0.4 for example, therefore closes the group. The event argument is
        // unused, so null is accepted.
        LeanTween.scaleX(group, group.transform.localScale.x == 0 ? 1 : 0, 0.3f).setEase(LeanTweenType.easeInOutCirc);
    }

    /// <summary>
    /// Only iPhone X and Xs Max change layout here. The bottom bar and the strip take the lower 15%
    /// of the height, the center area starts at 15%, and thumbnails move 20 units up. These values
    /// match the 0.15 used when the strip is expanded.
    /// </summary>
    public void SetDeviceModelStyle()
    {
        switch (ASingletonObject<DeviceModel>.Instance.deviceModelType)
        {
            case DeviceModelType.Default:
                break;
            case DeviceModelType.IPhoneX:
            case DeviceModelType.IPhoneXsMax:
                btnLeft.GetComponent<RectTransform>().anchoredPosition = new Vector2(94, 16);
                childButton.anchorMax = new Vector2(1, 0.15f);
                scrollButtom.GetComponent<RectTransform>().anchorMax = new Vector2(0.94f, 0.15f);
                childCenter.anchorMin = new Vector2(0, 0.15f);
                scrollButtom.content.anchoredPosition = new Vector2(0, 20);

                break;
            default:
                break;
        }
    }

    public void OnClickBtnXiangGuan()
    {
        string s = btnXiangGuan.GetComponent<Text>().text;
        // The action is chosen by the button's visible label. ShowImage sets it to "相关视频". Any
        // unknown label is only logged.
        switch (s)
        {
            case "相关视频":
                PlayXiangGuanShiPin();
                break;
            case "相关图片":
                PlayXiangGuanTuPian();
                break;
            default:
                Debug.LogError(string.Format("!!!!!{0}", s));
                break;
        }
    }

    public void PlayXiangGuanTuPian()
    {
        // The action runs before Show and before the images are loaded. Setting isShowXiangGuan
        // there makes ShowImage hide the related button. Only the base OnEnable runs, not this
        // class's override. panelVideo3 is hidden by scale, not deactivated, so Hide can bring it
        // back by restoring its scale.
        OnShowSmallImage(() =>
        {
            base.OnEnable();
            this.panelVideo3.transform.localScale = Vector3.zero;
            btnClose.GetComponentInChildren<Text>().text = " 返回";
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.objTextVideoName.transform.GetChild(0).gameObject.SetActive(true);
            isShowXiangGuan = true;
            if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi)
            {
                SetShowBtnXiangGuan(false);
            }
        });
    }

    public void PlayXiangGuanShiPin()
    {
        // The local video path is used for software version 0 with local content, and whenever
        // ShowImage found a local video file. Otherwise the first online video is played, so video
        // must be non-empty; ShowImage shows this button only in that case.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.ShowVideo(PlayVideoMode.播放相关视频, (int)ASingletonObject<UserInfo>.Instance.softwareVersion == 0 && ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi || !string.IsNullOrEmpty(localXiangGuanShiPin) ? localXiangGuanShiPin : nowDescriptionOfAProduct.video[0], true);
    }

    public void OnShowSmallImage(Action action = null, DescriptionOfAProduct aProduct = null)
    {
        // Setting this label makes btnDownShiGong take its save branch while related images are
        // shown. Contact, collect and home are hidden for that mode.
        btnDownShiGong.GetComponentInChildren<Text>().text = "保存到手机";
        btnDing.targetGraphic.gameObject.SetActive(false);
        btnDing.gameObject.SetActive(false);
        btnShouCang.targetGraphic.gameObject.SetActive(false);
        btnShouCang.gameObject.SetActive(false);
        btnGoHome.gameObject.SetActive(false);

        if (null != action)
        {
            action();
        }

        Show();

        if (null == aProduct)
        {
            if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi)
            {
                if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
                {
                    ShowImage(nowDescriptionOfAProduct);
                }
                else
                {
                    ShowImage(nowOneImageOrVideoUrls, false, "file://");
                }
            }
            else
            {
                ShowImage(nowDescriptionOfAProduct);
            }
        }
        else
        {
            ShowImage(aProduct);
        }
    }

    /// <summary>
    /// The label, its icon and its holder are switched together so they never disagree.
    /// </summary>
    public void SetShowBtnXiangGuan(bool b)
    {
        btnXiangGuan.gameObject.SetActive(b);
        btnXiangGuan.targetGraphic.gameObject.SetActive(b);
        btnXiangGuanGameObject.SetActive(b);
    }

    /// <summary>
    /// Collecting is offered only for online content, so the button and both of its holders are
    /// hidden in local mode.
    /// </summary>
    public void IsBenDiShouCang()
    {
        bool isNotEqual = !ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi;
        btnShouCang.gameObject.SetActive(isNotEqual);
        btnShouCangShowHide1.SetActive(isNotEqual);
        btnShouCangShowHide2.SetActive(isNotEqual);
    }

    public void SetSlideLeftAndRightToTurnPages()
    {
        // Unity's bool check skips the update while either canvas singleton is missing. Swiping
        // stays enabled only when none of the six listed panels is active, so a swipe over a
        // dialog does not turn pages.
        if (ASingletonObject<CanvasSpaceOverlay>.Instance && ASingletonObject<CanvasShow>.Instance)
        {
            turnPages.enabled =
                !ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.gameObject.activeSelf &&
                !ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.gameObject.activeSelf &&
                !ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.gameObject.activeSelf &&
                !ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.gameObject.activeSelf &&
                !panelVideo3.gameObject.activeSelf &&
                !ASingletonObject<CanvasShow>.Instance.panelTiShi.gameObject.activeSelf;
        }
    }

    public void OnClickBtnDownShiGong()
    {
        // The branch follows the button's current label. Saving forwards to the current item's
        // download button. Downloading the source file goes to the server only for online content.
        // Any other label is logged.
        switch (btnDownShiGong.GetComponentInChildren<Text>().text)
        {
            case "保存到手机":
                if (nowItem)
                {
                    nowItem.btnDown.onClick.Invoke();
                }
                break;
            case "下载效果图源文件":
                if (!ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi)
                {
                    GetDownUrl();
                }
                break;

            default:
                Debug.LogError(string.Format("{0}\t!!!!!!!!!!!", btnDownShiGong.GetComponentInChildren<Text>().text));
                break;
        }
    }

    public void OnClickShouCang()
    {
        // The label "收藏" opens the location picker for the current product. Any other label sends
        // a request to the server using the product id and user_collect_id. On reply, the request
        // restores the label and color, re-lays out the group and reloads panelKanTu2.
        if (btnShouCang.GetComponent<Text>().text == "收藏")
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.textTitle.text = "请选择收藏的位置";
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.nowDescriptionOfAProduct = nowDescriptionOfAProduct;
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelShouCang.Init();

        }
        else
        {
            StartCoroutine(ASingletonObject<NetProbably>.Instance.ShouCang(ASingletonObject<UserInfo>.Instance.accessToken,
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.ShouCangDuiYingGuanXi(null), nowDescriptionOfAProduct.id.ToString(),
                nowDescriptionOfAProduct.user_collect_id.ToString(), s =>
                {
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(s, null, null, null, true);
                    btnShouCang.targetGraphic.color = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.shouCang;
                    btnShouCang.GetComponent<Text>().text = "收藏";
                    SArrayGroup();
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.Init(null, null);
                }));
        }

    }

    /// <summary>
    /// btnShouCang's object name is read as an index into panelKanTu2's item list, and the collect
    /// state of that item is copied into the current product. For example, name "3" reads child 3.
    /// A non-numeric name leaves the state untouched.
    /// </summary>
    public void SetShouCang()
    {
        int i;
        if (int.TryParse(btnShouCang.name, out i))
        {
            OneMuLuItem oneMuLuItem = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.AScrollToInsPrefabItem.GetChild(i).GetComponent<OneMuLuItem>();
            nowDescriptionOfAProduct.is_collect = oneMuLuItem.nowDescriptionOfAProduct.is_collect;
            nowDescriptionOfAProduct.user_collect_id = oneMuLuItem.nowDescriptionOfAProduct.user_collect_id;
        }
    }

    /// <summary>
    /// Unity cannot start a coroutine on an inactive object, so the re-layout is skipped while the
    /// panel is hidden.
    /// </summary>
    public void SArrayGroup()
    {
        if (gameObject.activeSelf)
        {
            StartCoroutine(ArrayGroup());
        }
    }

    public IEnumerator ArrayGroup()//通过开关排序
    {
        // Waits for a fixed update, then switches the group off and on, so that its layout
        // components rebuild with the buttons that are currently active.
        yield return new WaitForFixedUpdate();
        group.SetActive(false);
        group.SetActive(true);
    }

    public void GetDownUrl(Action action = null)
    {
        // Server decision tree. Code 1 with pay_status 0 leads to a payment, a purchase prompt or
        // a member quota confirm. Code 1 with any other pay_status goes straight to panelZhiFuOK.
        // A non-1 code whose message contains "上限" offers an upgrade or a single purchase. Any
        // other error goes to BackCodeParse. action is forwarded only to panelZhiFu.Init.
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetDownUrl(ASingletonObject<UserInfo>.Instance.accessToken, nowDescriptionOfAProduct.id.ToString(), ocpzfdfh =>
        {
            if (ocpzfdfh.code == 1)
            {
                if (ocpzfdfh.data.pay_status == 0)
                {
                    if (ocpzfdfh.data.vip_status == "hidden")
                    {
                        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.Init(ocpzfdfh.data, action);
                    }
                    else
                    {
                        // A product flagged is_vip1_down 1 opened by a 普通VIP user gets a fetched
                        // prompt text with "购买" and "不购买" choices before payment.
                        if (nowDescriptionOfAProduct.is_vip1_down == 1 && ASingletonObject<UserInfo>.Instance.vipType == VipType.普通VIP)
                        {
                            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("当普通VIP点击超级VIP的产品的下载源文件按钮时提示的内容", ogadb =>
                            {
                                ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.OnShow(ogadb.data.title,
                                    () =>
                                    {
                                        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.Init(ocpzfdfh.data, action);
                                    }, null, "购买", "不购买", false);
                            }));
                        }
                        else
                        {
                            if (ocpzfdfh.data.vip_status == "vip1" || ocpzfdfh.data.vip_status == "vip2")
                            {
                                ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.textTiShiButtom.text = "请问本次要下载吗?";
                                // A daily limit of 0 means the quota is monthly. With
                                // load_max_num_month 30 and useMonthNum 12 the message shows 12
                                // used and 18 left. Otherwise, a daily limit of 5 with useDayNum 2
                                // shows 2 used and 3 left. Confirming records the download and
                                // then opens panelZhiFuOK with the result.
                                ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.OnShow(
                                    ocpzfdfh.data.vip.load_max_num_day == 0 ? string.Format("您本月已经下载{0}次了!\n", ocpzfdfh.data.vip.useMonthNum) + string.Format("您本月还可以下载{0}次", (ocpzfdfh.data.vip.load_max_num_month - ocpzfdfh.data.vip.useMonthNum)) :
                                    string.Format("您今天已下载{0}次了!\n", ocpzfdfh.data.vip.useDayNum) + string.Format("您今天还可以下载{0}次", (ocpzfdfh.data.vip.load_max_num_day - ocpzfdfh.data.vip.useDayNum)),
                                    () =>
                                    {
                                        StartCoroutine(ASingletonObject<NetProbably>.Instance.HuiYuanDownJiLu(ASingletonObject<UserInfo>.Instance.accessToken, ASingletonObject<UserInfo>.Instance.userData.channel, nowDescriptionOfAProduct.id.ToString(), ASingletonObject<UserInfo>.Instance.userId, b =>
                                        {
                                        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFuOK.Init(b.data);
                                    }));
                                }, null, null, null, false);
                            }
                            else
                            {
                                Debug.LogError(ocpzfdfh.data.vip_status + "!!!!!!!!!!");
                            }
                        }
                    }
                }
                else
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFuOK.Init(ocpzfdfh.data);
                }
            }
            else
            {
                if (ocpzfdfh.msg.Contains("上限"))
                {
                    // Month members are offered a year membership, year members a single purchase.
                    // Any other membership type gets no prompt.
                    if (ASingletonObject<UserInfo>.Instance.vipTimeType == VipTimeType.月会员)
                    {
                        UnityAction action2 = () =>
                        {
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.openType = OnPanelOpenVipOpwnType.CiShuMaiNian;
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.ShowOpenVip();
                            ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide();
                        };
                        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(ocpzfdfh.msg, "开通年会员继续下载", action2, action2, true);
                    }
                    else if (ASingletonObject<UserInfo>.Instance.vipTimeType == VipTimeType.年会员)
                    {
                        UnityAction action1 = () =>
                        {
                            ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFu.Init(ocpzfdfh.data, action);
                            ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide();
                        };
                        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi(ocpzfdfh.msg, "单独购买此套方案", action1, action1, true);
                    }
                }
                else
                {
                    ASingletonObject<NetProbably>.Instance.BackCodeParse(ocpzfdfh.code.ToString(), ocpzfdfh.msg);
                }
            }
        }));
    }


    public void IsBenDiXiaZaiBtn()
    {
    }

    /// <summary>
    /// Moves the arrows and the strip into the full-screen panel, or back into this panel. Zero
    /// offsets make the strip's edges sit on its anchors. On return, anchorMax is restored per
    /// device before reparenting. The strip's scale is set to one at the end in both directions,
    /// and the show/hide toggle is visible only in full screen.
    /// </summary>
    public void OnQuanPing(bool isQuanPing)
    {
        if (isQuanPing)
        {
            btnLeft.transform.SetParent(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTuQuanPing.transform);
            btnRight.transform.SetParent(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTuQuanPing.transform);
            scrollButtom.transform.SetParent(ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTuQuanPing.transform);
            if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.gameObject.activeSelf)
            {
                scrollButtom.transform.localScale = Vector3.one;
            }
            scrollButtom.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            scrollButtom.GetComponent<RectTransform>().offsetMax = Vector2.zero;

            btnDownUp.GetComponent<DisplayUGUI>()._defaultTexture = texYinCang;
        }
        else
        {
            switch (ASingletonObject<DeviceModel>.Instance.deviceModelType)
            {
                case DeviceModelType.Default:
                    scrollButtom.GetComponent<RectTransform>().anchorMax = new Vector2(0.94f, 0.094f);
                    break;
                case DeviceModelType.IPhoneX:
                case DeviceModelType.IPhoneXsMax:
                    scrollButtom.GetComponent<RectTransform>().anchorMax = new Vector2(0.94f, 0.15f);
                    break;
                default:
                    break;
            }
            btnLeft.transform.SetParent(bigImage.transform.parent);
            btnRight.transform.SetParent(bigImage.transform.parent);
            scrollButtom.transform.SetParent(transform.GetChild(0));
            scrollButtom.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.gameObject.activeSelf)
            {
                scrollButtom.transform.localScale = Vector3.one;
            }
            scrollButtom.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        }

        scrollButtom.transform.localScale = Vector3.one;
        btnDownUp.gameObject.SetActive(isQuanPing);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTuQuanPing.gameObject.SetActive(isQuanPing);
    }

    public void JumpPage(int index)
    {
        // Detaches any media player from both displays and gives them the same thumbnail texture,
        // so switching to full screen keeps the current picture. index must be a valid child of
        // the strip.
        bigImage._mediaPlayer = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTuQuanPing.display._mediaPlayer = null;
        nowImage = index;
        bigImage._defaultTexture = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTuQuanPing.display._defaultTexture = scrollButtom.content.GetChild(index).GetComponent<DisplayUGUI>()._defaultTexture;
    }

    public void ShowImage(DescriptionOfAProduct _data)
    {
        nowOneImageOrVideoUrls.Clear();
        nowDescriptionOfAProduct = _data;
        // In related mode the related button is hidden. Otherwise it is shown only when the
        // product has at least one video, and it is labeled for videos.
        if (isShowXiangGuan)
        {
            SetShowBtnXiangGuan(!isShowXiangGuan);
        }
        else
        {
            SetShowBtnXiangGuan(nowDescriptionOfAProduct.video != null && nowDescriptionOfAProduct.video.Count != 0);
            btnXiangGuan.GetComponent<Text>().text = "相关视频";
        }
        // The collect state is synced from the list item before the images are built.
        SetShouCang();

        for (int i = 0; i < _data.images.Count; i++)
        {
            nowOneImageOrVideoUrls.Add(new OneImageOrVideoUrl { url = _data.images[i] });
        }
        ShowImage(nowOneImageOrVideoUrls);
    }

    public void ShowImage(List<OneImageOrVideoUrl> items, bool isGet = true, string urlTitle = null)
    {
        // In local mode the first entry with a fileUrl is treated as the related video. Its path
        // is stored and the entry is removed, so it gets no thumbnail. Breaking right after Remove
        // keeps the loop index valid.
        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi)
        {
            for (int i = 0; i < items.Count; i++)
            {
                if (!string.IsNullOrEmpty(items[i].fileUrl))
                {
                    if (this.transform.GetChild(0).localScale == Vector3.one)
                    {
                        SetShowBtnXiangGuan(true);
                    }
                    localXiangGuanShiPin = items[i].fileUrl;
                    items.Remove(items[i]);
                    break;
                }
            }
        }

        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.nowKanDe == "婚礼设计图库")
        {
            if ((int)ASingletonObject<UserInfo>.Instance.softwareVersion == 0)
            {
                btnDownShiGong.gameObject.SetActive(string.IsNullOrEmpty(urlTitle));
            }
            else
            {
                btnDownShiGong.gameObject.SetActive(!ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi);
            }
            btnDownShiGong.targetGraphic.gameObject.SetActive(!ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi);
        }

        // Thumbnails are appended after any existing children, so child i matches item i only when
        // the strip was empty before this call.
        allPage = items.Count;
        for (int i = 0; i < items.Count; i++)
        {
            int ii = i;
            items[ii].objImage = Instantiate(prefabSamallImg, scrollButtom.content);
            switch (ASingletonObject<DeviceModel>.Instance.deviceModelType)
            {
                case DeviceModelType.Default:
                    if (smallButtomY == 0)
                    {
                        // sizeDelta is negative for a stretched content rect, so the absolute
                        // value is taken. A height of -80 gives 80 by 80 thumbnails.
                        smallButtomY = Mathf.Abs(scrollButtom.content.sizeDelta.y);
                    }
                    items[ii].objImage.GetComponent<RectTransform>().sizeDelta = new Vector2(smallButtomY, smallButtomY);
                    break;
                case DeviceModelType.IPhoneX:
                case DeviceModelType.IPhoneXsMax:
                    items[ii].objImage.GetComponent<RectTransform>().sizeDelta = Vector2.one * 90;
                    break;
                default:
                    break;
            }

            // Only entries without a fileUrl get a click handler. ii is copied per iteration so
            // each lambda jumps to its own page.
            if (string.IsNullOrEmpty(items[ii].fileUrl))
            {
                items[ii].objImage.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTuQuanPing.content.localScale = Vector3.one;
                    JumpPage(ii);
                });
            }
        }
        StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownImgs(items, isGet, i =>
        {
            // Index 0 is the first thumbnail reported by the download. Clicking it puts that
            // picture into the big image.
            if (i == 0)
            {
                scrollButtom.content.GetChild(i).GetComponent<Button>().onClick.Invoke();
            }
        }, urlTitle));
    }

    public override void Hide()
    {
        // In related mode the player panel stays where it is, and the panel goes back to the video
        // instead of closing. The close label is restored, the thumbnails are cleared, collecting
        // is re-offered only online, and the flag is reset.
        if (!isShowXiangGuan)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.SetParent(ASingletonObject<CanvasSpaceOverlay>.Instance.transform);
        }
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelVIP.gameObject.SetActive(false);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFuOK.Hide();
        if (isShowXiangGuan)
        {
            panelVideo3.transform.localScale = Vector3.one;
            btnDownShiGong.GetComponentInChildren<Text>().text = "保存到手机";
            btnClose.GetComponentInChildren<Text>().text = " 返回上一页";
            OnBackXiangGuan(!ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi);
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.OnEnable();
            SetShowBtnXiangGuan(true);
            isShowXiangGuan = false;
            if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi)
            {
                SetShowBtnXiangGuan(true);
            }
        }
        else
        {
            base.Hide();
        }
    }

    /// <summary>
    /// Restores the buttons that OnShowSmallImage hid, and clears the thumbnail strip so the next
    /// ShowImage starts child indexes at 0.
    /// </summary>
    public void OnBackXiangGuan(bool isShowShouCang=true)
    {
        btnDing.targetGraphic.gameObject.SetActive(true);
        btnDing.gameObject.SetActive(true);
        btnShouCang.targetGraphic.gameObject.SetActive(isShowShouCang);
        btnShouCang.gameObject.SetActive(isShowShouCang);
        btnGoHome.gameObject.SetActive(true);

        scrollButtom.content.DestroyChinds(0);
    }

    /// <summary>
    /// Resets the panel for its next opening. It drops the list, the textures, the local video path
    /// and the related flag. If panelLiCheng is active, nowItem is kept and that panel is restored;
    /// otherwise nowItem is cleared. The group is collapsed to x scale 0, which matches the closed
    /// state the toggle expects.
    /// </summary>
    public void OnDisable()
    {
        nowOneImageOrVideoUrls.Clear();

        btnDownShiGongObj.SetActive(true);
        bigImage._mediaPlayer = null;
        bigImage._defaultTexture = null;

        localXiangGuanShiPin = string.Empty;
        isShowXiangGuan = false;
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        if (ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.gameObject.activeSelf)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.OpenAllObjs();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.CloseClear(true);
        }
        else
        {
            nowItem = null;
        }
        OnBackXiangGuan(true);

        btnClose.gameObject.SetActive(true);
        btnClose.GetComponentInChildren<Text>().text = " 返回上一页";

        btnClose2.gameObject.SetActive(false);

        SetShowBtnXiangGuan(false);

        group.transform.localScale = new Vector3(0, 1, 1);
        OnePointerEnterTiShi.CloseAll();
        panelVideo3.Hide();
    }

    #endregion
}
