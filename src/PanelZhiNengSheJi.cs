/*
 * Drives a step-by-step quick design panel with one button per step (stage, T-stage, backgrounds,
 * road guides, tables, lighting and so on); a step counts as active when its first child, the
 * selection marker, is active. Enabling the panel copies the chosen scene's small keys and ids
 * onto the step buttons, then clicks the first step that scene names. Each step click clears every
 * marker, sets its own, and shows the color and quantity buttons based on the objects
 * DealWithTheQuickSet holds for that step. The up and down buttons move the marker to the
 * neighbouring step. The generate button fetches the chosen scene type over the network and hands
 * off to the 3D experience panel, while closing stops the scene recording and hides the panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Coffee.UIExtensions;
using RenderHeads.Media.AVProVideo;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static DesignSceneManager;

/// <summary>
/// Awake requests the lead-table model, OnEnable selects a starting step, Start wires the buttons,
/// and OnDisable undoes the visual changes from OnEnable; all scene data is read from
/// CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.
/// </summary>
public class PanelZhiNengSheJi : APanelUniversal
{
    //上一部分  下一部分
    public Button btnUp, btnDown;

    /// <summary>
    /// Runs SetXuanRanShengCheng when clicked.
    /// </summary>
    public Button btnShengCheng;
    public Button btnShengChengShiPin;
    /// <summary>
    /// Step buttons in display order. Most methods read the selection marker as child 0, but
    /// GetSelectBtnName looks up the child named onSelectShow, so both must be the same object.
    /// SetBuZhouShow and GetNextActiveButton index this array with positions from
    /// GetChooseedBuZhouList, so both must list the twelve steps in the same order.
    /// </summary>
    public Button[] listBtnSheJiBuZhou;

    public Button btnWuTai;             //舞台按钮
    public Button btnTTai;              //T台按钮
    public Button btnZhuBeiJing;        //主背景按钮
    public Button btnLuYin;             //路引按钮
    public Button btnZhuoYi;             //桌椅按钮
    public Button btnZhuoHua;           //桌花按钮
    public Button btnJiaoJieQu;         //交接区按钮
    public Button btnDiaoDing;          //吊顶按钮
    public Button btnCeMianDengGuang;   //侧面灯光按钮
    public Button btnWuTaiDengGuang;    //舞台灯光按钮
    public Button btnZhuBeiJingHua;     //主背景_花按钮
    public Button btnLuYinHua;          //路引_花按钮

    /// <summary>
    /// Hidden while this panel is enabled and shown again in OnDisable.
    /// </summary>
    public GameObject panelLeft;    //左侧面板
    public DisplayUGUI texSelect;   //图片
    public Button btnColor;         //改变颜色
    public Button btnSelectNum;     //选择数量
    public GameObject panelSelectNum;      //选择数量
    public GameObject panelChangeColor;    //改变颜色
    public PreviewMove previewMove;     //滑动

    public GameObject lab;
    public GameObject wutaifenlei;
    public GameObject ttaifenlei;
    public GameObject beijingfenlei;
    public GameObject beijinghuafenlei;
    public GameObject luyinfenlei;
    public GameObject luyinhuafenlei;
    public GameObject zhuohuafenlei;
    public GameObject dengguangfenlei;

    /// <summary>
    /// Reassigned as the preview's default texture each time the panel is disabled.
    /// </summary>
    public Texture texHui;                  //灰色图片
    /// <summary>
    /// Every child of this transform is re-activated in OnDisable.
    /// </summary>
    public Transform buZhouParent;

    public Unmask unmask;                                       //遮罩
    public Button btnFanHuiZhanShi;                             //返回展示
    private static Action<OneChanPin> getQianDaoZhuoQuickSet;     //创建前导桌回调
    static Dictionary<string, int> keyToNub; //存储key对应的序号
    static Action<OnGetAItemDataBack> onGetAItemEnd;            //获取场景回调

    /// <summary>
    /// The model only reaches DealWithTheQuickSet._qiandaozhuo when the callback runs, which can be
    /// after Awake has returned.
    /// </summary>
    public void Awake()
    {
        //快速设计获取前导桌的预设体
        AllDats.Self.GetMoXingLieBiaoByFileNamei(null, "zy_zx8_jxzz", (oc) =>
        {
            DealWithTheQuickSet.Self._qiandaozhuo = oc;
        });
    }

    /// <summary>
    /// Selecting the stage step first means a marker is active from the start. SetBuZhouShow may
    /// then move it to the first step the chosen scene names; if the scene names none, stage stays
    /// selected.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        // Cleared again in OnDisable, which also checks that TopUI still exists.
        TopUI.Self.isQuickSet = true;
        SetBuZhouInit(btnWuTai.gameObject);
        panelLeft.SetActive(false);
        StartCoroutine(SetBuZhouShow());
    }

    public override void Start()
    {
        base.Start();
        // Listeners are added once per instance here, while OnEnable runs on every show, so
        // repeated showing does not duplicate them.
        btnClose.onClick.AddListener(CloseZhiNengSheJi);

        btnUp.onClick.AddListener(GetUp);
        btnDown.onClick.AddListener(GetDown);

        // In this class the color, quantity and video-generate buttons get only CanvasDesign's VIP
        // check as a listener.
        btnColor.onClick.AddListener(ASingletonObject<CanvasDesign>.Instance.IsVipFunction);
        btnSelectNum.onClick.AddListener(ASingletonObject<CanvasDesign>.Instance.IsVipFunction);

        btnShengCheng.onClick.AddListener(SetXuanRanShengCheng);
        btnShengChengShiPin.onClick.AddListener(ASingletonObject<CanvasDesign>.Instance.IsVipFunction);

        // Each step button makes itself the only marked step. SetBuZhouShow changes steps by
        // invoking onClick, so these listeners also run for those changes.
        btnWuTai.onClick.AddListener(() => { SetBuZhouInit(btnWuTai.gameObject); });
        btnTTai.onClick.AddListener(() => { SetBuZhouInit(btnTTai.gameObject); });
        btnZhuBeiJing.onClick.AddListener(() => { SetBuZhouInit(btnZhuBeiJing.gameObject); });
        btnZhuBeiJingHua.onClick.AddListener(() => { SetBuZhouInit(btnZhuBeiJingHua.gameObject); });
        btnLuYin.onClick.AddListener(() => { SetBuZhouInit(btnLuYin.gameObject); });
        btnLuYinHua.onClick.AddListener(() => { SetBuZhouInit(btnLuYinHua.gameObject); });
        btnZhuoYi.onClick.AddListener(() => { SetBuZhouInit(btnZhuoYi.gameObject); });
        btnZhuoHua.onClick.AddListener(() => { SetBuZhouInit(btnZhuoHua.gameObject); });
        btnJiaoJieQu.onClick.AddListener(() => { SetBuZhouInit(btnJiaoJieQu.gameObject); });
        btnDiaoDing.onClick.AddListener(() => { SetBuZhouInit(btnDiaoDing.gameObject); });
        btnCeMianDengGuang.onClick.AddListener(() => { SetBuZhouInit(btnCeMianDengGuang.gameObject); });
        btnWuTaiDengGuang.onClick.AddListener(() => { SetBuZhouInit(btnWuTaiDengGuang.gameObject); });

        btnFanHuiZhanShi.onClick.AddListener(ASingletonObject<CanvasDesign>.Instance.ToMainScene);    //返回主场景
    }

    /// <summary>
    /// 获取可以进行操作的按钮名称
    /// </summary>
    /// <returns></returns>
    public string GetCanSelectName()
    {
        // The label text of the active step chooses which of the chosen scene's name fields to
        // return.
        string str = GetSelectBtnName();
        // Labels must match these case strings exactly. A null label (no marker active) or any
        // other text throws; for example, a null label gives the message "!!!!!!".
        switch (str)
        {
            case "舞台":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiName;
            case "T台":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.tiTaiName;
            case "背景":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingName;
            case "背景花":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingHuaName;
            case "路引":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinName;
            case "路引花":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinHuaName;
            case "桌椅":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.zhuoYiName;
            case "桌花":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.zhuoHuaName;
            case "交接区":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.jiaoJieQuName;
            case "吊顶":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.diaoDingName;
            case "侧面灯光":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.ceMianDengGuangName;
            case "舞台灯光":
                return CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiDengGuangName;

            default:
                throw new Exception(str+ "!!!!!!");
        }
    }

    /// <summary>
    /// 获取选中的按钮
    /// </summary>
    /// <returns></returns>
    public string GetSelectBtnName()
    {
        // Returns the first step whose onSelectShow child is active. The label comes from the
        // TextMeshProUGUI on the button object itself; the result is null when no marker is
        // active.
        for (int i = 0; i < listBtnSheJiBuZhou.Length; i++)
        {
            if (listBtnSheJiBuZhou[i].transform.Find("onSelectShow").gameObject.activeSelf)
            {
                return listBtnSheJiBuZhou[i].GetComponent<TextMeshProUGUI>().text;
            }
        }
        return null;
    }

    /// <summary>
    /// 渲染生成
    /// </summary>
    public void SetXuanRanShengCheng()
    {
        // The request key is "and," followed by the chosen scene's type name. Everything in the
        // callback runs only after the response arrives, and the scene URL it loads comes from
        // that response's data.
        StartCoroutine(NetProbably.Instance.GetAItem("and,"+ CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.typeName, (ogadb) =>
        {
            // Switches the design scene back to main and hides the guide, particles and
            // design-only buttons before the 3D panel starts loading.
            ASingletonObject<DesignSceneManager>.Instance.ToMain(true);
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignGuide.Hide();
            ASingletonObject<CanvasSpaceCamera>.Instance.panelLoad3DShow2.Show();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.SetShow3D();
            ASingletonObject<ParticleHua>.Instance.Hide();

            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.btnMusic.gameObject.SetActive(false);
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.btnCeBian.gameObject.SetActive(false);   //关闭侧边按钮

            // The design-scene flag and the hidden close and roam buttons are set before
            // SLoadOneScene3D is called.
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.isDesignScene = true;
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.onExperienceDesignShow.SetActive(true);

            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.btnClose.gameObject.SetActive(false);
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.btnManYou.gameObject.SetActive(false);

            ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.SLoadOneScene3D(ogadb.data.url);
            // The skybox change is requested right after the load is started, not after it
            // finishes.
            ASingletonObject<SceneSwitch>.Instance.OnSceneSwitchChangeSkyBox();
        }));
    }

    /// <summary>
    /// 关闭智能设计
    /// </summary>
    public void CloseZhiNengSheJi()
    {
        // Uses the first SceneEmissionRecord found among loaded objects. It is stopped and its
        // transition is run before UIRight's state is cleared, memory is freed, and the guide and
        // this panel are hidden.
        var scene = FindObjectOfType<SceneEmissionRecord>();
        scene.StopDo();
        scene.ZhuanChang();
        UIRight.Self.state = false;
        ASingletonObject<GameManager>.Instance.ImmediatelyCleanMemory();
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignGuide.Hide();
        Hide();
    }

    /// <summary>
    /// 上一部分按钮
    /// </summary>
    public void GetUp()
    {
        // 0 is the first index, from which there is no earlier step.
        UpDown("up",0);
    }

    /// <summary>
    /// 下一部分按钮
    /// </summary>
    public void GetDown()
    {
        // The last index is passed because there is no later step beyond it.
        UpDown("down", listBtnSheJiBuZhou.Length-1);
    }

    /// <summary>
    /// Moves the marker by one step. maximin is the boundary index that cannot move further. The
    /// first active marker not at that boundary is hidden, the neighbour's marker is shown, and its
    /// UISelectType.OnClick runs, then the method returns. With twelve steps, a marker on index 3
    /// moved down goes to index 4; a marker on index 11 moved down matches nothing, so nothing
    /// changes.
    /// </summary>
    public void UpDown(string str,int maximin)
    {
        for (int i = 0; i < listBtnSheJiBuZhou.Length; i++)
        {
            // With a single active marker, skipping the boundary index keeps i - 1 and i + 1
            // inside the array.
            if (listBtnSheJiBuZhou[i].transform.GetChild(0).gameObject.activeSelf && i!= maximin)
            {
                listBtnSheJiBuZhou[i].transform.GetChild(0).gameObject.SetActive(false);
                switch (str)
                {
                    case "up":
                        listBtnSheJiBuZhou[i - 1].transform.GetChild(0).gameObject.SetActive(true);
                        listBtnSheJiBuZhou[i - 1].GetComponent<UISelectType>().OnClick();
                        break;
                    case "down":
                        listBtnSheJiBuZhou[i + 1].transform.GetChild(0).gameObject.SetActive(true);
                        listBtnSheJiBuZhou[i + 1].GetComponent<UISelectType>().OnClick();
                        break;
                    default:
                        Debug.LogError("!!!");
                        break;
                }
                return;
            }
        }
    }

    /// <summary>
    /// Makes btn the only step whose child 0 is active, then refreshes the option buttons for that
    /// step. btn is expected to be one of listBtnSheJiBuZhou so that exactly one step stays marked.
    /// </summary>
    public void SetBuZhouInit(GameObject btn)
    {
        for (int i = 0; i < listBtnSheJiBuZhou.Length; i++)
        {
            listBtnSheJiBuZhou[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        btn.transform.GetChild(0).gameObject.SetActive(true);

        SetBtnColorAndBtnSelectNum();
    }

    //展示界面    //隐藏界面
    public void CloseAllType()
    {
        // Shows lab and hides each category panel.
        lab.SetActive(true);
        wutaifenlei.SetActive(false);
        ttaifenlei.SetActive(false);
        beijingfenlei.SetActive(false);
        beijinghuafenlei.SetActive(false);
        luyinfenlei.SetActive(false);
        luyinhuafenlei.SetActive(false);
        zhuohuafenlei.SetActive(false);
        dengguangfenlei.SetActive(false);
    }

    /// <summary>
    /// Option buttons follow the first object in the active step's list. A null or empty list
    /// leaves both buttons as they were, but the coroutine below still runs and re-evaluates their
    /// shared parent.
    /// </summary>
    public void SetBtnColorAndBtnSelectNum()
    {
        List<GameObject> listObj = GetObject();
        if (listObj != null)
        {
            if (listObj.Count > 0)
            {
                // The color button shows only when that object has at least one ColorTag anywhere
                // beneath it.
                var colortag = listObj[0].GetComponentsInChildren<ColorTag>();    //获取子集ColorTag
                btnColor.gameObject.SetActive(!colortag.Length.Equals(0));
                // Road and light types may show the quantity button; other types hide it.
                switch (listObj[0].GetComponent<ObjectData>().type)
                {
                    case ObjectData.MeshType.Road:
                    case ObjectData.MeshType.Road_China:
                        btnSelectNum.gameObject.SetActive(true);
                        break;
                    case ObjectData.MeshType.Light:
                        // Light objects show the quantity button on every light step except stage
                        // lighting. For example, it is shown on the side-light step and hidden on
                        // the stage-light step.
                        btnSelectNum.gameObject.SetActive(btnWuTaiDengGuang.transform.GetChild(0).gameObject.activeSelf == true ? false : true);       //显示选择数量
                        break;
                    default:
                        btnSelectNum.gameObject.SetActive(false);
                        break;
                }
            }
        }
        StartCoroutine(SetTuAndBtnColorAndBtnShuLiang());
    }

    public IEnumerator SetTuAndBtnColorAndBtnShuLiang()
    {
        // Runs one frame later so it sees the active states set by SetBtnColorAndBtnSelectNum. The
        // shared parent is shown if either option button is visible.
        yield return new WaitForEndOfFrame();
        btnColor.transform.parent.gameObject.SetActive(btnColor.gameObject.activeSelf || btnSelectNum.gameObject.activeSelf);
    }

    /// <summary>
    /// 获取按钮所对应的list
    /// </summary>
    public List<GameObject> GetObject()
    {
        // Markers are checked in a fixed priority order: stage, T-stage, tables, table flowers,
        // background, road guide, ceiling, side light, stage light, background flowers, road
        // flowers. The first active one decides the list, so the result does not depend on the
        // loop index.
        for (int i = 0; i < listBtnSheJiBuZhou.Length; i++)
        {
            if (btnWuTai.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listwutai;
            }

            if (btnTTai.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listttai;
            }

            if (btnZhuoYi.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listtable;
            }

            if (btnZhuoHua.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listzhuohua;
            }

            if (btnZhuBeiJing.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listbg;
            }

            if (btnLuYin.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listRoad;
            }

            if (btnDiaoDing.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listdiaoding;
            }

            if (btnCeMianDengGuang.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listdengguang;
            }

            if (btnWuTaiDengGuang.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listwutaidengguang;
            }

            if (btnZhuBeiJingHua.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listbgFlower;
            }

            if (btnLuYinHua.transform.GetChild(0).gameObject.activeSelf)
            {
                return DealWithTheQuickSet.Self.listRoadFlower;
            }
        }
        // Null when no step marker is active, or when only the handover-area marker is.
        // SetBtnColorAndBtnSelectNum then leaves both option buttons as they were.
        return null;
    }

    /// <summary>
    /// 显示当前的位置
    /// </summary>
    public IEnumerator SetBuZhouShow()
    {
        // Small keys and ids are applied before any step is clicked, so the clicked button already
        // carries them.
        SetListBtnSheJiBuZhouSmallKey();
        var list = GetChooseedBuZhouList();
        for (int i = 0; i < list.Count; i++)
        {
            // Only the first step with a non-empty name is clicked, at the end of the frame. For
            // example, with the stage and T-stage names empty and a background name set, index 2
            // is chosen and the background button's onClick listeners run, including SetBuZhouInit
            // from Start. If every name is empty, nothing is clicked.
            if (!string.IsNullOrEmpty(list[i]))
            {
                yield return new WaitForEndOfFrame();
                listBtnSheJiBuZhou[i].onClick.Invoke();
                break;
            }
        }
    }

    /// <summary>
    /// Finds the active step and returns the first later step that the chosen scene names. For
    /// example, with index 2 active, indexes 3 and 4 empty and index 5 named, it returns the button
    /// at 5. It returns null when no marker is active, when the active step is last, or when no
    /// later step is named.
    /// </summary>
    public Button GetNextActiveButton()
    {
        for (int i = 0; i < listBtnSheJiBuZhou.Length; i++)
        {
            if (listBtnSheJiBuZhou[i].transform.GetChild(0).gameObject.activeSelf)
            {
                var list = GetChooseedBuZhouList();
                if (i != listBtnSheJiBuZhou.Length - 1)
                {
                    for (var j = i + 1; j < listBtnSheJiBuZhou.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(list[j]))
                        {
                            return listBtnSheJiBuZhou[j];
                        }
                    }
                }
                break;
            }
        }
        return null;
    }

    public List<string> GetChooseedBuZhouList()
    {
        // Builds a new list of the twelve per-step names from the chosen scene on every call, in
        // the order the step buttons must follow. Callers treat a null or empty entry as a step
        // with nothing to show.
        return new List<string>
        {
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.tiTaiName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingHuaName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinHuaName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.zhuoYiName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.zhuoHuaName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.jiaoJieQuName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.diaoDingName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.ceMianDengGuangName,
            CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiDengGuangName
        };
    }

    /// <summary>
    /// 设置默认数据  主要是smallkey
    /// </summary>
    public void SetListBtnSheJiBuZhouSmallKey()
    {
        // Nine step buttons are handled; tables, handover area and ceiling are not. For each one,
        // a non-empty small key from the chosen scene is copied onto its OneGetDatsButton, then
        // oneId and twoId are looked up from the button's own key plus that small key. An empty
        // key leaves the button's previous small key and ids untouched.
        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiSmallKey))
        {
            var oneGetDatsButton = btnWuTai.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.tTaiSmallKey))
        {
            var oneGetDatsButton = btnTTai.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.tTaiSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingSmallKey))
        {
            var oneGetDatsButton = btnZhuBeiJing.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingHuaSmallKey))
        {
            var oneGetDatsButton = btnZhuBeiJingHua.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.beiJingHuaSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinSmallKey))
        {
            var oneGetDatsButton = btnLuYin.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinHuaSmallKey))
        {
            var oneGetDatsButton = btnLuYinHua.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.luYinHuaSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.zhuoHuaSmallKey))
        {
            var oneGetDatsButton = btnZhuoHua.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.zhuoHuaSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.ceMianDengGuangSmallKey))
        {
            var oneGetDatsButton = btnCeMianDengGuang.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.ceMianDengGuangSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }

        if (!string.IsNullOrEmpty(CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiDengGuangSmallKey))
        {
            var oneGetDatsButton = btnWuTaiDengGuang.GetComponent<OneGetDatsButton>();
            oneGetDatsButton.smallKey = CanvasSpaceOverlay.Instance.panelChooseDesign.selectedScene.wuTaiDengGuangSmallKey;
            var bb = ASingletonObject<CanvasDesign>.Instance.GetOneGetDatsButton(oneGetDatsButton.key, oneGetDatsButton.smallKey);
            oneGetDatsButton.oneId = bb.oneId;
            oneGetDatsButton.twoId = bb.twoId;
        }
    }

    public void OnDisable()
    {
        // Restores the grey placeholder on the preview so the next showing does not start with the
        // last selection's image.
        texSelect._defaultTexture = texHui;
        // Unity's object check skips TopUI and panelLeft when they are null or already destroyed,
        // which can happen when OnDisable runs during teardown.
        if (TopUI.Self)
        {
            TopUI.Self.isQuickSet = false;
        }
        if (panelLeft)
        {
            panelLeft.SetActive(true);
        }
        // Re-activates every step container child, whatever state it was left in while the panel
        // was shown.
        for (int i = 0; i < buZhouParent.childCount; i++)
        {
            buZhouParent.GetChild(i).gameObject.SetActive(true);
        }
    }
}
