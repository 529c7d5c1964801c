using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// 设计场景里创建场景和物体（另一半见 ObjManager_Hotfix）
/// </summary>
public partial class ObjManager
{
    /// <summary>
    /// 按产品创建场景：下载后作为 MainScene 放进设计场景
    /// </summary>
    public IEnumerator CreateScenei(OneChanPin oc, string fileName)
    {
        if (oc != null)
        {
            GameObject[] gos = null;
            // LoadGameObjects calls back before it ends, so gos is set once this yield returns. A
            // failed download gives an empty array, not null.
            yield return LoadGameObjects(oc.DatUrl, g => gos = g);
            for (int i = 0; i < gos.Length; i++)
            {
                GameObject go = UnityEngine.Object.Instantiate(gos[i]);
                // Every copy is named MainScene; AssetLoad looks up the floor as
                // "MainScene/Plane".
                go.name = "MainScene";
                ReceiveShadowsFalse(go.transform);
                ChangeOldSceneShader(go);
                AddMeshCollider(go);
            }
        }
        // This is set on every path, including a null product and a failed download.
        BrushManager.Self.bool_CanContinue = true;
    }

    /// <summary>
    /// 按产品创建物体：下载模型，设好物体数据，放到 parent 下，没有 parent 时交给画笔摆放
    /// </summary>
    public IEnumerator CreateGameObject(string _name, GameObject parent, Action<GameObject> action, OneChanPin chanPin)
    {
        GameObject[] gos = null;
        yield return LoadGameObjects(chanPin.DatUrl, g => gos = g);
        for (int i = 0; i < gos.Length; i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(gos[i]);
            go.name = _name;
            // An ObjectData already on the prefab is reused; otherwise one is added.
            ObjectData od = go.GetComponent<ObjectData>();
            if (!od)
            {
                od = go.AddComponent<ObjectData>();
            }
            // Without a remark, type and lightClass keep the prefab's values or their defaults.
            if (chanPin.ChanPinRemark != null)
            {
                od.type = chanPin.ChanPinRemark.type;
                od.lightClass = chanPin.ChanPinRemark.lightClass;
            }
            od.chanPin = chanPin;
            SetEmissionPercent(go);
            AddMeshCollider(go);
            CheckLight(go);
            AddColorTag(go);
            if (parent)
            {
                // Passing false keeps the prefab's local position, rotation and scale rather than
                // its world ones.
                go.transform.SetParent(parent.transform, false);
            }
            else
            {
                BrushManager.Self.SetBrush(go);
            }
            if (action != null)
            {
                // Called once for each object in the bundle.
                action(go);
            }
        }
        BrushManager.Self.bool_CanContinue = true;
    }

    /// <summary>
    /// 载入保存的方案文件
    /// </summary>
    public IEnumerator CreateSceneWhenOpeni(string file)
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.Open(file);
        BrushManager.Self.bool_CanContinue = true;
        yield return null;
    }

    /// <summary>
    /// 创建本地模型：把本地文件夹里的图片贴在面片上，交给画笔摆放
    /// </summary>
    public IEnumerator CreatLocalModel(string folderName, string file)
    {
        using (WWW www = new WWW("file://" + Path.Combine(VersionController.Instance.persistentDataPath, folderName, file)))
        {
            yield return www;
            GameObject go = GameObject.CreatePrimitive(PrimitiveType.Quad);
            go.name = Path.GetFileNameWithoutExtension(file);
            ObjectData od = go.AddComponent<ObjectData>();
            // There is no break, so the last MeshType whose folder matches wins. With no match,
            // type keeps its default.
            foreach (ObjectData.MeshType t in Enum.GetValues(typeof(ObjectData.MeshType)))
            {
                if (UIView.Self.GetFolderName(t) == folderName)
                {
                    od.type = t;
                }
            }
            SetTex(go, www.texture);
            AddMeshCollider(go);
            BrushManager.Self.SetBrush(go);
        }
        BrushManager.Self.bool_CanContinue = true;
    }

    /// <summary>
    /// 取出资源包里的全部物体：程序自带的直接用，否则下载
    /// </summary>
    private IEnumerator LoadGameObjects(string url, Action<GameObject[]> action)
    {
        // Models bundled under Resources come first; the url is downloaded only when this returns
        // null.
        GameObject[] gos = ResourceManager.GetInstance().LoadGameObjectAll(url);
        if (gos == null)
        {
            using (WWW www = new WWW(url))
            {
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    AssetBundle bundle = www.assetBundle;
                    gos = bundle.LoadAllAssets<GameObject>();
                    // Unload(false) frees the bundle but keeps the loaded prefabs, which the
                    // callers instantiate afterwards.
                    bundle.Unload(false);
                }
                else
                {
                    Debug.LogError(www.error);
                    // An empty array lets the callers' loops run zero times.
                    gos = new GameObject[0];
                }
            }
        }
        action(gos);
    }
}
