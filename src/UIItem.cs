/*
 * Drives one entry of a catalogue list. Init, or its InitItemi and InitScenei wrappers, binds a
 * OneChanPin, marks collected items and downloads the thumbnail. The item's Button then creates a
 * scene or object through ObjManager, or in quick-set mode swaps a QuickSet slot. mode picks the
 * action: 0 scene, 1 single product, 2 saved file, 6 local model. An imgVip child blocks clicks,
 * and normal creation is gated by BrushManager's bool_CanContinue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// UI物体。
/// </summary>
public class UIItem : MonoBehaviour
{
    /// <summary>
    /// UI背景图。
    /// </summary>
    public DisplayUGUI texture;
    /// <summary>
    /// UI文字描述。
    /// </summary>
    public Text label;
    /// <summary>
    /// 快速设计点选件。
    /// </summary>
    public GameObject target;

    /// <summary>
    /// 签到区产品。
    /// </summary>
    public OneChanPin qiandaoqu;

    /// <summary>
    /// 场外区产品。
    /// </summary>
    public OneChanPin changwaiqu;

    /// <summary>
    /// 模式。
    /// </summary>
    public int mode = 0;

    /// <summary>
    /// Quick-set button; InitItemi shows or hides it, and clicking it runs
    /// OnClickBtnShowWhenQuickSet.
    /// </summary>
    public Button btn_showWhenQuickSet1;

    /// <summary>
    /// 模型类型。
    /// </summary>
    public ObjectData.MeshType meshtype;

    // 收藏与删除按钮
    public GameObject go_btn_delete;
    public GameObject go_btn_collect;

    // 场景是否可快速设计
    public bool isSceneCanQuickSet;

    /// <summary>
    /// Product bound by Init; SetShow and every click path read it.
    /// </summary>
    public OneChanPin chanPin;

    /// <summary>
    /// Wires the item's own Button to OnCreateGameObject and the optional quick-set button to its
    /// handler.
    /// </summary>
    private void Start()
    {
        Button b = GetComponent<Button>();
        if (b)
        {
            b.onClick.AddListener(OnCreateGameObject);
        }

        if (btn_showWhenQuickSet1)
        {
            btn_showWhenQuickSet1.onClick.AddListener(OnClickBtnShowWhenQuickSet);
        }
    }

    public SaveInfo saveInfo;
    public void Init(OneChanPin oneChanPin)
    {
        this.chanPin = oneChanPin;
        // A collected product (is_collect 1) shows the collect marker on the collect button, if
        // one is assigned.
        if (this.chanPin.is_collect.Equals(1))
        {
            IfDoCollection ifdocollection = this.go_btn_collect.GetComponent<IfDoCollection>();
            if (ifdocollection.objCollect!=null)
            {
                ifdocollection.objCollect.SetActive(true);
            }
        }
        StartCoroutine(SetShow());
    }
    /// <summary>
    /// Downloads the product image into the background texture; a null image skips the download.
    /// </summary>
    public IEnumerator SetShow()
    {
        if (this.chanPin.image != null)
        {
            string PreUrl = this.chanPin.image;  // 图片的地址(http://——.jpg)
            // Drops the query string, e.g. "a.jpg?v=2" loads "a.jpg".
            string[] strArray = PreUrl.Split(new char[] { '?' });
            string url = strArray[0];
            // The using block disposes the request once its texture has been assigned.
            using (WWW www = new WWW(url))
            {
                yield return www;
                this.texture.m_Image.texture = www.texture;
            }
        }
        yield return 0;
    }

    /// <summary>
    /// 初始化单品，不销毁组件。
    /// </summary>
    /// <param name="chanPin"></param>
    public void InitItemi(OneChanPin chanPin)
    {
        // Mode 1 makes a click create a single object, or swap a quick-set slot in quick-set mode.
        mode = 1;
        Init(chanPin);
        label.text = chanPin.name;

        // In quick-set mode the button appears for the listed types and for static lights, and
        // other types leave it as it was; outside quick-set mode it is hidden.
        if (TopUI.Self.isQuickSet)
        {
            if (chanPin.ChanPinRemark.type == ObjectData.MeshType.Back_Finished
                || chanPin.ChanPinRemark.type == ObjectData.MeshType.Stage
                || chanPin.ChanPinRemark.type == ObjectData.MeshType.TStage
                || chanPin.ChanPinRemark.type == ObjectData.MeshType.Road
                || chanPin.ChanPinRemark.type == ObjectData.MeshType.Road_China
                       || chanPin.ChanPinRemark.type == ObjectData.MeshType.Table
                       || chanPin.ChanPinRemark.type == ObjectData.MeshType.Flower_Table
                       || chanPin.ChanPinRemark.type == ObjectData.MeshType.Ider_Air
                       || chanPin.ChanPinRemark.type == ObjectData.MeshType.Transtion
                       || chanPin.ChanPinRemark.type == ObjectData.MeshType.Back_FinishedLow)
            {
                btn_showWhenQuickSet1.gameObject.SetActive(true);
            }
            else if (chanPin.ChanPinRemark.type == ObjectData.MeshType.Light
                      && chanPin.ChanPinRemark.lightClass == ObjectData.LightClass.Static)
            {
                btn_showWhenQuickSet1.gameObject.SetActive(true);
            }
        }
        else
        {
            btn_showWhenQuickSet1.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 初始化场景，不销毁组件。
    /// </summary>
    /// <param name="chanPin"></param>
    public void InitScenei(OneChanPin chanPin)
    {
        // Clearing target makes InitQuickSet read the type from the product rather than a scene
        // object; mode 0 makes a click load a scene.
        target = null;
        label.text = chanPin.name;
        mode = 0;
        Init(chanPin);
    }

    private void OnClickBtnShowWhenQuickSet()
    {
        // VIP-only items stop here after the VIP prompt.
        if(!IsVipFunc())
        {
            return;
        }
        StartCoroutine(InitQuickSet());
    }
    // 动态改变Item（某些模型改成了乱改成了签到区）
    IEnumerator InitQuickSet()
    {
        // Type and light class come from the placed object's ObjectData when target is set,
        // otherwise from the product's remark.
        var type = (target == null ? chanPin.ChanPinRemark.type : target.GetComponent<ObjectData>().type);
        var lightClass = (target == null ? chanPin.ChanPinRemark.lightClass : target.GetComponent<ObjectData>().lightClass);
        // Each type maps to a fixed QuickSet.items slot, 0 to 11, and yielding the ChangeItem
        // enumerator runs it before the refresh below; types with no branch go straight to the
        // refresh.
        if (type == ObjectData.MeshType.Back_FinishedLow)
        {
            // Back_FinishedLow also hands both area products to DealWithTheQuickSet before the
            // swap.
            DealWithTheQuickSet.Self._qiandaoqu = qiandaoqu;
            DealWithTheQuickSet.Self._changwaiqu = changwaiqu;
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[0]);
        }
        else if (type == ObjectData.MeshType.Stage)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[1]);
        }
        else if (type == ObjectData.MeshType.TStage)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[2]);
        }
        else if (type == ObjectData.MeshType.Road || type == ObjectData.MeshType.Road_China)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[3]);
        }
        else if (type == ObjectData.MeshType.Table)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[4]);
        }
        else if (type == ObjectData.MeshType.Flower_Table)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[5]);
        }
        else if (type == ObjectData.MeshType.Ider_Air || type == ObjectData.MeshType.Ider_Other)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[6]);
        }
        else if (type == ObjectData.MeshType.Light
                 && lightClass == ObjectData.LightClass.Static
                 && !ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnWuTaiDengGuang.transform.GetChild(0).gameObject.activeSelf)
        {
            // Static lights use slot 7 or 8 depending on whether the first child of
            // btnWuTaiDengGuang is active.
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[7]);
        }
        else if (type == ObjectData.MeshType.Light
                 && lightClass == ObjectData.LightClass.Static
                 && ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnWuTaiDengGuang.transform.GetChild(0).gameObject.activeSelf)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[8]);
        }
        else if (type == ObjectData.MeshType.Flower_Bg)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[9]);
        }
        else if (type == ObjectData.MeshType.Flower_Road)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[10]);
        }
        else if (type == ObjectData.MeshType.Transtion)
        {
            yield return QuickSet.Self.ChangeItem(this, QuickSet.Self.items[11]);
        }

        // Refreshes the panel's button colours and selection count when the panel exists, then
        // notifies the design guide.
        if (ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi)
        {
            ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.SetBtnColorAndBtnSelectNum();
        }
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignGuide.OnClickOneItem();
    }

    /// <summary>
    /// 点击创建物体或选中物体。
    /// </summary>
    private void OnCreateGameObject()
    {
        if(!IsVipFunc())
        {
            return;
        }
        if(chanPin!=null&&chanPin.ChanPinRemark!=null)
        {
            Debug.Log("点的是" + chanPin.type);
        }
        // Scene icons and demos set state_2 on the left panel before any creation.
        if (meshtype == ObjectData.MeshType.SceneIconObject || meshtype == ObjectData.MeshType.Demo)
        {
            ShowLine.Self.uileft.state_2 = true;
        }

        // In quick-set mode, mode 0 loads a scene directly and any other mode swaps a slot, with
        // no bool_CanContinue gating.
        if (TopUI.Self.isQuickSet)
        {
            if (mode.Equals(0))
            {
                StartCoroutine(ObjManager.Instance().CreateScene(chanPin.type));
            }
            else
            {
                StartCoroutine(InitQuickSet());
            }
        }
        else
        {
            // Outside quick-set mode a click proceeds only while bool_CanContinue is true; it is
            // cleared before the switch, even for modes 3 to 5, which create nothing, and this
            // class never sets it back.
            if (BrushManager.Self.bool_CanContinue)
            {
                BrushManager.Self.bool_CanContinue = false;
                switch (mode)
                {
                    case 0:
                        // Scenes flagged for quick setup record mode 0 and others record 1, before
                        // the top bar resets and takes the scene type.
                        GameRecordData.Self.mode = isSceneCanQuickSet ? 0 : 1;
                        TopUI.Self.ResetMode();
                        TopUI.SetSceneType(chanPin.type);
                        // Any scene type other than ZiDingYi hides the right-hand texture panel.
                        if (TopUI.Self.sceneType != SceneT.ZiDingYi && UIRight.Self.GO_texture.activeSelf)
                        {
                            UIRight.Self.GO_texture.SetActive(false);
                        }
                        StartCoroutine(ObjManager.Instance().CreateScene(chanPin.type));
                        break;
                    case 1:
                        StartCoroutine(ObjManager.Instance().CreateGameObject(chanPin.type, null, null, chanPin));
                        break;
                    case 2: //载入
                        // An existing MainScene object is destroyed before the saved file in
                        // saveInfo is loaded.
                        if (GameObject.Find("MainScene"))
                        {
                            Object.Destroy(GameObject.Find("MainScene"));
                        }
                        StartCoroutine(ObjManager.Instance().CreateSceneWhenOpeni(this.saveInfo._file));
                        break;
                    case 3: //场景
                        break;
                    case 4: //结合
                        break;
                    case 5://物体
                        break;
                    case 6://本地模型
                        // Local models load saveInfo._file from the folder UIView picks for
                        // meshtype.
                        StartCoroutine(ObjManager.Instance().CreatLocalModel(UIView.Self.GetFolderName(meshtype), this.saveInfo._file));
                        break;
                }
            }
        }

    }

    /// <summary>
    /// An imgVip child marks a VIP-only item: the VIP prompt is shown and false blocks the click;
    /// otherwise it returns true.
    /// </summary>
    public bool IsVipFunc()
    {
        if (transform.Find("imgVip"))
        {
            ASingletonObject<CanvasDesign>.Instance.IsVipFunction();
            return false;
        }
        return true;
    }

}

/// <summary>
/// Serializable record of a saved entry; _file is the path that modes 2 and 6 load.
/// </summary>
[System.Serializable]
public class SaveInfo
{
    /// <summary>
    /// ID。
    /// </summary>
    public string _id;

    /// <summary>
    /// 名称。
    /// </summary>
    public string _name;

    /// <summary>
    /// 图标路径。
    /// </summary>
    public string _image;

    /// <summary>
    /// 模型路径。
    /// </summary>
    public string _file;

    /// <summary>
    /// 创建的时间。
    /// </summary>
    public string _time;

}
