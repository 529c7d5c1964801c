/*
 * Holds scene-dressing helpers for Unity objects: swapping a texture and matching the aspect
 * ratio, scaling scene light intensity, rebuilding a scene, moving grouped scene pieces to the
 * positions in a SceneEmissionRecord, and preparing loaded objects with layers, colliders,
 * emission levels, light states and OldColor tags. The class is reached through a lazily created
 * shared instance. CreateScene hands the loaded model list to CreateScenei as a coroutine on
 * UIManager.Self, so UIManager must have run Awake first. Most helpers walk a GameObject's
 * hierarchy, and several expect an ObjectData component on the object they receive.
 */
#pragma warning disable 0628,0114,0108
using System;
using UnityEngine;
using System.Collections.Generic;
using ZXing;
using ZXing.Common;
using System.Linq;
using LitJson;
using XLua;
using System.Collections;
public partial class ObjManager{
    public bool bRepace;
    private static ObjManager _Self;

    /// <summary>
    /// Lazily creates one shared instance.
    /// </summary>
    public static ObjManager Instance()
    {
        if (_Self == null)
        {
            _Self = new ObjManager();
        }
        return _Self;
    }

    /// <summary>
    /// Puts tex on every MeshRenderer under go, and on the emission map where the shader has one,
    /// then stores it as the ObjectData icon, so go must carry ObjectData. Reading .material gives
    /// each renderer its own material instance, so other objects sharing the material are not
    /// changed.
    /// </summary>
    public void SetTex(GameObject go, Texture tex)
    {
        if (go != null && tex != null)
        {
            MeshRenderer[] meshRs = go.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshRs.Length; i++)
            {
                meshRs[i].material.mainTexture = tex;
                if (meshRs[i].material.HasProperty("_EmissionMap"))
                {
                    meshRs[i].material.SetTexture("_EmissionMap", tex);
                }
            }
            go.GetComponent<ObjectData>().icon = tex;
            // Widens x by the texture's aspect ratio and forces z to 1; a 512x256 texture on scale
            // x 1 gives x 2. The factor applies to the current x, so a second call multiplies it
            // again.
            go.transform.localScale = new Vector3(go.transform.localScale.x * tex.width / tex.height, go.transform.localScale.y, 1);
        }
    }

    //  检查桌子的桌花是否需要清除
    public bool CheckTableFlowerClear(string datName)
    {
        // Only these two names return false; any other name returns true, and a null datName
        // throws.
        if (datName.Equals("Flower/hy_zh_00") || datName.Equals("Table/ybh_0"))
            return false;
        return true;
    }

    public void SetSceneColor(float trueValue)
    {
        //场景光设置
        SkyLight[] skyls = UnityEngine.Object.FindObjectsOfType<SkyLight>();
        for (int i = 0; i < skyls.Length; i++)
        {
            if (skyls[i].gameObject.GetComponent<Light>() != null)
            {
                // Scales from the stored base lightIntensity rather than the current intensity, so
                // repeated calls do not compound: a base of 2 with trueValue 0.5 gives 1.
                skyls[i].gameObject.GetComponent<Light>().intensity = skyls[i].lightIntensity * trueValue;
            }
        }
    }
    //场景的创建流程
    public IEnumerator CreateScene(string fileName)
    {
        GameObject go_scene = GameObject.Find("MainScene");
        if (go_scene)
        {
            // Destroy is deferred to the end of the frame, so the old MainScene still exists while
            // the new build is being requested.
            GameObject.Destroy(go_scene);
        }

        //开始创建Scene

        //先将摄像机位置归位
        Camera.main.transform.position = new Vector3(0f, 7f, 20f);
        Camera.main.transform.localEulerAngles = new Vector3(0f, 180f, 0f);

        // The scene is actually built in the callback: CreateScenei runs as a separate coroutine
        // on UIManager.Self once the model list arrives, so this coroutine finishes before the
        // scene exists.
        AllDats.Self.GetMoXingLieBiaoByFileNamei(null, fileName, (oc) =>
        {
            UIManager.Self.StartCoroutine(CreateScenei(oc, fileName));
        });
        yield return null;

    }
    
    //根据端口礼包，切换对应场景的，物体设置
    public void OnChangeSceneChangeYiJianBuZhiPos(SceneEmissionRecord sceneEmissionRecord)
    {
        IsYiJianBuZhi[] isYiJianBuZhis = UnityEngine.Object.FindObjectsOfType<IsYiJianBuZhi>();
        // Groups every IsYiJianBuZhi in the scene by type. The first loop pulls out the three
        // groups that have to travel with other pieces, and the second loop moves each group to
        // the matching array in the record. Every record array is indexed by j, so it needs at
        // least as many entries as its group.
        List<IGrouping<YiJianBuZhiType, IsYiJianBuZhi>> yiJianBuZhiType = isYiJianBuZhis.GroupBy(o => o.type).ToList();

        List<IsYiJianBuZhi> zhuohua = new List<IsYiJianBuZhi>();
        List<IsYiJianBuZhi> zhuohua_2 = new List<IsYiJianBuZhi>();
        List<IsYiJianBuZhi> qiandao = new List<IsYiJianBuZhi>();

        for (int a = 0; a < yiJianBuZhiType.Count; a++)
        {
            switch (yiJianBuZhiType[a].Key)
            {
                case YiJianBuZhiType.zhuohua:
                    zhuohua = yiJianBuZhiType[a].ToList();
                    break;
                case YiJianBuZhiType.listpoint:
                    zhuohua_2 = yiJianBuZhiType[a].ToList();
                    break;
                case YiJianBuZhiType.qiandaozhuo:
                    qiandao = yiJianBuZhiType[a].ToList();
                    break;
                default:
                    break;
            }
        }

        for (int i = 0; i < yiJianBuZhiType.Count; i++)
        {
            // Only world position is copied for most types; the dengguang types also copy
            // localEulerAngles.
            List<IsYiJianBuZhi> item = yiJianBuZhiType[i].ToList();
            switch (yiJianBuZhiType[i].Key)
            {
                case YiJianBuZhiType.beijing:
                    for (int j = 0; j < item.Count; j++)
                        item[j].transform.position = sceneEmissionRecord.beijing[j].transform.position;
                    break;
                case YiJianBuZhiType.wutai:
                    for (int j = 0; j < item.Count; j++)
                        item[j].transform.position = sceneEmissionRecord.wutai[j].transform.position;
                    break;
                case YiJianBuZhiType.ttai:
                    for (int j = 0; j < item.Count; j++)
                    {
                        for (int a = 0; a < zhuohua_2.Count; a++)
                        {
                            // SetParent keeps world position by default, so attaching, moving the
                            // ttai and detaching shifts every listpoint by the ttai's move. If a
                            // ttai goes from (0,0,0) to (5,0,0), each listpoint gains 5 on x. With
                            // several ttai, each move is added. Afterwards the listpoints sit at
                            // the scene root.
                            zhuohua_2[a].transform.SetParent(item[j].transform);
                        }
                        item[j].transform.position = sceneEmissionRecord.ttai[j].transform.position;
                        for (int a = 0; a < zhuohua_2.Count; a++)
                        {
                            zhuohua_2[a].transform.SetParent(null);
                        }
                    }
                    break;
                case YiJianBuZhiType.zhuoyi:
                    for (int j = 0; j < item.Count; j++)
                    {
                        // Pairs zhuohua and zhuoyi one to one by index, so the zhuohua group needs
                        // at least as many members as zhuoyi. Each flower moves with its table and
                        // then ends up at the scene root.
                        zhuohua[j].transform.SetParent(item[j].transform);
                        item[j].transform.position = sceneEmissionRecord.zhuoyi[j].transform.position;
                        zhuohua[j].transform.SetParent(null);
                    }
                    break;
                case YiJianBuZhiType.yizi:
                    for (int j = 0; j < item.Count; j++)
                        item[j].transform.position = sceneEmissionRecord.yizi[j].transform.position;
                    break;
                case YiJianBuZhiType.diaoding:
                    for (int j = 0; j < item.Count; j++)
                        item[j].transform.position = sceneEmissionRecord.diaoding[j].transform.position;
                    break;
                case YiJianBuZhiType.dengguang6:
                    for (int j = 0; j < item.Count; j++)
                    {
                        item[j].transform.position = sceneEmissionRecord.dengguang6[j].transform.position;
                        item[j].transform.localEulerAngles = sceneEmissionRecord.dengguang6[j].transform.localEulerAngles;
                    }
                    break;
                case YiJianBuZhiType.dengguang:
                    for (int j = 0; j < item.Count; j++)
                    {
                        item[j].transform.position = sceneEmissionRecord.dengguang[j].transform.position;
                        item[j].transform.localEulerAngles = sceneEmissionRecord.dengguang[j].transform.localEulerAngles;
                    }
                    break;
                case YiJianBuZhiType.dengguang8:
                    for (int j = 0; j < item.Count; j++)
                    {
                        item[j].transform.position = sceneEmissionRecord.dengguang8[j].transform.position;
                        item[j].transform.localEulerAngles = sceneEmissionRecord.dengguang8[j].transform.localEulerAngles;
                    }
                    break;
                case YiJianBuZhiType.dengguang10:
                    for (int j = 0; j < item.Count; j++)
                    {
                        item[j].transform.position = sceneEmissionRecord.dengguang10[j].transform.position;
                        item[j].transform.localEulerAngles = sceneEmissionRecord.dengguang10[j].transform.localEulerAngles;
                    }
                    break;
                case YiJianBuZhiType.qiandaoqu:
                    for (int j = 0; j < item.Count; j++)
                    {
                        for (int a = 0; a < qiandao.Count; a++)
                        {
                            // Uses the same attach, move and detach step as ttai: every
                            // qiandaozhuo follows each qiandaoqu move.
                            qiandao[a].transform.SetParent(item[j].transform);
                        }
                        item[j].transform.position = sceneEmissionRecord.qiandaoqu[j].transform.position;
                        for (int a = 0; a < qiandao.Count; a++)
                        {
                            qiandao[a].transform.SetParent(null);
                        }
                    }
                    break;
                case YiJianBuZhiType.changwaiqu:
                    for (int j = 0; j < item.Count; j++)
                        item[j].transform.position = sceneEmissionRecord.changwaiqu[j].transform.position;
                    break;
                case YiJianBuZhiType.wutaidengguang:
                    for (int j = 0; j < item.Count; j++)
                        item[j].transform.position = sceneEmissionRecord.wutaidengguang[j].transform.position;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Turns off shadow receiving depth-first for every descendant renderer; obj's own renderer is
    /// left unchanged.
    /// </summary>
    private void ReceiveShadowsFalse(Transform obj)
    {
        for (int i = 0; i < obj.childCount; i++)
        {
            Transform child = obj.GetChild(i);
            ReceiveShadowsFalse(child);
            MeshRenderer mr = child.GetComponent<MeshRenderer>();
            if (mr != null)
            {
                mr.receiveShadows = false;
            }
        }
    }
    private void ChangeOldSceneShader(GameObject go_scene)
    {
        MeshRenderer[] sceneMeshs = go_scene.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < sceneMeshs.Length; i++)
        {
            for (int j = 0; j < sceneMeshs[i].materials.Length; j++)
            {
                if (sceneMeshs[i].materials[j].shader.name.Contains("Legacy Shaders/Self-Illumin/"))
                {
                    // Scales the rgb of Legacy self-illumin materials to 55%; (1, 0.5, 0.2)
                    // becomes (0.55, 0.275, 0.11). The three-argument Color sets alpha to 1.
                    Color a = sceneMeshs[i].materials[j].color;
                    sceneMeshs[i].materials[j].color = new Color(a.r * 0.55f, a.g * 0.55f, a.b * 0.55f);
                }
            }
        }
    }

    //计算自发光物体的自发光程度
    public void SetEmissionPercent(GameObject g)
    {
        // Takes the largest single channel of any _EmissionColor under g and maps it to 0.5 +
        // max/2. A max of 0.6 gives 0.8, no emissive material gives 0.5, and HDR channels above 1
        // are not clamped, so 2 gives 1.5. g must carry ObjectData.
        MeshRenderer[] mrs = g.GetComponentsInChildren<MeshRenderer>();
        float maxMagnitude = 0;
        for (int i = 0; i < mrs.Length; i++)
        {
            for (int j = 0; j < mrs[i].materials.Length; j++)
            {
                if (mrs[i].materials[j].HasProperty("_EmissionColor"))
                {
                    Color a = mrs[i].materials[j].GetColor("_EmissionColor");
                    if (a.r > maxMagnitude)
                    {
                        maxMagnitude = a.r;
                    }
                    if (a.g > maxMagnitude)
                    {
                        maxMagnitude = a.g;
                    }
                    if (a.b > maxMagnitude)
                    {
                        maxMagnitude = a.b;
                    }
                }
            }
        }
        g.GetComponent<ObjectData>().emissionPercent = maxMagnitude * 0.5f + 0.5f;
    }

    //递归设置go的layer
    public void SetLayer(GameObject go, int layer)
    {
        // Sets the layer on go itself and then recurses into every descendant.
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            SetLayer(go.transform.GetChild(i).gameObject, layer);
        }
    }

    //添加MeshCollider(碰撞体)
    public void AddMeshCollider(GameObject go)
    {
        MeshFilter meshFilter = go.GetComponent<MeshFilter>();
		// A name containing NoCollider skips only this object; its children are still visited by
		// the recursion below.
		if (meshFilter != null && !go.name.Contains("NoCollider"))
        {
            // Reuses an existing MeshCollider instead of adding a second one. inflateMesh is set
            // only when the filter has a mesh.
            MeshCollider mc = go.GetComponent<MeshCollider>();
            if (mc)
            {
                mc.inflateMesh = meshFilter.mesh != null;
            }
            else
            {
                go.AddComponent<MeshCollider>().inflateMesh = meshFilter.mesh != null;
            }
        }

        for (int i = 0; i < go.transform.childCount; i++)
        {
            AddMeshCollider(go.transform.GetChild(i).gameObject);
        }
    }

    //检查非大广灯的灯光是否需要自动开启
    public void CheckLight(GameObject go)
    {
        ObjectData od = go.GetComponent<ObjectData>();
        if (od != null)
        {
            if (od.type == ObjectData.MeshType.Light)
            {
                // Lights other than DaGuangDeng start switched off: their animations are disabled
                // and their LightGos are deactivated.
                if (od.lightClass != ObjectData.LightClass.DaGuangDeng)
                {
                    if (go.GetComponent<LightControl>() && go.GetComponent<LightControl>().jiazi.Length > 0)
                    {
                        LightControl LightControl = go.GetComponent<LightControl>();
                        if (LightControl.jiazi.Length > 0)
                        {
                            for (int b = 0; b < LightControl.jiazi.Length; b++)
                            {
                                // AddComponent runs on every call, so calling CheckLight twice
                                // gives each jiazi a second OldColor.
                                LightControl.jiazi[b].AddComponent<OldColor>().UpdateColor(false);
                            }
                        }
                    }
                    LightAni[] lightAnis = go.GetComponentsInChildren<LightAni>();
                    for (int i = 0; i < lightAnis.Length; i++)
                    {
                        lightAnis[i].enabled = false;
                    }

                    for (int i = 0; i < od.LightGos.Length; i++)
                    {
                        od.LightGos[i].SetActive(false);
                    }
                }
            }
            // Runs for any object with ObjectData, not only lights; it deactivates every active
            // particle system under go, including one on go itself.
            ParticleSystem[] ps = go.transform.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < ps.Length; i++)
            {
                ps[i].gameObject.SetActive(false);
            }
        }
    }
    //添加颜色替换脚本
    public void AddColorTag(GameObject go)
    {
        ObjectData od = go.GetComponent<ObjectData>();
        if (od != null)
        {
            // Light objects get no OldColor tags at all.
            if (od.type == ObjectData.MeshType.Light)
            {
                return;
            }
        }
        if (go.GetComponent<MeshRenderer>() != null)
        {
            if (!go.GetComponent<OldColor>())
            {
                go.AddComponent<OldColor>().UpdateColor(false);
            }
        }
        // GetComponentsInChildren also returns go's own renderer. The presence check keeps it to
        // one OldColor per renderer object, here and on later calls.
        MeshRenderer[] render = go.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < render.Length; i++)
        {
            if (!render[i].GetComponent<OldColor>())
            {
                render[i].gameObject.AddComponent<OldColor>().UpdateColor(false);
            }
        }
    }
}
