/*
 * Fills the product list panels of the UI. Each Init method picks one of several ScrollRect
 * panels, clears its items and instantiates itemPrefab once for each OneChanPin that passes its
 * filters. Each copy's IfDoCollection is tagged with a type string and the product's icon name.
 * Apart from Start, only ViewObjSet changes viewNowOn, the panel every builder writes into, so it
 * is called before the loops that add items. Most paths then start the SetShowVip coroutine, which
 * moves the item whose label matches the design panel's selectable name to the front and makes it
 * the unmask fit target, and then hide the wait panel. Quick-set mode, read from TopUI.Self,
 * decides which products are listed, and Self gives lazy static access that OnDisable drops again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Expects itemPrefab to carry UIItem on its root and an IfDoCollection in its children, and each
/// panel field to carry a ScrollRect, since every builder fetches these without null checks.
/// </summary>
public class UIView : MonoBehaviour
{
    /// <summary>
    /// Cached instance; cleared by OnDisable so the next Self access searches the scene again.
    /// </summary>
    private static UIView _Self;
    public static UIView Self
    {
        get
        {
            // Unity's overloaded bool test treats a destroyed object as false too, so a destroyed
            // instance is searched for again instead of being returned.
            if (!_Self)
            {
                // FindObjectOfType skips inactive objects by default, so while this UIView is
                // disabled the search does not find it, and Self logs the error and returns
                // whatever the search gave.
                _Self = FindObjectOfType<UIView>();
                if (!_Self)
                {
                    Debug.LogError("NO UIView");
                }
            }
            return _Self;
        }
    }

    public GameObject itemPrefab;
    /// <summary>
    /// Set at the start of every builder, so it holds the mesh type of the last list built;
    /// InitLightInClass reads it back when tagging items.
    /// </summary>
    public ObjectData.MeshType type;

    public GameObject viewObj_system;
    public GameObject viewObj_2;
    public GameObject viewObj_local;
    public GameObject viewObj_Diy;
    /// <summary>
    /// The panel currently shown and filled by the builders; Start points it at viewObj_system and
    /// ViewObjSet swaps it.
    /// </summary>
    public GameObject viewNowOn;
    /// <summary>
    /// Besides being a list target, this panel is the one for which ViewObjSet moves lock_left to x
    /// -530 instead of -650.
    /// </summary>
    public GameObject viewObj;//未来类目

    private void Start()
    {
        // Every builder dereferences viewNowOn on its first line, so calls that come before Start
        // rely on the field having been set in the Inspector.
        viewNowOn = viewObj_system;
    }
    /// <summary>
    /// Runs its loop body at most once: the break at the end leaves after one pass, so the while
    /// only checks whether viewNowOn still exists when the coroutine starts. Waiting one
    /// fixed-update step first means the items instantiated by the builder that started it are
    /// already in the content.
    /// </summary>
    public IEnumerator SetShowVip()
    {
        while (viewNowOn)
        {
            yield return new WaitForFixedUpdate();
            // Name of the selectable product taken from the design panel; it is compared as exact
            // text against each item's label, and only the first child with an equal label is
            // raised.
            string content = ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.GetCanSelectName();
            // Every child of this content is read as a UIItem, so each must carry that component.
            var content_ = viewNowOn.GetComponent<ScrollRect>().content;
            for (int i = 0; i < content_.childCount; i++)
            {
                if (content_.GetChild(i).GetComponent<UIItem>().label.text == content)
                {
                    // Transform.Find with a plain name looks only at direct children, so the
                    // matched item must have a direct child named imgVip, which is destroyed here.
                    Destroy(content_.GetChild(i).Find("imgVip").gameObject);
                    // Sibling index 0 is first in layout order, which is why child 0 is later used
                    // as the fit target.
                    content_.GetChild(i).SetAsFirstSibling();
                    break;
                }
            }
            // The guide text is the fixed prefix "点击布置" followed by the design panel's selected
            // button name, and it is set whether or not a label matched.
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignGuide.SetKuangXuan("点击布置" + ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.GetSelectBtnName());
            // The frame ends before the fit target is set, so the layout has already placed the
            // item that was moved to the front. An empty list leaves the fit target as it was.
            yield return new WaitForEndOfFrame();
            if (content_.childCount != 0)
            {
                // Child 0 is the matched item when one was found, otherwise whichever item was
                // already first.
                ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.unmask.fitTarget = content_.GetChild(0).GetComponent<RectTransform>();
            }

            // Leaves after one pass; without it the loop would repeat on every fixed step for as
            // long as viewNowOn exists.
            break;
        }

    }

    /// <summary>
    /// Picking the panel already shown clears its content; picking another one hides the current
    /// panel and shows the new one without clearing the new one here. The parameter viewObj shadows
    /// the field of the same name, which the comparison below reaches as this.viewObj.
    /// </summary>
    public void ViewObjSet(GameObject viewObj)
    {
        if (viewNowOn == viewObj)
        {
            viewNowOn.GetComponent<ScrollRect>().content.DestroyChinds();
        }
        else
        {
            viewNowOn.SetActive(false);
            viewNowOn = viewObj;
            viewNowOn.SetActive(true);
        }
        // lock_left's x is set to -530 for the viewObj panel and to -650 for every other panel,
        // with y kept at 497.6; the -650 case is taken only when ShowLine.Self is present.
        if (viewObj == this.viewObj)
        {
            ShowLine.Self.lock_left.transform.localPosition = new Vector3(-530, 497.6f, 0);
        }
        else if (ShowLine.Self)
        {
            ShowLine.Self.lock_left.transform.localPosition = new Vector3(-650, 497.6f, 0);
        }

    }
    /// <summary>
    /// 按类型初始化灯光类型，diy类型除外
    /// </summary>
    public void InitLightInClass(ObjectData.LightClass lightC, ObjectData.灯光类型 guangshutype = ObjectData.灯光类型.无, List<OneChanPin> oneChanPins = null)
    {
        // The field is set before building because the loop below turns it into the integer string
        // stored in IfDoCollection.type.
        type = ObjectData.MeshType.Light;
        // Clears the panel being left before switching to the system panel; when that panel was
        // already current, ViewObjSet clears it a second time.
        viewNowOn.GetComponent<ScrollRect>().content.DestroyChinds();
        ViewObjSet(viewObj_system);
        // A null list still leaves the system panel shown, hides the wait panel and logs, but
        // returns before SetShowVip is started.
        if (oneChanPins == null)
        {
            ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
            Debug.LogError("No This TypeLight");
            return;
        };
        for (int i = 0; i < oneChanPins.Count; i++)
        {
            // Only products whose remark lightClass equals lightC are listed; skipped products
            // leave no empty slot in the content but do leave gaps in the index-based names.
            if (oneChanPins[i].ChanPinRemark.lightClass == lightC)
            {
                // In quick-set mode only products whose ifQuickSet text parses to false are shown;
                // bool.Parse accepts "True" or "False" in any letter case and throws on other
                // text, which stops the loop before the wait panel is hidden.
                if (TopUI.Self.isQuickSet)
                {
                    if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                    {
                        var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                        var item = go.GetComponent<UIItem>();
                        item.InitItemi(oneChanPins[i]);
                        // The name is the product's index in oneChanPins, not its position in the
                        // content: if products 0 and 2 are listed and 1 is skipped, the children
                        // are named "0" and "2".
                        go.name = i + "";
                        var ifDo = go.GetComponentInChildren<IfDoCollection>();
                        // Stores the enum's underlying integer as text, so renumbering MeshType
                        // changes what IfDoCollection receives.
                        ifDo.type = ((int)type).ToString();
                        ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    }
                }
                else
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    ifDo.type = ((int)type).ToString();
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    // Outside quick-set mode the collect button of each light item is hidden; in
                    // quick-set mode it stays as InitItemi left it.
                    item.go_btn_collect.SetActive(false);
                }
            }

        }

        // Started after the loop, so the coroutine's first fixed-update wait comes after all items
        // exist.
        StartCoroutine(SetShowVip());
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();

    }
    /// <summary>
    /// 按类型来初始化过场 
    /// </summary>
    public void InitTStage(ObjectData.TStageClass TC, List<OneChanPin> oneChanPins = null)
    {
        // Same flow as InitLightInClass but with no class filter: every product is listed unless
        // the quick-set test removes it.
        type = ObjectData.MeshType.TStage;
        viewNowOn.GetComponent<ScrollRect>().content.DestroyChinds();
        ViewObjSet(viewObj_system);
        if (oneChanPins == null)
        {
            ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
            Debug.LogError("No This Type" + type.ToString());
            return;
        };
        for (int i = 0; i < oneChanPins.Count; i++)
        {
            if (TopUI.Self.isQuickSet)
            {
                if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    // The type tag is the fixed string "6" rather than a conversion of the type
                    // field.
                    ifDo.type = 6 + "";
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                }
            }
            else
            {
                // Outside quick-set mode every product is listed and the collect button is left as
                // InitItemi left it.
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                item.InitItemi(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = 6 + "";
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
            }
        }
        StartCoroutine(SetShowVip());
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
    }
    public void InitStage(ObjectData.StageClass SC, List<OneChanPin> oneChanPins = null)
    {
        // Same flow as InitTStage; only the stored type tag differs.
        type = ObjectData.MeshType.Stage;
        viewNowOn.GetComponent<ScrollRect>().content.DestroyChinds();
        ViewObjSet(viewObj_system);
        if (oneChanPins == null)
        {
            ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
            Debug.LogError("No This Type" + type.ToString());
            return;
        };
        for (int i = 0; i < oneChanPins.Count; i++)
        {
            if (TopUI.Self.isQuickSet)
            {
                if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    // The type tag here is the fixed string "5".
                    ifDo.type = 5 + "";
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                }
            }
            else
            {
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                item.InitItemi(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = 5 + "";
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
            }
        }
        StartCoroutine(SetShowVip());
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
    }

    public void InitRoad(ObjectData.TypeClass TC, List<OneChanPin> oneChanPins = null)
    {
        // Same flow as InitTStage and InitStage, with its own fixed type tag.
        type = ObjectData.MeshType.Road;
        viewNowOn.GetComponent<ScrollRect>().content.DestroyChinds();
        ViewObjSet(viewObj_system);
        if (oneChanPins == null)
        {
            ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
            Debug.LogError("No This Type" + type.ToString());
            return;
        };
        for (int i = 0; i < oneChanPins.Count; i++)
        {
            if (TopUI.Self.isQuickSet)
            {
                if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    // The type tag here is the fixed string "12".
                    ifDo.type = 12 + "";
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                }
            }
            else
            {
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                item.InitItemi(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = 12 + "";
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
            }
        }
        StartCoroutine(SetShowVip());
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
    }
    /// <summary>
    /// 根据种类和颜色来初始化
    /// </summary>
    public void InitObjTypeByColor(ObjectData.MeshType type, ObjectData.BGClass bgClass, ObjectData.ColorClass _color, List<OneChanPin> oneChanPins = null)
    {
        // Here the content is cleared before the type field is updated; the parameter type shadows
        // the field, hence the explicit this.type.
        viewNowOn.GetComponent<ScrollRect>().content.DestroyChinds();
        this.type = type;
        // Back_Finished and Flower_Top go to the system panel; every other type, Back_FinishedLow
        // and the other flower types included, goes to the viewObj panel.
        if (type == ObjectData.MeshType.Back_Finished || type == ObjectData.MeshType.Flower_Top)
        {
            ViewObjSet(viewObj_system);
        }
        else
        {
            ViewObjSet(viewObj);
        }
        if (oneChanPins == null)
        {
            ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
            Debug.LogError("No This Type" + type.ToString());
            return;
        }
        // The five flower types are listed in full, with no quick-set filter and with the collect
        // button untouched.
        if (type == ObjectData.MeshType.Flower_Road || type == ObjectData.MeshType.Flower_Bg || type == ObjectData.MeshType.Flower_Top || type == ObjectData.MeshType.Flower_Table || type == ObjectData.MeshType.Flower_Other)
        {

            for (int i = 0; i < oneChanPins.Count; i++)
            {
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                item.InitItemi(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = ((int)type).ToString();
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
            }

        }
        else if (type == ObjectData.MeshType.Back_Finished || type == ObjectData.MeshType.Back_FinishedLow)
        {
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                if (TopUI.Self.isQuickSet)
                {
                    // In quick-set mode only main backgrounds get an item of their own;
                    // second-zone and out-of-scene entries are not listed but are attached to a
                    // matching main item below.
                    if (oneChanPins[i].ChanPinRemark.backGroundClass == ObjectData.BGClass.BGMain)
                    {
                        var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                        var item = go.GetComponent<UIItem>();

                        //二级区和场外区
                        string ss = oneChanPins[i].type;
                        int a = ss.IndexOf("-");
                        int b = ss.Length;
                        // The key starts at the first "-" of the product type. For example, with
                        // type "X-7", a=1 and b=3, so Substring(1, 2) gives "-7". A type without
                        // "-" is its own key.
                        string cc = a < 0 ? ss : ss.Substring(a, b - a);
                        // Scans the whole list, including the main entry itself, which matches
                        // neither branch because its class is BGMain. When several entries of one
                        // class match, the last one in list order wins: matches at indices 2 and 5
                        // leave item.qiandaoqu set to entry 5. Each main entry scans every entry,
                        // so n products cost n×n name checks.
                        for (int ii = 0; ii < oneChanPins.Count; ii++)
                        {
                            if (oneChanPins[ii].ChanPinRemark.objName.Contains(cc))
                            {
                                if (oneChanPins[ii].ChanPinRemark.backGroundClass == ObjectData.BGClass.BGSecond)
                                {
                                    item.qiandaoqu = oneChanPins[ii];
                                }
                                else if (oneChanPins[ii].ChanPinRemark.backGroundClass == ObjectData.BGClass.BGOutScene)
                                {
                                    item.changwaiqu = oneChanPins[ii];
                                }

                            }
                        }

                        // The links are assigned before InitItemi runs on the item.
                        item.InitItemi(oneChanPins[i]);
                        go.name = i + "";
                        var ifDo = go.GetComponentInChildren<IfDoCollection>();
                        ifDo.type = ((int)type).ToString();
                        ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    }
                }
                else
                {
                    // Outside quick-set mode every background entry, whatever its class, is listed
                    // on its own with no links.
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    ifDo.type = ((int)type).ToString();
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                }
            }
        }
        // Types that match neither branch above build no items but still reach this call and the
        // Hide below.
        StartCoroutine(SetShowVip());
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
    }
    /// <summary>
    /// Dispatches on type. Menu-like types only set the UIRight flag and return, local types switch
    /// to the local panel and show the wait panel, and the rest pick a panel and list the products,
    /// most of them with the quick-set filter.
    /// </summary>
    public void Init(ObjectData.MeshType type, List<OneChanPin> oneChanPins = null)
    {
        // Clearing runs before any branch, so even the types that return early empty the panel
        // that was shown.
        viewNowOn.GetComponent<ScrollRect>().content.DestroyChinds();
        this.type = type;
        // These early returns set UIRight.Self.state and leave before SetShowVip and the final
        // panelWait.Hide.
        if (type == ObjectData.MeshType.MainMenu)
        {
            UIRight.Self.state = true;
            return;
        }
        else if (type == ObjectData.MeshType.ChengPinAnLi)
        {
            UIRight.Self.state = true;
            return;

        }
        else if (type == ObjectData.MeshType.Web)
        {
            UIRight.Self.state = true;
            return;

        }
        else if (type == ObjectData.MeshType.Shop)
        {
            UIRight.Self.state = true;
            return;

        }

        else if (type == ObjectData.MeshType.Cloud)
        {
            // Cloud and CloudResource also set Lock.Self.ifLock to false before setting the
            // UIRight flag.
            Lock.Self.ifLock = false;

            Lock.Self.ifLock = false;
            UIRight.Self.state = true;
            return;

        }
        else if (type == ObjectData.MeshType.CloudResource)
        {
            Lock.Self.ifLock = false;
            UIRight.Self.state = true;
            return;

        }
        // My switches to viewObj_2 and builds nothing, but it still falls through to SetShowVip
        // and the final Hide.
        if (type == ObjectData.MeshType.My)
        {
            ViewObjSet(viewObj_2);
        }
        else if (type == ObjectData.MeshType.Back_Finished || type == ObjectData.MeshType.Back_FinishedLow)
        {
            // Back_Finished uses the system panel and Back_FinishedLow the viewObj panel; the
            // listing below follows the same key and linking rules as InitObjTypeByColor's
            // background path.
            if (type == ObjectData.MeshType.Back_Finished)
            {
                ViewObjSet(viewObj_system);
            }
            else if (type == ObjectData.MeshType.Back_FinishedLow)
            {
                ViewObjSet(viewObj);
            }
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                if (TopUI.Self.isQuickSet)
                {
                    if (oneChanPins[i].ChanPinRemark.backGroundClass == ObjectData.BGClass.BGMain)
                    {
                        var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                        var item = go.GetComponent<UIItem>();
                        //二级区和场外区

                        string ss = oneChanPins[i].type;
                        int a = ss.IndexOf("-");
                        int b = ss.Length;
                        string cc = a < 0 ? ss : ss.Substring(a, b - a);
                        for (int ii = 0; ii < oneChanPins.Count; ii++)
                        {
                            if (oneChanPins[ii].ChanPinRemark.objName.Contains(cc))
                            {
                                if (oneChanPins[ii].ChanPinRemark.backGroundClass == ObjectData.BGClass.BGSecond)
                                {
                                    item.qiandaoqu = oneChanPins[ii];
                                }
                                else if (oneChanPins[ii].ChanPinRemark.backGroundClass == ObjectData.BGClass.BGOutScene)
                                {
                                    item.changwaiqu = oneChanPins[ii];
                                }

                            }
                        }
                        item.InitItemi(oneChanPins[i]);
                        go.name = i + "";
                        var ifDo = go.GetComponentInChildren<IfDoCollection>();
                        ifDo.type = ((int)type).ToString();
                        ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    }
                }
                else
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    ifDo.type = ((int)type).ToString();
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                }
            }
        }
        else if (type == ObjectData.MeshType.SceneIconObject)
        {

            ViewObjSet(viewObj_system);
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                // Scene icons ignore quick-set mode; instead each item records whether its product
                // allows quick set, parsed with bool.Parse, before InitScenei fills it.
                item.isSceneCanQuickSet = bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet);
                item.InitScenei(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = ((int)type).ToString();
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                // The collect button is hidden for every scene icon.
                item.go_btn_collect.SetActive(false);
            }

        }
        else if (type == ObjectData.MeshType.Local_Scene)
        {
            // Only switches panel and shows the wait panel; no items come from oneChanPins, and
            // the end of this method then starts SetShowVip and calls panelWait.Hide within the
            // same call.
            ViewObjSet(viewObj_local);
            ASingletonObject<CanvasShow>.Instance.panelWait.Show();
        }
        else if (type == ObjectData.MeshType.Props_Led)
        {
            // Props_Led is listed in full on the local panel, with no quick-set filter and with
            // every collect button hidden.
            ViewObjSet(viewObj_local);
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                item.InitItemi(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = ((int)type).ToString();
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                item.go_btn_collect.SetActive(false);
            }
        }
        else if (type == ObjectData.MeshType.Local_BG
            || type == ObjectData.MeshType.Local_Flower
            || type == ObjectData.MeshType.Local_Ider
            || type == ObjectData.MeshType.Local_People
            || type == ObjectData.MeshType.Local_Road
            || type == ObjectData.MeshType.Local_Stag_TStag
            || type == ObjectData.MeshType.Local_WuMei
            || type == ObjectData.MeshType.Local_Table
             || type == ObjectData.MeshType.Local_Transition)
        {
            // Same as Local_Scene: a panel switch plus panelWait.Show, with no items built here.
            ViewObjSet(viewObj_local);
            ASingletonObject<CanvasShow>.Instance.panelWait.Show();
        }
        else if (type == ObjectData.MeshType.Road || type == ObjectData.MeshType.TStage || type == ObjectData.MeshType.Stage)
        {

            // Unlike InitRoad, InitTStage and InitStage, this path stores the enum's integer
            // string as the type tag.
            ViewObjSet(viewObj_system);
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                if (TopUI.Self.isQuickSet)
                {
                    if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                    {
                        var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                        var item = go.GetComponent<UIItem>();
                        item.InitItemi(oneChanPins[i]);
                        go.name = i + "";
                        var ifDo = go.GetComponentInChildren<IfDoCollection>();
                        ifDo.type = ((int)type).ToString();
                        ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    }
                }
                else
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    ifDo.type = ((int)type).ToString();
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                }

            }
        }
        else if (type == ObjectData.MeshType.Light)
        {
            // Light here uses the local panel and lists every light class, whereas
            // InitLightInClass uses the system panel and filters by class.
            ViewObjSet(viewObj_local);
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                if (TopUI.Self.isQuickSet)
                {
                    if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                    {
                        var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                        var item = go.GetComponent<UIItem>();
                        item.InitItemi(oneChanPins[i]);
                        go.name = i + "";
                        var ifDo = go.GetComponentInChildren<IfDoCollection>();
                        ifDo.type = ((int)type).ToString();
                        ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    }
                }
                else
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    ifDo.type = ((int)type).ToString();
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    item.go_btn_collect.SetActive(false);
                }
            }
        }
        else if (type == ObjectData.MeshType.Flower_DIY)
        {
            // DIY flowers get their own panel and are listed in full, ignoring quick-set mode.
            ViewObjSet(viewObj_Diy);
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                item.InitItemi(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = ((int)type).ToString();
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
            }
        }
        else if (type == ObjectData.MeshType.Flower_Road || type == ObjectData.MeshType.Flower_Bg || type == ObjectData.MeshType.Flower_Top || type == ObjectData.MeshType.Flower_Table || type == ObjectData.MeshType.Flower_Other || type == ObjectData.MeshType.Flower_GreenPlants || type == ObjectData.MeshType.Flower_Petal)
        {
            // Other, Top and Petal use the system panel; Road, Bg, Table and GreenPlants use the
            // viewObj panel. Flower_Other goes to the system panel here, whereas
            // InitObjTypeByColor sends it to the viewObj panel.
            if (type == ObjectData.MeshType.Flower_Other || type == ObjectData.MeshType.Flower_Top || type == ObjectData.MeshType.Flower_Petal)
            {
                ViewObjSet(viewObj_system);
            }
            else
            {
                ViewObjSet(viewObj);
            }
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                var item = go.GetComponent<UIItem>();
                item.InitItemi(oneChanPins[i]);
                go.name = i + "";
                var ifDo = go.GetComponentInChildren<IfDoCollection>();
                ifDo.type = ((int)type).ToString();
                ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
            }
        }
        else if (type == ObjectData.MeshType.People || type == ObjectData.MeshType.Table || type == ObjectData.MeshType.Props_Atmosphere || type == ObjectData.MeshType.ChairFlower)
        {
            // Same quick-set filter as the default branch, but outside quick-set mode each item's
            // collect button is hidden.
            ViewObjSet(viewObj_system);
            if (oneChanPins == null)
            {
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                if (TopUI.Self.isQuickSet)
                {
                    if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                    {
                        var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                        var item = go.GetComponent<UIItem>();
                        item.InitItemi(oneChanPins[i]);
                        go.name = i + "";
                        var ifDo = go.GetComponentInChildren<IfDoCollection>();
                        ifDo.type = ((int)type).ToString();
                        ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    }
                }
                else
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    ifDo.type = ((int)type).ToString();
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    item.go_btn_collect.SetActive(false);
                }

            }
        }
        else
        {
            // Any type not named above lands here, and the system panel is shown even when the
            // list is null.
            if (oneChanPins == null)
            {
                ViewObjSet(viewObj_system);
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
                Debug.LogError("No This Type:" + type.ToString());
                return;
            }

            ViewObjSet(viewObj_system);
            // Filtered by quick-set mode like the Road branch, with collect buttons left as
            // InitItemi left them.
            for (int i = 0; i < oneChanPins.Count; i++)
            {
                if (TopUI.Self.isQuickSet)
                {
                    if (!bool.Parse(oneChanPins[i].ChanPinRemark.ifQuickSet))
                    {
                        var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                        var item = go.GetComponent<UIItem>();
                        item.InitItemi(oneChanPins[i]);
                        go.name = i + "";
                        var ifDo = go.GetComponentInChildren<IfDoCollection>();
                        ifDo.type = ((int)type).ToString();
                        ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                    }
                }
                else
                {
                    var go = Instantiate(itemPrefab, viewNowOn.GetComponent<ScrollRect>().content);
                    var item = go.GetComponent<UIItem>();
                    item.InitItemi(oneChanPins[i]);
                    go.name = i + "";
                    var ifDo = go.GetComponentInChildren<IfDoCollection>();
                    ifDo.type = ((int)type).ToString();
                    ifDo.daojuName = oneChanPins[i].ChanPinRemark.iconname;
                }

            }
        }
        // Reached by every branch that did not return, including My and the local types that built
        // no items.
        StartCoroutine(SetShowVip());
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
    }

    /// <summary>
    /// Maps each local type to a folder name. The Local_Stag_TStag case returns a name starting
    /// with a lower-case "local", so callers comparing names must match that case exactly. Any
    /// other type, Props_Led and Light included, gives null.
    /// </summary>
    public string GetFolderName(ObjectData.MeshType localType)
    {
        switch (localType)
        {
            case ObjectData.MeshType.Local_BG:
                return "Local_Beijing";
            case ObjectData.MeshType.Local_Flower:
                return "Local_Flower";
            case ObjectData.MeshType.Local_Ider:
                return "Local_Ider";
            case ObjectData.MeshType.Local_People:
                return "Local_People";
            case ObjectData.MeshType.Local_Road:
                return "Local_Road";
            case ObjectData.MeshType.Local_Scene:
                return "Local_Scene";
            case ObjectData.MeshType.Local_Stag_TStag:
                return "local_Stage";
            case ObjectData.MeshType.Local_Table:
                return "Local_Table";
            case ObjectData.MeshType.Local_Transition:
                return "Local_Transition";
            case ObjectData.MeshType.Local_WuMei:
                return "Local_WuMei";
            default:
                return null;
        }
    }
    private void OnDisable()
    {
        // Once cleared, Self searches again on its next access, and that search does not find this
        // object while it stays inactive.
        _Self = null;//在关闭此页面时设为空引用
    }
}
