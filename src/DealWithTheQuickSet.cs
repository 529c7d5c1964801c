/*
 * Places product models in bulk onto anchor objects of the main scene, one category per call.
 * QuickSetScene picks the anchors from the scene's SceneEmissionRecord by a category string and
 * destroys the models already tracked for that category. It then yields one CreatObj per anchor,
 * which loads the product's models through ResourceManager or downloads an asset bundle,
 * instantiates them under the anchor and files each into a tracking list by mesh type in AddList.
 * The tracking lists are shared across calls: table flowers read listtable, and roads and road
 * flowers read listttai, so those categories must be placed first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DealWithTheQuickSet : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other code reaches the instance that woke last without holding a
    /// reference.
    /// </summary>
    public static DealWithTheQuickSet Self;
    /// <summary>
    /// Product slots by index as QuickSetScene uses them: 0 beijing, 1 wutai, 2 ttai, 3 road, 4
    /// tables, 5 zhuohua, 6 diaoding, 7 dengguang, 8 wutaidengguang, 9 beijinghua, 10 road flowers;
    /// the highest index read is 10.
    /// </summary>
    public OneChanPin[] chanPins;

    public OneChanPin _qiandaoqu; //前导区
    /// <summary>
    /// Together with _qiandaoqu and _qiandaozhuo, these products serve the item_bg case in place of
    /// a chanPins slot.
    /// </summary>
    public OneChanPin _changwaiqu;
    public OneChanPin _qiandaozhuo;

    [HideInInspector]
    public List<GameObject> list_gos = new List<GameObject>();
    [HideInInspector]
    public SceneEmissionRecord sceneEmissionRecord;
    [HideInInspector]
    public List<GameObject> listwutai = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listttai = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listtable = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listzhuohua = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listqiandaozhuo = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> listbg = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listqiandaoqu = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listbchangwaiqu = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listRoad = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listjioajiequ = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listdiaoding = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listdengguang = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listwutaidengguang = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listbgFlower = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> listRoadFlower = new List<GameObject>();

    void Awake()
    {
        Self = this;
    }
    /// <summary>
    /// Run as a coroutine; each CreatObj is yielded, so models are placed one after another and not
    /// in parallel. An unknown type string only shows and hides the wait panel. Table flowers,
    /// roads and road flowers receive black instead of _colorGot.
    /// </summary>
    public IEnumerator QuickSetScene(Color _colorGot,string type)
    {
        // A failure while clearing the recall history is logged and does not stop the placement.
        try
        {
            list_gos.Clear();
            RecallManager.GetInstance().Clear();
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
  
        sceneEmissionRecord = GameObject.Find("MainScene").GetComponent<SceneEmissionRecord>();
        CanvasShow.Instance.panelWait.Show();
        switch (type)
        {
            case "item_wutai":
                // One stage model from slot 1 goes on each wutai anchor after the old stage models
                // are removed.
                List<GameObject> wutai = sceneEmissionRecord.wutai;
                DestroyList(listwutai);
                for (int i = 0; i < wutai.Count; i++)
                {
                    yield return CreatObj(wutai[i].gameObject, _colorGot, chanPins[1], YiJianBuZhiType.wutai);
                }
                break;
            case "item_ttai":
                List<GameObject> list = sceneEmissionRecord.ttai;
                // As in the stage case, the old runways are tracked apart from the scene anchors,
                // so the anchors in list survive and new runways are placed on them.
                DestroyList(listttai);
                for (int i = 0; i < list.Count; i++)
                {
                    yield return CreatObj(list[i].gameObject, _colorGot, chanPins[2], YiJianBuZhiType.ttai);
                }
                // Roads hang on points of the runways just placed, so they are rebuilt right after
                // the runways.
                yield return SetRoad();
              break;
            case "item_table":
                List<GameObject> list_yz = sceneEmissionRecord.yizi;
                List<GameObject> list_zy = sceneEmissionRecord.zhuoyi;
                DestroyList(listtable);
                // Only one of the two anchor sets is used, chosen by the table class of product
                // slot 4; any other class, or no remark, leaves the area empty after clearing.
                if (chanPins[4].ChanPinRemark != null && chanPins[4].ChanPinRemark.tableClass == ObjectData.TableClass.Office)
                {
                    for (int i = 0; i < list_zy.Count; i++)
                    {
                        yield return CreatObj(list_zy[i].gameObject, _colorGot, chanPins[4], YiJianBuZhiType.zhuoyi);
                    }
                }
                else if (chanPins[4].ChanPinRemark != null && chanPins[4].ChanPinRemark.tableClass == ObjectData.TableClass.Chair)
                {
                    for (int i = 0; i < list_yz.Count; i++)
                    {
                        yield return CreatObj(list_yz[i].gameObject, _colorGot, chanPins[4], YiJianBuZhiType.yizi);
                    }
                }
                break;
            case "item_zhuohua":
                DestroyList(listzhuohua);
                // Flowers go only on placed models typed Table that carry a TableFlowerRecord,
                // onto its flower object, so item_table must run first; an empty listtable places
                // none.
                for (int i = 0; i < listtable.Count; i++)
                {
                    if (listtable[i].GetComponent<ObjectData>().type == ObjectData.MeshType.Table)
                    {
                        TableFlowerRecord tableFlowerRecord = listtable[i].GetComponentInChildren<TableFlowerRecord>();
                        if (tableFlowerRecord)
                        {
                            yield return CreatObj(tableFlowerRecord.flower, new Color(0, 0, 0), chanPins[5],YiJianBuZhiType.zhuohua);
                        }
                    }
                }
                break;
            case "item_bg":
                var beijing = sceneEmissionRecord.beijing;
                var qiandaoqu = sceneEmissionRecord.qiandaoqu;
                var changwaiqu = sceneEmissionRecord.changwaiqu;
                DestroyList(listbg);
                for (int i = 0; i < beijing.Count; i++)
                {
                    // Every anchor goes through CreatObj, which leaves it empty if the product has
                    // no remark.
                    yield return CreatObj(beijing[i].gameObject, _colorGot, chanPins[0], YiJianBuZhiType.beijing);

                }
                DestroyList(listqiandaoqu);
                for (int i = 0; i < qiandaoqu.Count; i++)
                {
                    yield return CreatObj(qiandaoqu[i].gameObject, _colorGot, _qiandaoqu, YiJianBuZhiType.qiandaoqu);
                }
                DestroyList(listbchangwaiqu);
                for (int i = 0; i < changwaiqu.Count; i++)
                {
                    yield return CreatObj(changwaiqu[i].gameObject, _colorGot, _changwaiqu, YiJianBuZhiType.changwaiqu);
                }
                DestroyList(listqiandaozhuo);
                // Product fields set to "空白" mean the lead area is left blank, so no sign-in table
                // is placed; otherwise the table goes on the first lead-area anchor, if the scene
                // has one.
                if (_qiandaoqu.name != "空白" && _qiandaoqu.type != "空白" && qiandaoqu.Count > 0)
                {
                    yield return CreatObj(qiandaoqu[0].gameObject, _colorGot, _qiandaozhuo, YiJianBuZhiType.qiandaozhuo);
                }
                break;
            case "item_Road":
                yield return SetRoad();
                break;
            case "item_diaoding_bk":
                var diaoding = sceneEmissionRecord.diaoding;
                DestroyList(listdiaoding);
                for (int i = 0; i < diaoding.Count; i++)
                {
                    yield return CreatObj(diaoding[i].gameObject, _colorGot, chanPins[6], YiJianBuZhiType.diaoding);

                }
                break;
            case "item_cemiandengguang":
                var dengguang = sceneEmissionRecord.dengguang;
                DestroyList(listdengguang);
                for (int i = 0; i < dengguang.Count; i++)
                {
                    yield return CreatObj(dengguang[i].gameObject, _colorGot, chanPins[7], YiJianBuZhiType.dengguang);
                }
                break;

            case "item_wutaidengguang":

                var wutaidengguang = sceneEmissionRecord.wutaidengguang;
                DestroyList(listwutaidengguang);

                for (int i = 0; i < wutaidengguang.Count; i++)
                {
                    yield return CreatObj(wutaidengguang[i].gameObject, _colorGot, chanPins[8], YiJianBuZhiType.wutaidengguang);

                }
                break;

            case "item_jiaoJieQu":
                // Places nothing; it keeps the wait panel up for one second.
                yield return new WaitForSeconds(1);
                break;

            case "item_bgFlower":
                // Background flowers reuse the beijing anchors of the background, with product
                // slot 9.
                var beijinghua = sceneEmissionRecord.beijing;
                DestroyList(listbgFlower);

                for (int i = 0; i < beijinghua.Count; i++)
                {
                    yield return CreatObj(beijinghua[i].gameObject, _colorGot, chanPins[9], YiJianBuZhiType.beijinghua);
                }
                break;

            case "item_RoadFlower":
                yield return SetRoadFlower();
              break;

        }

        // Reached only after every placement of the category has finished, since each one was
        // awaited.
        CanvasShow.Instance.panelWait.Hide();
    }
    /// <summary>
    /// Places road flowers from slot 10 on the first ten entries of each runway's listpoint10;
    /// runways without a QuickSetObj get none.
    /// </summary>
    IEnumerator SetRoadFlower()
    {
        // Cleared once, so every runway with a QuickSetObj keeps the flowers placed for it.
        DestroyList(listRoadFlower);
        for (int i = 0; i < listttai.Count; i++)
        {
            QuickSetObj quickSetObj = listttai[i].GetComponent<QuickSetObj>();

            if (quickSetObj != null)
            {
                var list = quickSetObj.listpoint10;

                for (int j = 0; j < 10; j++)
                {
                    yield return CreatObj(list[j], new Color(0, 0, 0), chanPins[10], YiJianBuZhiType.listpoint);
                }
            }
        }
    }

    /// <summary>
    /// Places slot-3 roads on every entry of each runway's listpoint10; runways without a
    /// QuickSetObj get none.
    /// </summary>
    IEnumerator SetRoad()
    {
        // As in SetRoadFlower, cleared once so that every runway keeps its roads.
        DestroyList(listRoad);
        for (int i = 0; i < listttai.Count; i++)
        {
            QuickSetObj quickSetObj = listttai[i].GetComponent<QuickSetObj>();

            if (quickSetObj != null)
            {
                var list = quickSetObj.listpoint10;

                for (int j = 0; j < list.Count; j++)
                {
                    yield return CreatObj(list[j], new Color(0, 0, 0), chanPins[3], YiJianBuZhiType.listpoint);
                }
            }
        }
    }

    /// <summary>
    /// Products that are null or have no ChanPinRemark leave the anchor empty without error. The
    /// remark supplies the mesh type, and the product's type string becomes the model name.
    /// </summary>
    IEnumerator CreatObj(GameObject tran, Color _colorGot, OneChanPin oneChanPin,YiJianBuZhiType type)
    {
        if (oneChanPin != null && oneChanPin.ChanPinRemark != null)
        {
            // For table flowers only, a product whose DatUrl equals this literal places nothing.
            if (oneChanPin.DatUrl == "http://cdn.example/" && type==YiJianBuZhiType.zhuohua)
                yield break;
            yield return CreateGameObject3(oneChanPin.DatUrl, oneChanPin.type, tran, oneChanPin.ChanPinRemark.type, _colorGot, oneChanPin,type);
        }
    }

    /// <summary>
    /// Loads every GameObject at _path, first from ResourceManager and, if that gives null, by
    /// download, then instantiates each under _tran. All copies share the name, mesh type, product
    /// and colour passed in.
    /// </summary>
    public IEnumerator CreateGameObject3(string _path, string _name, GameObject _tran, ObjectData.MeshType _type, Color _colorGot, OneChanPin oneChanPin,YiJianBuZhiType type)
    {
        GameObject[] goArr = null;
        // With a null path the ResourceManager lookup is skipped and the download below is used.
        if (_path != null)
        {
            goArr = ResourceManager.GetInstance().LoadGameObjectAll(_path);
        }

        AssetBundle bundle = null;
        // Retries until a download reports full progress; a download that fails or holds no
        // bundle places nothing.
        while (goArr == null)
        {
            using (WWW www = new WWW(_path))
            {
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                    yield break;
                if (www.progress == 1)
                {
                    bundle = www.assetBundle;
                    if (bundle == null)
                        yield break;
                    goArr = bundle.LoadAllAssets<GameObject>();
                }
            }
        }

        for (int i = 0; i < goArr.Length; i++)
        {
            // One instance per loaded asset, so a bundle holding three GameObjects puts three
            // models on the same anchor.
            GameObject _go = Instantiate(goArr[i]);
            if (_go)
            {
                _go.name = _name;
                // Yields to a later frame before setting up the instance, so each model of a
                // bundle is configured on its own frame.
                yield return new WaitForSeconds(0);
                ObjectData _objmesh = _go.GetComponent<ObjectData>();
                _objmesh.type = _type;
                // Only plain Road models get mesh colliders, added throughout their hierarchy.
                if (_type == ObjectData.MeshType.Road)
                    AddMeshCollider(_go);
                _objmesh.chanPin = oneChanPin;
                _objmesh.isCurrern = false;
                _objmesh.isCopy = false;
                _objmesh.ChangeColor(_colorGot);
                // Road_China models that carry a QuickSetObj are marked with the Road quick-set
                // type.
                if (_objmesh.type == ObjectData.MeshType.Road_China)
                {
                    QuickSetObj quickSetObjRoad = _go.GetComponent<QuickSetObj>();
                    if (quickSetObjRoad)
                        quickSetObjRoad.type = ObjectData.QuickSetType.Road;
                }
                    
                // Zero offset and unit local scale put the model exactly on the anchor, inheriting
                // its position and scale.
                _go.transform.SetParent(_tran.transform);
                _go.transform.localPosition = new Vector3(0, 0, 0);
                _go.transform.localScale = new Vector3(1, 1, 1);
                // With no rotation of its own, the model takes the anchor's rotation.
                _go.transform.localRotation = Quaternion.identity;
                // Filing uses _type and, for backgrounds, the model's own backGroundClass, so the
                // target list is only known after instantiation.
                AddList(_type, _go);
                list_gos.Add(_go);
                Destroy(bundle);
                // Memory cleanup runs once per placed model, not once per call.
                ASingletonObject<GameManager>.Instance.ImmediatelyCleanMemory();
            }
            else
                yield break;
        }

        yield break;
    }

    /// <summary>
    /// Destroys each tracked model, empties the given list and also all of list_gos, then asks
    /// GameManager to clean memory. Unity destroys the objects at the end of the frame, so they
    /// still exist for the rest of the current frame.
    /// </summary>
    public void DestroyList(List<GameObject> obj)
    {
        foreach (GameObject child in obj)
        {
            Destroy(child);
        }
        obj.Clear();
        list_gos.Clear();
        ASingletonObject<GameManager>.Instance.ImmediatelyCleanMemory();
    }

    /// <summary>
    /// Mesh types not listed here are not tracked, so no DestroyList call removes them later.
    /// </summary>
    void AddList(ObjectData.MeshType _type, GameObject obj)
    {

        switch (_type)
        {
            case ObjectData.MeshType.Back_FinishedLow:
                // The list is chosen by the model's backGroundClass, not by which anchor set it
                // was placed on; a class matching none of the three leaves it untracked.
                if (obj.GetComponent<ObjectData>().backGroundClass == ObjectData.BGClass.BGMain)
                 listbg.Add(obj);
                if (obj.GetComponent<ObjectData>().backGroundClass == ObjectData.BGClass.BGSecond)
                    listqiandaoqu.Add(obj);
                if (obj.GetComponent<ObjectData>().backGroundClass == ObjectData.BGClass.BGOutScene)
                    listbchangwaiqu.Add(obj);
                break;
            case ObjectData.MeshType.Stage:
                listwutai.Add(obj); 
                break;
            case ObjectData.MeshType.TStage:
                listttai.Add(obj);
                break;
            case ObjectData.MeshType.Table:
                // Table models whose name contains this marker are tracked as sign-in tables, so
                // clearing listtable leaves them; the name is the product's type string set in
                // CreateGameObject3.
                if (obj.name.Contains("zy_zx8_jxzz"))
                {
                    listqiandaozhuo.Add(obj);
                }
                else
                {
                    listtable.Add(obj);
                }
                break;

            case ObjectData.MeshType.Flower_Table:
                listzhuohua.Add(obj);
                break;
            case ObjectData.MeshType.Road:
                listRoad.Add(obj);
                break;
            case ObjectData.MeshType.Road_China:
                listRoad.Add(obj);
                break;
            case ObjectData.MeshType.Transtion:
                listjioajiequ.Add(obj);
                break;
            case ObjectData.MeshType.Ider_Air:
                listdiaoding.Add(obj);
                break;
            case ObjectData.MeshType.Light:
                // The list follows the UI state at placement time: with the first child of that
                // button inactive the light counts as a side light, otherwise as a stage light.
                if (!ASingletonObject<CanvasDesign>.Instance.panelZhiNengSheJi.btnWuTaiDengGuang.transform.GetChild(0).gameObject.activeSelf)
                    listdengguang.Add(obj);
                else
                    listwutaidengguang.Add(obj);
                break;
            case ObjectData.MeshType.Flower_Bg:
                listbgFlower.Add(obj);
                break;
            case ObjectData.MeshType.Flower_Road:
                listRoadFlower.Add(obj);
                break;
        }
    }

    /// <summary>
    /// Sets the layer on go and, recursively, on every descendant, depth first.
    /// </summary>
    public void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;

        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetLayer(go.transform.GetChild(i).gameObject, layer);
        }
    }
    /// <summary>
    /// Walks the whole hierarchy, adding a MeshCollider to each object that has a MeshFilter and
    /// whose name lacks "NoCollider"; the walk still continues into the children of skipped
    /// objects.
    /// </summary>
    public void AddMeshCollider(GameObject go)
    {
        MeshFilter mf = go.GetComponent<MeshFilter>();
        if (mf != null && !go.name.Contains("NoCollider"))
        {
            MeshCollider meshCollider = go.AddComponent<MeshCollider>();
            // inflateMesh is enabled only when the filter holds a mesh.
            meshCollider.inflateMesh = mf.mesh ? true : false;
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            AddMeshCollider(go.transform.GetChild(i).gameObject);
        }
    }
}
