/*
 * Opens a saved scene design: it reads an XML design file from a local cache or downloads it, then
 * fills sceneDesignData from the root element's attributes and from every "GameObject" child, one
 * OpenData record each. Root parsing sets lights, particle effects, camera and music right away,
 * while LoadAll later builds the venue, carpet and sky from asset bundles and then each small
 * object in list order. Each object's callback gets its list_OD index, so that index ties a built
 * object back to its record. After all objects exist, shadows and stored group scales are applied
 * and OnLoadSceneOK restores the camera and strips helper components; OnDisable undoes the
 * lighting and effect changes and disposes the data.
 */
using CodeQiniu;
using LitJson;
using QiniuCode;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene-opening component derived from ShowHideObject; its inspector fields supply the camera,
/// effect roots, prefabs, textures and fonts that the parse and build steps switch on and fill.
/// </summary>
public class OpenScene : ShowHideObject
{
    /// <summary>
    /// Tag put on generated parents (CreateObj, SetGroupsWhenOpen) and on the ZaltaDorSky object;
    /// CleatUpAllScene destroys everything with it, and OnLoadSceneOK strips helper components from
    /// everything with it.
    /// </summary>
    public const string objTag = "OpenSceneObj";

    /// <summary>
    /// Restricted to the UI layer while loading, placed from the design's camera values, given a
    /// Move component when loading ends and stripped of that Move in OnDisable.
    /// </summary>
    public Camera mCamera;

    /// <summary>
    /// “光效” 物体显示。。。
    /// </summary>
    public GameObject _liuguang;

    /// <summary>
    /// “灯" 物体显示。。。
    /// </summary>
    public GameObject lights;

    /// <summary>
    /// Root of the fog effects; SetDataFogParticle turns it on for FogParticle "0" and off for any
    /// other value.
    /// </summary>
    public GameObject _fogparticle;

    /// <summary>
    /// Root of the snow effects, switched by SetDataSnowParticle in the same way as the fog root.
    /// </summary>
    public GameObject _snowparticle;

    /// <summary>
    /// Root whose child renderers get a texture from tex2dBanDian and an optional tint when
    /// BanDianDeng is "0".
    /// </summary>
    public GameObject _bandiandeng;

    /// <summary>
    /// 默认阴影
    /// </summary>
    public Material defMat;

    /// <summary>
    /// 图片展示的prefab
    /// </summary>
    public GameObject pic;

    /// <summary>
    /// 图片展示的prefab
    /// </summary>
    public GameObject picFowler;

    /// <summary>
    /// Projection prefab used when the object's SetPicSpace.picType is DaoJu.
    /// </summary>
    public GameObject picDaoJu;
    /// <summary>
    /// Projection prefab used for SetPicSpace.PicType.Roat.
    /// </summary>
    public GameObject picRoat;
    /// <summary>
    /// Projection prefab used for SetPicSpace.PicType.RoatDaoJu.
    /// </summary>
    public GameObject picRoatDaoJu;
    /// <summary>
    /// Projection prefab used for SetPicSpace.PicType.RoatFlow.
    /// </summary>
    public GameObject picRoatFowler;

    /// <summary>
    /// Shared state for one open: root parsing writes its scene fields, PaserGameObject appends to
    /// list_OD, the build steps read both, and OnDisable disposes it.
    /// </summary>
    public OneSceneDesignData sceneDesignData;

    /// <summary>
    /// Default material for CreateObj shapes and FlyingText when the graphics device is not of the
    /// Integrated type.
    /// </summary>
    public Material matCreateObj;
    /// <summary>
    /// Material swapped in for matCreateObj when GraphicsDevice reports the Integrated type.
    /// </summary>
    public Material matCreateObjJiCheng;

    /// <summary>
    /// Fog variants; FogParticleTurn indexes this array, and the chosen entry is the only one left
    /// active.
    /// </summary>
    public GameObject[] particleGO;

    /// <summary>
    /// Snow variants, selected by SnowParticleTurn in the same one-active way as particleGO.
    /// </summary>
    public GameObject[] particleGOXue;

    /// <summary>
    /// Cookie textures for the lights under _liuguang, indexed by LiuGuangTurn; entry 0 is the
    /// fallback for the custom-file case.
    /// </summary>
    public List<Texture2D> tex2d;

    /// <summary>
    /// Textures for the _bandiandeng renderers, indexed by BanDianDengTurn.
    /// </summary>
    public List<Texture2D> tex2dBanDian;

    public List<Texture2D> tex2dDengGuang;

    /// <summary>
    /// Fonts searched by GetFontAsset, which compares each entry's font name with the saved name.
    /// </summary>
    public List<TMP_FontAsset> tMP_FontAssets;

    #region 解析library
    /// <summary>
    /// 传入 大物体信息
    /// </summary>
    /// <param name="d"></param>
    public void Open(DescriptionOfAProduct d)
    {
        // false skips hiding ParticleHua and showing panelLoad3DShow, which the scan-code entry
        // point does through the default argument.
        OnOpen(false);
        // Hands the product to panelLiCheng; SetDataMusic later writes mp3_url on that panel's
        // nowDescriptionOfAProduct and OnLoadSceneOK calls its LoadMusic.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.SetSceneData(d);
        // The music button shows only when mp3_url is non-null, has at least one entry and that
        // first entry is not empty.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.btnMusic.gameObject.SetActive(d.mp3_url != null && d.mp3_url.Count > 0 && !string.IsNullOrEmpty(d.mp3_url[0]));
        // Only the first entry of file_url is used as the design source.
        string xmlPath = d.file_url[0];

        // The cache key is the bare file name, so a URL ending in "/plans/a.xml" maps to
        // ".../AssetBundles/Dat/a.xml" and two designs with the same file name share one cache
        // file.
        string fi_path = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Dat/" + Path.GetFileName(xmlPath);
        // An existing cache file is parsed at once with no freshness check; only a missing file
        // triggers a download.
        if (File.Exists(fi_path))
        {
            Debug.Log(string.Format("加载：{0}",fi_path));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(fi_path);
            ParseXml(xmlDoc);
        
        }
        else
        {
            // The coroutine downloads, writes the cache file, then parses it, so parsing happens
            // frames later than in the cached branch.
            StartCoroutine(DownXml(fi_path,xmlPath));
        }
    }

    /// <summary>
    /// 扫码进入方案
    /// </summary>
    /// <param name="p"></param>
    public void Open(string p)
    {
        // Here p may be a local path; if a file is there it is loaded directly instead of through
        // the cache folder.
        if (File.Exists(p))
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A load error shows a prompt and returns before OnOpen, so the view is not shown for
            // an unreadable file.
            try
            {
                xmlDoc.Load(p);
            }
            catch (System.Exception)
            {
                ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("读取文件失败！");
                return;
            }
            // Called only after a successful load, with the default that also hides ParticleHua
            // and shows the 3D loading panel.
            OnOpen();
            Debug.Log(string.Format("加载：{0}", p));
            ParseXml(xmlDoc);

        }
        else
        {
            // p is treated as a URL; the cache path takes its file name, as in the other Open
            // overload.
            OnOpen();
            string fi_path = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Dat/" + Path.GetFileName(p);
            StartCoroutine(DownXml(fi_path,p));
        }
    }

    //当进入场景调用
    public void OnOpen(bool isSaoMa = true)
    {
        base.Show();
        if(isSaoMa)
        {
            ASingletonObject<ParticleHua>.Instance.Hide();
            ASingletonObject<CanvasSpaceCamera>.Instance.panelLoad3DShow.Show();
        }
        // 1 << layer gives a mask with one bit set, e.g. the built-in UI layer 5 gives 32, so only
        // UI is drawn until OnLoadSceneOK sets the mask back to -1.
        mCamera.cullingMask = 1 << LayerMask.NameToLayer("UI");
    }

    /// <summary>
    /// Writes the downloaded bytes to the cache path, replacing any older copy, and then parses
    /// from disk.
    /// </summary>
    public IEnumerator DownXml(string save, string path)
    {
        // The yield waits for the transfer to finish before the bytes are read.
        WWW www = new WWW(path);
        yield return www;
        // FileMode.Create truncates an existing file, and the stream is closed before
        // XmlDocument.Load so the reader sees the complete content.
        FileStream fs = new FileStream(save, FileMode.Create);
        byte[] bytes = www.bytes;
        int length = bytes.GetLength(0);
        fs.Write(bytes, 0, length);
        fs.Close();
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(save);
        ParseXml(xmlDoc);
    }

    /// <summary>
    /// Parses a loaded design; LoadAll starts only from here, after every record has been read.
    /// </summary>
    public void ParseXml(XmlDocument xml)
    {
        // The root element must be named "Scene201808"; any other root makes this method do
        // nothing, so no scene is built.
        XmlNode xmlRoot = xml.SelectSingleNode("Scene201808");
        if (xmlRoot != null)
        {
            // Root attributes are read first, so sceneColor and the other scene fields exist
            // before any object record is parsed or built.
            ParseXmlEleRoot(xmlRoot);
            XmlNodeList childs = xmlRoot.ChildNodes;
            for (int i = 0; i < childs.Count; i++)
            {
                XmlElement ele = childs[i] as XmlElement;
                // Only children named "GameObject" become object records; their document order
                // becomes list_OD order and so the creation order in CreateObject.
                if (ele.Name == "GameObject")
                {
                    PaserGameObject(ele);
                }
            }
            // Started after the loop so list_OD holds every record before CreateObject walks it.
            StartCoroutine(LoadAll());
        }
    }

    /// <summary>
    /// Copies scene-level attributes from the root into sceneDesignData and the effect objects.
    /// </summary>
    public void ParseXmlEleRoot(XmlNode root)
    {
        XmlElement ele = root as XmlElement;
        // The Name attribute gates all scene settings; without it none of the steps below run and
        // the scene name stays as it was.
        if (ele.HasAttribute("Name"))
        {
            //场景信息
            SetDataSceneNameCamPosRot(ele);
            // Order matters below: SetDataSceneSky must precede SetDataBlackSceneSkyLD, which
            // reads skyname when its own attribute is absent, and SetDataSceneColor must precede
            // steps whose ColorParse calls can scale sceneColor.
            SetDataLightSceneLD(ele);
            SetDataLightShadow(ele);
            SetDataBlackSceneLD(ele);
            SetDataSceneSky(ele);
            SetDataBlackSceneSkyLD(ele);
            SetDataSceneCarpet(ele);
            SetDataSceneColor(ele);
            SetDataLiuGuang(ele);
            SetDataFogParticle(ele);
            SetDataSnowParticle(ele);
            SetDataBanDianDeng(ele);
            SetDataMusic(ele);
            SetDataQiFenDaoJu(ele);
            SetDataChangWaiQuQianDaoQu(ele);
        }
    }

    /// <summary>
    /// 解析场外区/前导区数据代码
    /// </summary>
    /// <param name="eleRoot">Ele root.</param>
    public void SetDataChangWaiQuQianDaoQu(XmlElement eleRoot)
    {
        sceneDesignData.ChuangWaiQu = eleRoot.HasAttribute("ChuangWaiQu");
        sceneDesignData.QianDaoQu = eleRoot.HasAttribute("QianDaoQu");
    }

    /// <summary>
    /// 解析气氛道具开关
    /// </summary>
    /// <param name="eleRoot"></param>
    public void SetDataQiFenDaoJu(XmlElement eleRoot)
    {
        if (eleRoot.HasAttribute("QiFenDaoJu"))
        {
            // "0" means on here: the flag becomes true only for "0" and false for any other value,
            // while an absent attribute leaves the previous value.
            sceneDesignData.ifQiFen = (eleRoot.GetAttribute("QiFenDaoJu") == "0");
        }
    }

    /// <summary>
    /// 解析音乐开关
    /// </summary>
    /// <param name="eleRoot"></param>
    public void SetDataMusic(XmlElement eleRoot)
    {
        if (eleRoot.HasAttribute("Music"))
        {
            // Music must be "0" and MusicTurn present; then mp3_url becomes a one-entry list
            // addressed in the storage host's Adesign folder and ending in the MusicTurn value.
            if (eleRoot.GetAttribute("Music") == "0")
            {
                if (eleRoot.HasAttribute("MusicTurn"))
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.nowDescriptionOfAProduct.mp3_url = new List<string>() { "https://storage.example//Adesign/" + eleRoot.GetAttribute("MusicTurn") };
                }
            }
        }
    }

    /// <summary>
    /// Switches the _bandiandeng effect; without the BanDianDeng attribute its current active state
    /// is kept.
    /// </summary>
    public void SetDataBanDianDeng(XmlElement eleRoot)
    {
        if (eleRoot.HasAttribute("BanDianDeng") )
        {
            if(eleRoot.GetAttribute("BanDianDeng") == "0")
            {
                _bandiandeng.SetActive(true);
                if (eleRoot.HasAttribute("BanDianDengTurn"))
                {
                    // BanDianDengTurn must be a valid index into tex2dBanDian; without it the
                    // effect is shown with its existing textures and tint.
                    int indexLay = int.Parse(eleRoot.GetAttribute("BanDianDengTurn"));
                    Renderer[] classnames = _bandiandeng.GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < classnames.Length; i++)
                    {
                        // Renderer.material gives each renderer its own material instance, so the
                        // texture and tint change only these renderers; the tint is applied only
                        // when a texture index is present, since it sits inside this loop.
                        classnames[i].material.SetTexture("_MainTex", tex2dBanDian[indexLay]);
                        if (eleRoot.HasAttribute("BanDianDengColor"))
                        {
                            classnames[i].material.SetColor("_TintColor", ColorParse(eleRoot.GetAttribute("BanDianDengColor")));
                        }
                    }
                }
            }
            else
            {
                _bandiandeng.SetActive(false);
            }
        }      
    }

    /// <summary>
    /// Switches the snow effect and picks one variant from particleGOXue.
    /// </summary>
    public void SetDataSnowParticle(XmlElement eleRoot)
    {
        if (eleRoot.HasAttribute("SnowParticle"))
        {
            if (eleRoot.GetAttribute("SnowParticle") == "0")
            {
                _snowparticle.SetActive(true);

                if (eleRoot.HasAttribute("SnowParticleTurn"))
                {
                    int indexLay = int.Parse(eleRoot.GetAttribute("SnowParticleTurn"));
                    // All variants are turned off first so that exactly the indexed one stays
                    // active; without SnowParticleTurn the variants keep their previous states.
                    for (int i = 0; i < particleGOXue.Length; i++)
                    {
                        particleGOXue[i].SetActive(false);
                    }
                    particleGOXue[indexLay].SetActive(true);
                }
            }
            else
            {
                _snowparticle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Switches the fog effect and picks one variant from particleGO, like the snow method.
    /// </summary>
    public void SetDataFogParticle(XmlElement eleRoot)
    {
        if (eleRoot.HasAttribute("FogParticle"))
        {
            if (eleRoot.GetAttribute("FogParticle") == "0")
            {
                _fogparticle.SetActive(true);

                if (eleRoot.HasAttribute("FogParticleTurn"))
                {
                    int indexLay = int.Parse(eleRoot.GetAttribute("FogParticleTurn"));
                    // Same one-active rule: every fog variant off, then
                    // particleGO[FogParticleTurn] on.
                    for (int i = 0; i < particleGO.Length; i++)
                    {                      
                        particleGO[i].SetActive(false);
                    }
                    particleGO[indexLay].SetActive(true);
                }
            }
            else
            {
                _fogparticle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 解析光效数据
    /// </summary>
    /// <param name="eleRoot"></param>
    public void SetDataLiuGuang(XmlElement eleRoot)
    {
        if (eleRoot.HasAttribute("LiuGuang"))
        {
            if (eleRoot.GetAttribute("LiuGuang") == "0")
            {
                _liuguang.SetActive(true);
                if (eleRoot.HasAttribute("LiuGuangTurn"))
                {
                    // Any LiuGuangTurn other than "17" indexes tex2d directly, e.g. "3" gives
                    // every active child light tex2d[3] as cookie.
                    if (eleRoot.GetAttribute("LiuGuangTurn") != "17")
                    {
                        Light[] classnames = _liuguang.GetComponentsInChildren<Light>();
                        for (int i = 0; i < classnames.Length; i++)
                        {
                            classnames[i].cookie = tex2d[int.Parse(eleRoot.GetAttribute("LiuGuangTurn"))];
                        }
                    }
                    else
                    {
                        // For "17" the cookie comes from the file named by LiuGuangName; a missing
                        // attribute or a missing file falls back to tex2d[0].
                        if (eleRoot.HasAttribute("LiuGuangName"))
                        {
                            if (File.Exists(eleRoot.GetAttribute("LiuGuangName")))
                            {
                                WWW www = new WWW("file://" + eleRoot.GetAttribute("LiuGuangName"));
                                Light[] classnames = _liuguang.GetComponentsInChildren<Light>();
                                for (int i = 0; i < classnames.Length; i++)
                                {
                                    classnames[i].cookie = www.texture;
                                }
                            }
                            else
                            {
                                Light[] classnames = _liuguang.GetComponentsInChildren<Light>();
                                for (int i = 0; i < classnames.Length; i++)
                                {
                                    classnames[i].cookie = tex2d[0];
                                }
                            }
                        }
                        else
                        {
                            Light[] classnames = _liuguang.GetComponentsInChildren<Light>();
                            for (int i = 0; i < classnames.Length; i++)
                            {
                                classnames[i].cookie = tex2d[0];
                            }
                        }
                    }
                }
                // IsZiDingYiLiuGuang "1" passes isOpen false, so each light gets the fixed
                // LiuGuangYanSe colour; any other value passes true and each light's
                // LiuGuangDo.Color1 runs. Both need LiuGuangYanSe present.
                if (eleRoot.HasAttribute("IsZiDingYiLiuGuang"))
                {
                    if (eleRoot.GetAttribute("IsZiDingYiLiuGuang").Equals("1"))
                    {
                        if (eleRoot.HasAttribute("LiuGuangYanSe"))
                        {
                            StartCoroutine(SetLiuGuang(eleRoot,false));
                        }
                    }
                    else
                    {
                        if (eleRoot.HasAttribute("LiuGuangYanSe"))
                        {
                            StartCoroutine(SetLiuGuang(eleRoot,true));
                        }
                    }
                }
            }
            else
            {
                _liuguang.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies the LiuGuang colour mode to every light under _liuguang, including inactive ones,
    /// and each of those lights must carry a LiuGuangDo.
    /// </summary>
    public IEnumerator SetLiuGuang(XmlElement eleRoot,bool isOpen = false)
    {
        // Two frame waits pass before the lights are changed, so this runs after the rest of the
        // root parsing in the same frame.
        yield return null;

        yield return null;

        // The colour is parsed in both modes but used only when isOpen is false.
        Color rgb = ColorParse(eleRoot.GetAttribute("LiuGuangYanSe"));

        Light[] classnames = _liuguang.GetComponentsInChildren<Light>(true);

        for (int i = 0; i < classnames.Length; i++)
        {
            // Each light's running colour effect is stopped and a frame passes before the new
            // colour or Color1 is applied, one light at a time, so n lights take n more frames.
            classnames[i].GetComponent<LiuGuangDo>().StopColor();

            yield return null;

            if (isOpen)
            {
                classnames[i].GetComponent<LiuGuangDo>().Color1();
            }
            else
            {
                classnames[i].color = rgb;
            }
        }
    }

    public void SetDataSceneColor(XmlElement eleRoot)
    {
        // ColorParse accepts a Color.ToString form such as "RGBA(1.000, 0.500, 0.000, 1.000)";
        // sceneColor is then the multiplier in ColorParse's numeric fallback.
        if (eleRoot.HasAttribute("SceneColor"))
        {
            sceneDesignData.sceneColor = ColorParse(eleRoot.GetAttribute("SceneColor"));
        }
    }

    public void SetDataSceneCarpet(XmlElement eleRoot)
    {
        // The carpet name is later joined into the carpet bundle URL and cache path in
        // CreateSceneWhenOpen.
        if (eleRoot.HasAttribute("SceneCarpet"))
        {
            sceneDesignData.carpetname = eleRoot.GetAttribute("SceneCarpet");
        }
    }

    public void SetDataBlackSceneSkyLD(XmlElement eleRoot)
    {
        // An explicit attribute wins; otherwise a sky name containing "default" in any case gives
        // 0, which makes CreateScene skip the sky sphere luminance, and any other name gives 0.5.
        sceneDesignData.BlackSceneSkyLD = eleRoot.HasAttribute("BlackSceneSkyLD") ?
                         float.Parse(eleRoot.GetAttribute("BlackSceneSkyLD")) :
                         sceneDesignData.skyname.ToLower().Contains("default") ? 0f : 0.5f;
    }

    public void SetDataSceneSky(XmlElement eleRoot)
    {
        // skyname decides the sky branch in CreateSceneWhenOpen: a "♣" marker, a number, a
        // child-name match, or "default" when empty.
        if (eleRoot.HasAttribute("SceneSky"))
        {
            sceneDesignData.skyname = eleRoot.GetAttribute("SceneSky");
        }
    }

    public void SetDataBlackSceneLD(XmlElement eleRoot)
    {
        float v;
        // A missing or unparsable value keeps the previous BlackSceneLD, which later sets the
        // floor plane and carpet luminance.
        if (eleRoot.HasAttribute("BlackSceneLD") && float.TryParse(eleRoot.GetAttribute("BlackSceneLD"), out v))
        {
            sceneDesignData.BlackSceneLD = v;
        }
    }

    public void SetDataLightShadow(XmlElement eleRoot)
    {
        // Only "1" and "0" change ifShadow; any other text keeps the old value, which
        // SetLightShadow applies after all objects exist.
        if (eleRoot.HasAttribute("LightShadow"))
        {
            string v = eleRoot.GetAttribute("LightShadow");
            if (v == "1")
            {
                sceneDesignData.ifShadow = true;
            }
            else if (v == "0")
            {
                sceneDesignData.ifShadow = false;
            }
        }
    }

    public void SetDataLightSceneLD(XmlElement eleRoot)
    {
        // Scene lights get twice the stored brightness, e.g. LightSceneLD 0.6 gives intensity 1.2
        // on every child of lights.
        if (eleRoot.HasAttribute("LightSceneLD"))
        {
            float v;
            // An unparsable value keeps the earlier LightSceneLD, but the intensities are still
            // rewritten from it below.
            if (float.TryParse(eleRoot.GetAttribute("LightSceneLD"), out v))
            {
                sceneDesignData.LightSceneLD = v;
            }
            // Every direct child of lights must carry a Light component, because GetComponent is
            // used without a check.
            for (int i = 0; i < lights.transform.childCount; i++)
            {
                lights.transform.GetChild(i).GetComponent<Light>().intensity = sceneDesignData.LightSceneLD * 2;
            }
        }
    }

    /// <summary>
    /// Reads the scene name and camera pose and moves the camera at once, before any asset is
    /// loaded.
    /// </summary>
    public void SetDataSceneNameCamPosRot(XmlElement eleRoot)
    {
        sceneDesignData.sceneName = eleRoot.GetAttribute("Name");

        // Vector3Parse expects "(x, y, z)", e.g. "(0.0, 3.5, -10.0)"; absent attributes keep the
        // values already in sceneDesignData.
        if (eleRoot.HasAttribute("CamPosition"))
        {
            sceneDesignData.camPosition = Vector3Parse(eleRoot.GetAttribute("CamPosition"));
        }
        if (eleRoot.HasAttribute("CamRotation"))
        {
            sceneDesignData.camRotation = Vector3Parse(eleRoot.GetAttribute("CamRotation"));
        }

        // Rotation is applied as local Euler angles in degrees, not as a quaternion.
        mCamera.transform.position = sceneDesignData.camPosition;
        mCamera.transform.localEulerAngles = sceneDesignData.camRotation;
    }

    /// <summary>
    /// Build order: venue, carpet and sky first, then objects, then shadows so FindObjectsOfType
    /// sees the new lights, then group scales once SetGroupsWhenOpen has filled the dictionary, and
    /// last the finishing step.
    /// </summary>
    public IEnumerator LoadAll()
    {
        #region 大场景
        yield return CreateScene();
        #endregion

        #region 小物体
        yield return CreateObject();
        #endregion

        SetLightShadow();

        ///////设置父物体偏移位置
        SetTheParentPosLos();

        OnLoadSceneOK();
    }

    /// <summary>
    /// 加载完成时调用
    /// </summary>
    public void OnLoadSceneOK()
    {
        // -1 sets every bit, so all layers render again after loading was drawn with the UI-only
        // mask.
        mCamera.cullingMask = -1;
        // The Move added here is removed again in OnDisable.
        mCamera.gameObject.AddComponent<Move>();
        // Ambient light is turned off while the design is open; OnDisable sets it back to 1.
        RenderSettings.ambientIntensity = 0;
        // The scene lights stay off when any CloseAmbientLight component exists in the loaded
        // scene.
        lights.gameObject.SetActive(!FindObjectOfType<CloseAmbientLight>());
        // Runs after lights is reactivated, so on Integrated devices the intensities set during
        // parsing drop by 20%, e.g. 1.2 becomes 0.96.
        SetLightsLiangDu();
        ASingletonObject<CanvasSpaceCamera>.Instance.imgBg.SetActive(false);
        ASingletonObject<ButtomParticle>.Instance.Hide();
        ASingletonObject<CanvasSpaceCamera>.Instance.panelLoad3DShow.Hide();
        // Restores unit scale on this component's object once loading is done.
        transform.localScale = Vector3.one;

        // Music loads last, after SetDataMusic may have replaced mp3_url during parsing.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.LoadMusic();
        // Strips helper components from every tagged object, as OnOkClear describes.
        OnOkClear(GameObject.FindGameObjectsWithTag(objTag));
        Debug.Log("方案加载完成");
    }


    /// <summary>
    /// 清空打开过的方案：删除创建的物体和场景里的大物体
    /// </summary>
    public void CleatUpAllScene()
    {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag(objTag))
        {
            Destroy(go);
        }
        // Only direct children of MainScene are destroyed; the MainScene object itself stays as
        // the parent for the next venue.
        GameObject mainScene = GameObject.Find("MainScene");
        if (mainScene)
        {
            foreach (Transform child in mainScene.transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Applies the parsed ifShadow choice to all active lights in the scene.
    /// </summary>
    public void SetLightShadow()
    {
        if (sceneDesignData.ifShadow)
        {
            SetLightShadowOn();
        }
        else
        {
            SetLightShadowOff();
        }
    }

    #region 创建“大物体”
    /// <summary>
    /// 创建场景里面的“大物体”
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreateScene()
    {
        #region 大物体 CreateSceneWhenOpen   “天空盒，地面等等”
        // An empty sceneName skips the whole venue, carpet and sky build.
        if (!string.IsNullOrEmpty(sceneDesignData.sceneName))
        {
            yield return CreateSceneWhenOpen(sceneDesignData.sceneName);
            // Runs after the venue exists so "MainScene/Plane" can be found; SetColorLuminance
            // raises values below 0.01 to 0.01, so BlackSceneLD 0 still gives a near-black grey.
            SetColorLuminance("MainScene/Plane", sceneDesignData.BlackSceneLD, 1f);
            // A BlackSceneSkyLD of exactly 0, the "default" sky case, leaves the sky sphere's
            // colour as loaded.
            if(sceneDesignData.BlackSceneSkyLD != 0)
            {
                SetColorLuminance("MainScene/Sphere003", sceneDesignData.BlackSceneSkyLD, 1f);
            }
        }
        #endregion       
    }

    /// <summary>
    /// 结束打开场景清除 无用组件
    /// </summary>
    /// <param name="objs"></param>
    public void OnOkClear(GameObject[] objs)
    {
        // Colliders on objects whose names start with this prefix survive the cleanup.
        string a = "wall";
        for (int i = 0; i < objs.Length; i++)
        {
            //////////////////移除添加组件
            Component[] cs = objs[i].GetComponentsInChildren<Component>(true);
            for (int j = 0; j < cs.Length; j++)
            {
                // ObjectData is removed from every part; Animators only when they have no
                // controller; Colliders unless the object name starts with "wall" or the object
                // has a Camera.
                if (cs[j] is ObjectData)
                {
                    Destroy(cs[j]);
                }
                else if (cs[j] is Animator)
                {
                    Animator am = cs[j] as Animator;
                    if (!am.runtimeAnimatorController)
                    {
                        Destroy(am);
                    }
                }
                else if (cs[j] is Collider)
                {
                    Collider cr = cs[j] as Collider;
                    if (!cr.name.StartsWith(a))
                    {
                        if (!cs[j].GetComponent<Camera>())
                        {
                            Destroy(cs[j]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects material instances: the root's own list when it has a MeshRenderer, otherwise the
    /// materials of all active descendants' renderers in hierarchy order.
    /// </summary>
    public List<Material> GetMeshRenderer(GameObject obj) 
    {
        List<Material> GetMaterials = new List<Material>();
        if (obj.GetComponent<MeshRenderer>())
        {
            // Reading .materials on a renderer creates per-renderer instances, so edits to the
            // returned materials affect only this object.
            GetMaterials = obj.GetComponent<MeshRenderer>().materials.ToList();
        }
        else
        {
            MeshRenderer[] meshRenderers = obj.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                for (int j = 0; j < meshRenderers[i].materials.Length; j++)
                {
                    GetMaterials.Add(meshRenderers[i].materials[j]);
                }
            }
        }
        return GetMaterials;
    }

    #endregion

    /// <summary>
    /// 根据 路径 转换为 file:// 或者 http
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="path1"></param>
    /// <returns></returns>
    public string GetCreateSceneWhenOpenPath(string fileName,string path1)
    {
        // Strips the asset host prefix and ".dat", then asks GetServerPath for the Android bundle
        // address, e.g. "Asset/Scenes/BackGround/prefab_X" is looked up as
        // "AssetBundlesAndroid/Asset/Scenes/BackGround/prefab_X.dat".
        string path = GetServerPath(fileName.Replace("https://assets.example/", null).Replace(".dat", null), true);
        if (File.Exists(path1))
        {
            // The local file's hash is compared with the hash reported for the remote key, which
            // is the server path with the storage host prefix removed.
            if (CodeQiniuManager.GetFileHashLocal(path1) == CodeQiniuManager.GetFileHash("asset-bucket", path.Replace("https://storage.example" + '/', null)))
            {
                return "file://" + path1;
            }
            else
            {
                // A stale cache file is deleted so the later download can write a fresh copy.
                File.Delete(path1);
                return path;
            }
        }
        else
        {
            return path;
        }
    }

    /// <summary>
    /// Reapplies the scene light intensity of 2 × LightSceneLD, but only while a MainScene object
    /// exists.
    /// </summary>
    public void SetSceneColor()
    {
        GameObject go_scene = GameObject.Find("MainScene");
        if (go_scene)
        {
            for (int i = 0; i < lights.transform.childCount; i++)
            {
                lights.transform.GetChild(i).GetComponent<Light>().intensity = 2 * sceneDesignData.LightSceneLD;
            }          
        }
    }

    /// <summary>
    /// 去掉场景黑的地方
    /// </summary>
    /// <param name="go_scene"></param>
    /// 
    public void ChangeOldSceneShader(GameObject go_scene)
    {
        // Only active renderers are visited, and .materials gives instances, so the shared assets
        // are not changed.
        MeshRenderer[] mrs = go_scene.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < mrs.Length; i++)
        {
            for (int j = 0; j < mrs[i].materials.Length; j++)
            {
                // Materials whose shader name contains the legacy self-illumin path are dimmed to
                // 55%, e.g. (1, 0.8, 0.4) becomes (0.55, 0.44, 0.22); the three-argument Color
                // sets alpha to 1.
                if (mrs[i].materials[j].shader.name.Contains("Legacy Shaders/Self-Illumin/"))
                {
                    Color col = mrs[i].materials[j].color;
                    mrs[i].materials[j].color = new Color(col.r * 0.55f, col.g * 0.55f, col.b * 0.55f);
                }
            }
        }
    }

    /// <summary>
    /// 统一降低场景亮度
    /// </summary>
    public void SetLightsLiangDu()
    {
        // Multiplies rather than sets, so each extra call on an Integrated device lowers intensity
        // by another 20%.
        if (ASingletonObject<GraphicsDevice>.Instance.type == GraphicsDeviceType.Integrated)
        {
            for (int i = 0; i < lights.transform.childCount; i++)
            {
                lights.transform.GetChild(i).GetComponent<Light>().intensity *= 0.8f;
            }
        }        
    }

    //最终下亮度
    public void SetColorLuminance(string n, float value, float value2 = 1f)
    {
        // n is a GameObject.Find name or path; a missing object or one without a MeshRenderer
        // leaves everything unchanged.
        GameObject go = GameObject.Find(n);
        if (go)
        {
            var renderer = go.GetComponent<MeshRenderer>();
            if (renderer)
            {
                // Values below 0.01 are raised to 0.01 before the second factor is applied.
                if (value < 0.01f)
                {
                    value = 0.01f;
                }
                // Hue and saturation 0 give a grey whose channels equal value × value2, e.g. 0.8 ×
                // 1.5 gives (1.2, 1.2, 1.2); HSVToRGB keeps values above 1 by default.
                Color c = Color.HSVToRGB(0, 0, value * value2);
                SetColor(renderer.material, c);
            }
        }
    }

    /// <summary>
    /// Writes the colour into the first property the material has, in the order _Color, _TintColor,
    /// _EmissionColor, _FaceColor, _Diffusecolor, _Transparency, so a material with both _Color and
    /// _FaceColor gets only _Color.
    /// </summary>
    public void SetColor(Material mat,Color color)
    {
        if (mat.HasProperty("_Color"))
            mat.SetColor("_Color", color);
        else if (mat.HasProperty("_TintColor"))
            mat.SetColor("_TintColor", color);
        else if (mat.HasProperty("_EmissionColor"))
            mat.SetColor("_EmissionColor", color);
        else if (mat.HasProperty("_FaceColor"))
            mat.SetColor("_FaceColor", color);
        else if (mat.HasProperty("_Diffusecolor"))
            mat.SetColor("_Diffusecolor", color);
        else if (mat.HasProperty("_Transparency"))
            mat.SetColor("_Transparency",color);
        else
            mat.color = color;
    }

    /// <summary>
    /// 打开阴影
    /// </summary>
    public void SetLightShadowOn()
    {
        // FindObjectsOfType returns active lights only, so lights that are inactive at this moment
        // keep their shadow settings.
        Light[] lis = FindObjectsOfType<Light>();
        for (int i = 0; i < lis.Length; i++)
        {
            // Lights whose object names contain one of these four prefixes are skipped and keep
            // the shadow mode they came with.
            if (lis[i].gameObject.name.Contains("SkyLight_") || lis[i].gameObject.name.Contains("ForwardLight_") || lis[i].gameObject.name.Contains("BackwardLight_") || lis[i].gameObject.name.Contains("CenterLight_"))
            {

            }
            else
            {
                // Soft shadows with fixed bias, normal bias and near plane; SetLightOfAModel uses
                // the same values for one model.
                lis[i].shadows = LightShadows.Soft;
                //阴影参数。
                lis[i].shadowBias = 0.05f;
                lis[i].shadowNormalBias = 0.4f;
                lis[i].shadowNearPlane = 0.5f;
            }
        }
    }

    /// <summary>
    /// 关闭阴影
    /// </summary>
    public void SetLightShadowOff()
    {
        // Shadows are switched off for every active light except the SkyLight_ ones.
        Light[] lis = FindObjectsOfType<Light>();
        for (int i = 0; i < lis.Length; i++)
        {
            // Only the SkyLight_ prefix is excluded here, so Forward, Backward and Center lights
            // lose shadows even though SetLightShadowOn leaves them as they are.
            if (lis[i].gameObject.name.Contains("SkyLight_"))
            {

            }
            else
            {
                lis[i].shadows = LightShadows.None;
            }
        }
    }

    #region 创建“小物体”
    /// <summary>
    /// 创建场景中的“小物体”
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreateObject()
    {
        // Records are built one after another; each yield waits for the download and instantiation
        // of record i, but the per-object callback it starts runs on its own.
        for (int i = 0; i < sceneDesignData.list_OD.Count; i++)
        {
            // The icon name is iconName, or meshName when iconName is empty, and later goes to the
            // built object's ObjectData.IconName.
            yield return CreateObjsWhenOpen(sceneDesignData.list_OD[i].type, sceneDesignData.list_OD[i].name, CreateObjsWhenOpenIEnumeratorGameObject, true, i, null, string.IsNullOrEmpty(sceneDesignData.list_OD[i].iconName) ? sceneDesignData.list_OD[i].meshName : sceneDesignData.list_OD[i].iconName);
            // Progress is taken before counting the finished item, e.g. with 4 records the label
            // shows 0%, 25%, 50%, 75% after items 0 to 3.
            ASingletonObject<CanvasSpaceCamera>.Instance.panelLoad3DShow.textLoading.text = string.Format("{0}%", (int)((float)i / sceneDesignData.list_OD.Count * 100f));
        }
    }

    /// <summary>
    /// 给桌子创建椅背花
    /// </summary>
    /// <param name="tagret"></param>
    /// <param name="i"></param>
    /// <returns></returns>
    public IEnumerator SetYiBeiHua(GameObject tagret, int i)
    {
        // Runs only for Table records whose chairFlower file name is set and non-empty.
        if (sceneDesignData.list_OD[i].type == ObjectData.MeshType.Table && sceneDesignData.list_OD[i].chairFlower != null && sceneDesignData.list_OD[i].chairFlower.Length > 0)
        {
            // Each existing chair-flower slot on the table is replaced by the saved flower type.
            // The new object takes the slot's index j, so its position is copied from the slot,
            // and the slot destroyed, in the matching SetYiBeiHua callback.
            for (int j = 0; j < tagret.GetComponent<TableFlowerRecord>().chairFlower.Length; j++)
            {
                yield return CreateObjsWhenOpen(ObjectData.MeshType.ChairFlower, "Table/" + sceneDesignData.list_OD[i].chairFlower, SetYiBeiHua, true, j, tagret, string.Empty);
            }
        }
    }

    /// <summary>
    /// 给桌子创建桌花
    /// </summary>
    /// <param name="tagret"></param>
    /// <param name="i"></param>
    /// <returns></returns>
    public IEnumerator SetZhuoHua(GameObject tagret, int i)
    {
        // The table flower bundle lives under "Flower/" plus the saved name, and SetZhuoHua's
        // four-argument overload is the callback that places it.
        if (sceneDesignData.list_OD[i].type == ObjectData.MeshType.Table && sceneDesignData.list_OD[i].tableFloowr != null && sceneDesignData.list_OD[i].tableFloowr.Length > 0)
        {
            yield return CreateObjsWhenOpen(ObjectData.MeshType.Flower_Table, "Flower/" + sceneDesignData.list_OD[i].tableFloowr, SetZhuoHua, true, i, tagret, string.Empty);
        }
    }

    /// <summary>
    /// Puts a grouped object under a new parent; the group scale is stored rather than applied and
    /// SetTheParentPosLos multiplies it into the children after all objects exist.
    /// </summary>
    public void SetGroup(GameObject tagret, int i)
    {
        if (!string.IsNullOrEmpty(sceneDesignData.list_OD[i].groupname))
        {
            // The object's own transform is set before reparenting so SetParent keeps this world
            // pose under the new parent.
            tagret.transform.position = sceneDesignData.list_OD[i].pos;
            tagret.transform.rotation = sceneDesignData.list_OD[i].rotation;
            tagret.transform.localScale = sceneDesignData.list_OD[i].scale;
            SetGroupsWhenOpen(sceneDesignData.list_OD[i].groupname, sceneDesignData.list_OD[i].groupposition, sceneDesignData.list_OD[i].grouprotation, sceneDesignData.list_OD[i].grouplocalscale, tagret);
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="tagret"></param>
    /// <param name="i"></param>
    public GameObject SetShuXing(GameObject tagret, int i)
    {
        // Objects without ItemAttributes, or without either text component, are returned
        // unchanged.
        if (sceneDesignData.list_OD[i].itemAttributesOpenXml != null)
        {
            if (tagret.GetComponentInChildren<TextMeshPro>())
            {
                // A TextMeshPro object is rebuilt and replaced, so callers must carry on with the
                // returned object.
                tagret = SetShuXingTextMeshPro(tagret, i);
            }
            else if (tagret.GetComponentInChildren<TextObjectData>())
            {
                SetShuXingTextObjectData(tagret, i);
            }
        }
        return tagret;
    }

    /// <summary>
    /// Pushes the saved text, depth, vertical flag and font into a FlyingText object, rebuilding it
    /// after each property.
    /// </summary>
    public void SetShuXingTextObjectData(GameObject tagret, int i)
    {
        TextObjectData tod = tagret.GetComponentInChildren<TextObjectData>();
        Set3DText(tod, sceneDesignData.list_OD[i].itemAttributesOpenXml.text);
        Set3DTextDepth(tod, sceneDesignData.list_OD[i].itemAttributesOpenXml.depth);
        // Any non-zero ShuXiangText counts as vertical; PaserGameObject turns a single "0" into
        // zero and any other single character into (1, 1).
        Set3DTextIsVertical(tod, sceneDesignData.list_OD[i].itemAttributesOpenXml.ShuXiangText != Vector2.zero);
        // FontAsset must be an integer string here because 3D text selects fonts by index, unlike
        // 2D text which matches font names.
        Set3DTextFont(tod, int.Parse(sceneDesignData.list_OD[i].itemAttributesOpenXml.FontAsset));
    }

    /// <summary>
    /// Rebuilds a 2D text from its saved attributes and returns the new object in place of the
    /// loaded one.
    /// </summary>
    public GameObject SetShuXingTextMeshPro(GameObject tagret, int i)
    {
        Reset2DText reset2DText = new Reset2DText
        {
            inputValue = sceneDesignData.list_OD[i].itemAttributesOpenXml.text,
            aValue = sceneDesignData.list_OD[i].itemAttributesOpenXml.bend,
            col = sceneDesignData.list_OD[i].dict_ColorValue != null ? sceneDesignData.list_OD[i].dict_ColorValue.Count > 0 ? sceneDesignData.list_OD[i].dict_ColorValue[0] : Color.white : Color.white,
            sizeDelta = sceneDesignData.list_OD[i].itemAttributesOpenXml.ShuXiangText,
            thickness = sceneDesignData.list_OD[i].itemAttributesOpenXml.FaceDilate,
            font = GetFontAsset(sceneDesignData.list_OD[i].itemAttributesOpenXml.FontAsset),
        };
        // The loaded object is destroyed and the text is rebuilt through CreateObj, which gives it
        // a new tagged parent.
        Destroy(tagret);
        // isOpenCreateObj true stops CreateObj from copying reset2DText.transform, since
        // SetTransform places the new object next.
        tagret = CreateObj(sceneDesignData.list_OD[i].name, reset2DText, true);

        return tagret;
    }

    /// <summary>
    /// 修改数据得 transform
    /// </summary>
    /// <param name="tagret"></param>
    /// <param name="i"></param>
    public void SetTransform(GameObject tagret, int i)
    {
        tagret.transform.position = sceneDesignData.list_OD[i].pos;
        tagret.transform.localScale = sceneDesignData.list_OD[i].scale;
        tagret.transform.rotation = sceneDesignData.list_OD[i].rotation;
    }

    /// <summary>
    /// 如果操作数据里有动态物体，就实例化动态物体
    /// </summary>
    /// <param name="tagret"></param>
    /// <param name="i"></param>
    public void SetUIMovie(GameObject tagret, int i)
    {
        // A movie file is applied only when one was saved; the UIMovie is looked up on the root
        // first, then in its children.
        if (!string.IsNullOrEmpty(sceneDesignData.list_OD[i].movieFile))
        {
            UIMovie uim = tagret.GetComponent<UIMovie>();
            if (uim == null)
            {
                uim = tagret.GetComponentInChildren<UIMovie>();
            }
            uim.movieFile = sceneDesignData.list_OD[i].movieFile;
            uim.LoadMovie();
        }
    }

    /// <summary>
    /// 设置气氛道具开关
    /// </summary>
    /// <param name="tagret"></param>
    public void SetParticleRecord(GameObject tagret)
    {
        // Only a ParticleRecord on the root object is read; every listed particle object follows
        // the ifQiFen flag.
        if (tagret.GetComponent<ParticleRecord>() != null)
        {
            ParticleRecord pr = tagret.GetComponent<ParticleRecord>();
            for (int i = 0; i < pr.particleObj.Length; i++)
            {
                pr.particleObj[i].SetActive(sceneDesignData.ifQiFen);
            }
        }
    }

    /// <summary>
    /// Callback from CreateObjsWhenOpen that puts a new table flower in the position of the table's
    /// current flower.
    /// </summary>
    public IEnumerator SetZhuoHua(GameObject go_tf,int i, GameObject tagret,string v)
    {
        // Position is copied before SetParent so the world position holds; localScale is copied
        // after it so the slot's local scale is reused relative to the table.
        go_tf.transform.position = tagret.GetComponent<TableFlowerRecord>().flower.transform.position;
        go_tf.transform.SetParent(tagret.transform);
        go_tf.transform.localScale = tagret.GetComponent<TableFlowerRecord>().flower.transform.localScale;

        // The record's flower reference now points at the new object.
        tagret.GetComponent<TableFlowerRecord>().flower = go_tf;

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// A callback of CreateObjsWhenOpen. It copies position, scale and local rotation from
    /// chair-flower slot j, destroys the slot, then stores the new object in that slot.
    /// </summary>
    public IEnumerator SetYiBeiHua(GameObject go_tf, int j, GameObject tagret,string v)
    {
        // Same order as the table flower: world position first, parent second, then the local
        // scale and local Euler angles copied from the slot.
        go_tf.transform.position = tagret.GetComponent<TableFlowerRecord>().chairFlower[j].transform.position;
        go_tf.transform.SetParent(tagret.transform);
        go_tf.transform.localScale = tagret.GetComponent<TableFlowerRecord>().chairFlower[j].transform.localScale;
        go_tf.transform.localEulerAngles = tagret.GetComponent<TableFlowerRecord>().chairFlower[j].transform.localEulerAngles;

        Destroy(tagret.GetComponent<TableFlowerRecord>().chairFlower[j]);
        tagret.GetComponent<TableFlowerRecord>().chairFlower[j] = go_tf;

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 判断播放动画
    /// </summary>
    /// <param name="am"></param>
    /// <param name="lightGo"></param>
    /// <param name="ifA"></param>
    public void AnimtionStart(Animator am, LightControl lightGo, bool ifA)
    {
        // ifA true goes through the light-shape check; false chooses an animation by name.
        if (ifA)
        {
            IsIfA(am, lightGo);
        }
        else
        {
            IsIfAElse(am, lightGo);
        }
    }

    /// <summary>
    /// 判断播放动画
    /// </summary>
    /// <param name="am"></param>
    /// <param name="lightGo"></param>
    public void IsIfAElse(Animator am, LightControl lightGo)
    {
        // A "CanChange" light plays the state named by LightAnimationTurn's text; any other light
        // plays the fixed state from GetSelectType.
        if (lightGo.gameObject.name.Contains("CanChange"))
        {
            am.enabled = true;
            am.Play(lightGo.LightAnimationTurn.ToString());
        }
        else
        {
            am.enabled = true;
            am.Play(GetSelectType());
        }
    }

    /// <summary>
    /// 判断是不是播放动画
    /// </summary>
    /// <param name="am"></param>
    /// <param name="lightGo"></param>
    public void IsIfA(Animator am, LightControl lightGo)
    {
        // Enables the animator; with light shapes present, a YaoTou light plays the opening state
        // and any other one plays "_stop" and activates the chosen shape.
        GameObject activeShape = null;
        // The last active shape wins. When none is active, activeShape stays null and the non-yaotou
        // branch throws on SetActive.
        for (int i = 0; i < lightGo.lightShape.Length; i++)
        {
            if (lightGo.lightShape[i].activeSelf)
                activeShape = lightGo.lightShape[i];
        }
        am.enabled = true;
        // With no light shapes the animator is only enabled and no state is played.
        if (lightGo.lightShape.Length > 0)
        {
            if (lightGo.bool_YaoTou)
            {
                am.Play(GetSelectType());
            }
            else
            {
                am.Play("_stop");
                activeShape.SetActive(true);
                
            }
        }
    }

    /// <summary>
    /// 获得动画状态机
    /// </summary>
    /// <returns></returns>
    public string GetSelectType()
    {
        // A fixed state name, shared by IsIfA and IsIfAElse.
        return "_hunlikaichang";
    }
    #endregion

    /// <summary>
    /// 设置自发光
    /// </summary>
    /// <param name="mat"></param>
    /// <param name="col"></param>
    public void SetEmissionColor(Material mat, Color col)
    {
        // Materials without _EmissionColor are left unchanged.
        if (mat.HasProperty("_EmissionColor"))
        {
            mat.SetColor("_EmissionColor", col);
        }
    }

    /// <summary>
    /// 设置父物体
    /// </summary>
    public void SetTheParentPosLos()
    {
        // Applies each group's stored scale by multiplying it into every direct child's local
        // scale, e.g. child (1, 2, 1) with stored (2, 2, 2) becomes (2, 4, 2).
        if (sceneDesignData.SetScrollForTheParent != null)
        {
            foreach (KeyValuePair<GameObject, Vector3> item in sceneDesignData.SetScrollForTheParent)
            {
                // Parents destroyed since they were stored compare as null in Unity and are
                // skipped.
                if (item.Key)
                {
                    for (int i = 0; i < item.Key.transform.childCount; i++)
                    {
                        Vector3 child = item.Key.transform.GetChild(i).localScale;
                        // The multiply is not idempotent, so running this twice on the same
                        // parents doubles the scaling.
                        item.Key.transform.GetChild(i).localScale = new Vector3(child.x * item.Value.x, child.y * item.Value.y, child.z * item.Value.z);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取随机的色卡
    /// </summary>
    /// <param name="cr"></param>
    /// <returns></returns>
    public Color GetRandomColor(ColorRange cr)
    {
        // Without a range it returns an opaque random RGB colour; with one, Random.Range's
        // exclusive upper bound makes every entry of cols selectable.
        return cr == null ? new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f)) : cr.cols[Random.Range(0, cr.cols.Length)];   
    }

    /// <summary>
    /// 在一个物体上 找到 包含  name  子物体得 材质集合
    /// </summary>
    /// <param name="go"></param>
    /// <param name="list"></param>
    /// <param name="name"></param>
    public void GetMaterial(GameObject go, ref List<Material> list, string name)
    {
        // Walks the whole transform tree, inactive children included, adding each material
        // instance whose shader name or material name contains name.
        if (go.GetComponent<MeshRenderer>() != null)
        {
            for (int j = 0; j < go.GetComponent<MeshRenderer>().materials.Length; j++)
            {
                if (go.GetComponent<MeshRenderer>().materials[j].shader.name.Contains(name) || go.GetComponent<MeshRenderer>().materials[j].name.Contains(name))
                {
                    list.Add(go.GetComponent<MeshRenderer>().materials[j]);
                }
            }
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            // Recursion appends to the same list, so results come out depth-first in child order.
            GetMaterial(go.transform.GetChild(i).gameObject, ref list, name);
        }
    }

    /// <summary>
    /// 将一个物体和其父物体进行组合
    /// </summary>
    /// <param name="groupname"></param>
    /// <param name="_position"></param>
    /// <param name="_rot"></param>
    /// <param name="_los"></param>
    /// <param name="thechild"></param>
    public void SetGroupsWhenOpen(string groupname, Vector3 _position, Quaternion _rot, Vector3 _los, GameObject thechild)
    {
        // The group parent is named "parent", carries ObjectData flagged theParent, and is tagged
        // so cleanup and OnOkClear find it.
        GameObject newGameObject = new GameObject("parent", typeof(ObjectData))
        {
            tag = objTag
        };
        newGameObject.GetComponent<ObjectData>().IconName = groupname;
        newGameObject.GetComponent<ObjectData>().theParent = true;
        newGameObject.transform.position = _position;
        newGameObject.transform.rotation = _rot;
        // Each call makes a new parent, so the dictionary key cannot already exist; the stored
        // value is the scale SetTheParentPosLos applies.
        sceneDesignData.SetScrollForTheParent.Add(newGameObject, _los);
        // The child must already have ObjectData, since its theChild flag is set right after
        // parenting.
        thechild.transform.SetParent(newGameObject.transform);
        thechild.GetComponent<ObjectData>().theChild = true;
    }

    /// <summary>
    /// 关闭物体上的 灯带 光束
    /// </summary>
    /// <param name="go"></param>
    public void CheckLight(GameObject go)
    {
        // Objects without ObjectData on the root are left unchanged.
        ObjectData od = go.GetComponent<ObjectData>();
        if (od != null)
        {
            // For lights other than DaGuangDeng, LightAni animations follow LightMove and every
            // listed LightGos object is hidden.
            if (od.type == ObjectData.MeshType.Light && od.lightClass != ObjectData.LightClass.DaGuangDeng)
            {
                LightAni[] la = go.GetComponentsInChildren<LightAni>();
                for (int i = 0; i < la.Length; i++)
                {
                    la[i].enabled = sceneDesignData.LightMove;
                }
                for (int i = 0; i < od.LightGos.Length; i++)
                {
                    od.LightGos[i].SetActive(false);
                }
            }
            // Particle systems on any object with ObjectData are shown or hidden by LightMove,
            // whatever the object's type.
            ParticleSystem[] ps = go.transform.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < ps.Length; i++)
            {
                ps[i].gameObject.SetActive(sceneDesignData.LightMove);
            }

        }
    }

    /// <summary>
    /// 创建平面文字
    /// </summary>
    /// <returns></returns>
    public GameObject CreateA2DText()
    {
        // Adding TextMeshPro brings a RectTransform, which is why the next line can set the size
        // to 88 × 2.
        GameObject obj = new GameObject("TextMeshPro");
        TextMeshPro textMeshPro = obj.AddComponent<TextMeshPro>();
        obj.GetComponent<RectTransform>().sizeDelta = new Vector2(88, 2);
        // A MeshCollider is added so the text can be hit by raycasts.
        if (!obj.GetComponent<MeshCollider>())
        {
            obj.AddComponent<MeshCollider>();
        }
        textMeshPro.alignment = TextAlignmentOptions.Center;
        textMeshPro.fontSize = 18;
        textMeshPro.text = "平面文字";
        return obj;
    }

    //根据String 获取 TMP_FontAsset 字体
    public TMPro.TMP_FontAsset GetFontAsset(string v)
    {
        // Compares the saved name with each asset's font name and returns the first match, or null
        // when none matches.
        for (int i = 0; i < tMP_FontAssets.Count; i++)
        {
            TMP_FontAsset tMP_Font = tMP_FontAssets[i];
            if (tMP_Font.font.name == v)
            {
                return tMP_FontAssets[i].font;
            }
        }
        return null;
    }
    //添加弯曲
    public IEnumerator SetTwoDTextAddBend(GameObject obj, Reset2DText reset2DText)
    {
        // Six end-of-frame waits pass before the material is touched.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (reset2DText != null)
        {
            // White counts as "no saved colour", so the face colour is written only for other
            // colours; dilate and face texture are written every time, even when matTex is null.
            if (reset2DText.col != Color.white)
            {
                obj.GetComponent<MeshRenderer>().material.SetColor("_FaceColor", reset2DText.col);
            }
            obj.GetComponent<MeshRenderer>().material.SetFloat("_FaceDilate", reset2DText.thickness);
            obj.GetComponent<MeshRenderer>().material.SetTexture("_FaceTex", reset2DText.matTex);
        }

        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        // The object may have been destroyed during the waits, and Unity's null check stops the
        // bend from being added to it.
        if (obj)
        {
            // The code relies on a MegaModifyObject being on the same object once MegaBend is
            // added; it must recompute the collider and use a dynamic mesh so the bent text stays
            // clickable.
            MegaBend megaBend = obj.AddComponent<MegaBend>();
            MegaModifyObject megaModifyObject = megaBend.GetComponent<MegaModifyObject>();
            megaModifyObject.recalcCollider = true;
            megaModifyObject.dynamicMesh = true;

            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            if (reset2DText != null)
            {
                // Text taller than it is wide, e.g. sizeDelta (2, 88), is bent around the Z axis
                // and recentred; wider text keeps the default axis.
                if (reset2DText.sizeDelta.y > reset2DText.sizeDelta.x)
                {
                    megaBend.transform.localPosition = Vector3.zero;
                    megaBend.axis = MegaAxis.Z;
                }

                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();
                yield return new WaitForEndOfFrame();

                // The angle is set last, after three more frames, so the chosen axis is in place
                // before the bend is applied.
                obj.GetComponentInChildren<MegaBend>().angle = reset2DText.aValue;
            }
        }
    }

    /// <summary>
    /// 设置灯的投影
    /// </summary>
    /// <param name="isOn"></param>
    /// <param name="go"></param>
    public void SetLightOfAModel(bool isOn,GameObject go)
    {
        // Uses the same soft shadow settings as SetLightShadowOn, but only for the active lights
        // under go.
        if (isOn)
        {
            Light[] lis = go.GetComponentsInChildren<Light>();
            for (int i = 0; i < lis.Length; i++)
            {
                lis[i].shadows = LightShadows.Soft;
                //阴影参数。
                lis[i].shadowBias = 0.05f;
                lis[i].shadowNormalBias = 0.4f;
                lis[i].shadowNearPlane = 0.5f;
            }
        }
        else
        {
            Light[] lis = go.GetComponentsInChildren<Light>();
            for (int i = 0; i < lis.Length; i++)
            {
                lis[i].shadows = LightShadows.None;               
            }
        }
    }

    /// <summary>
    /// FlyingText options are static, so the vertical flag is restored from tod before every
    /// rebuild; the object's name is the text that gets rebuilt.
    /// </summary>
    public void Set3DTextFont(TextObjectData tod, int index)
    {        
        FlyingText.verticalLayout = tod.IsVertical;
        // The index is stored on tod and also becomes the global default font used by later
        // FlyingText builds.
        FlyingText.defaultFont = tod.fontIndex = index;
        FlyingText.UpdateObject(tod.gameObject, tod.name);
    }

    public void Set3DTextIsVertical(TextObjectData tod, bool v)
    {
        // The new flag goes to both tod and the global layout before the rebuild.
        FlyingText.verticalLayout = tod.IsVertical = v;
        FlyingText.UpdateObject(tod.gameObject, tod.name);
    }

    public void Set3DTextDepth(TextObjectData tod, float v)
    {
        FlyingText.verticalLayout = tod.IsVertical;
        // The depth is set on tod before the rebuild, which reads it there.
        tod.extrudeDepth = v;
        FlyingText.UpdateObject(tod.gameObject, tod.name);
    }

    public void Set3DText(TextObjectData tod, string v)
    {
        FlyingText.verticalLayout = tod.IsVertical;
        // The object is rebuilt with the new text first, then the name is set to it so later
        // property setters rebuild the same text.
        FlyingText.UpdateObject(tod.gameObject, v);
        tod.name = v;
    }

    /// <summary>
    /// Normalises a URL through System.Uri; any URL whose path contains "/Adesign/" is rebuilt as
    /// the storage host's Adesign folder plus only the file name.
    /// </summary>
    public string UnsupportedUrl(string u)
    {
        Debug.Log(u);
        string result = new System.Uri(u).AbsoluteUri;
        if(result.Contains("/Adesign/"))
        {
            result = "https://storage.example//Adesign/" + System.IO.Path.GetFileName(result);
        }
        return result;
    }

    #region 解析辅助功能
    /// <summary>
    /// 将Xml中得数据解析成Vector3
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Vector3 Vector3Parse(string name)
    {
        // Brackets are removed before splitting, e.g. "(1.0, 2.5, -3.0)" gives (1, 2.5, -3);
        // float.Parse ignores the spaces around each part.
        name = name.Replace("(", string.Empty).Replace(")", string.Empty);
        string[] pos = name.Split(',');
        return new Vector3(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]));
    }

    /// <summary>
    /// 将Xml中得数据解析成Quaternion
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Quaternion QuaternionParse(string name)
    {
        // Parts are read in x, y, z, w order, the order Quaternion.ToString writes them.
        name = name.Replace("(", string.Empty).Replace(")", string.Empty);
        string[] pos = name.Split(',');
        return new Quaternion(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]), float.Parse(pos[3]));
    }

    /// <summary>
    /// 将Xml中得数据解析成Vector2
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Vector2 Vector2Parse(string name)
    {
        // Reads the first two parts, e.g. "(88.0, 2.0)" gives (88, 2).
        name = name.Replace("(", string.Empty).Replace(")", string.Empty);
        string[] pos = name.Split(',');
        return new Vector2(float.Parse(pos[0]), float.Parse(pos[1]));
    }

    /// <summary>
    /// 将Xml中得数据解析成Color
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public Color ColorParse(string name)
    {
        // An empty or null string gives white.
        if (string.IsNullOrEmpty(name))
        {
            return Color.white;
        }
        else
        {
            try
            {
                // Remove(0, 4) drops the "RGBA" prefix of Color.ToString, e.g. "RGBA(1.000, 0.500,
                // 0.000, 1.000)" gives (1, 0.5, 0, 1).
                name = name.Remove(0, 4);
                name = name.Replace("(", string.Empty).Replace(")", string.Empty);
                string[] pos = name.Split(',');

                return new Color(float.Parse(pos[0]), float.Parse(pos[1]), float.Parse(pos[2]), float.Parse(pos[3]));
            }
            catch (System.Exception)
            {

            }
            // A short number such as "0.5" makes Remove throw before name is changed, so the
            // result is sceneColor × 0.5.
            return sceneDesignData.sceneColor * float.Parse(name);
        }
    }

    /// <summary>
    /// 解析小物体数据
    /// </summary>
    /// <param name="ele"></param>
    public void PaserGameObject(XmlElement ele)
    {
        // One OpenData per GameObject element; its child elements can each set fields, and a later
        // child overwrites what an earlier one set.
        OpenData cd = new OpenData();
        for (int i = 0; i < ele.ChildNodes.Count; i++)
        {
            XmlElement child = ele.ChildNodes[i] as XmlElement;
            if (child.HasAttribute("Position"))
                cd.pos = Vector3Parse(child.GetAttribute("Position"));
            if (child.HasAttribute("Scale"))
                cd.scale = Vector3Parse(child.GetAttribute("Scale"));
            if (child.HasAttribute("Rotation"))
                cd.rotation = QuaternionParse(child.GetAttribute("Rotation"));
            if (child.HasAttribute("Name"))
                cd.name = child.GetAttribute("Name");
            // Type is an integer cast to MeshType, and unparsable text keeps the default type.
            if (child.HasAttribute("Type") && int.TryParse(child.GetAttribute("Type"), out int type))
                cd.type = (ObjectData.MeshType)type;
            if (child.HasAttribute("ChineseName"))
                cd.meshName = child.GetAttribute("ChineseName");
            if (child.HasAttribute("IconName"))
                cd.iconName = child.GetAttribute("IconName");
            // GroupName needs GroupPosition, GroupRotation and GroupLocalScale on the same
            // element, because they are parsed without checks.
            if (child.HasAttribute("GroupName"))
            {
                cd.groupname = child.GetAttribute("GroupName");
                cd.groupposition = Vector3Parse(child.GetAttribute("GroupPosition"));
                cd.grouprotation = QuaternionParse(child.GetAttribute("GroupRotation"));
                cd.grouplocalscale = Vector3Parse(child.GetAttribute("GroupLocalScale"));
            }
            if (child.HasAttribute("Group") && int.TryParse(child.GetAttribute("Group"), out int group))
                cd.group = group;
            cd.Offset_x = new List<float>();
            cd.Offset_y = new List<float>();
            cd.Scale_x = new List<float>();
            cd.Scale_y = new List<float>();
            cd.dict_ColorKey = new List<string>();
            cd.dict_ColorValue = new List<Color>();
            cd.dic_EmiColorKey = new List<string>();
            cd.dic_EmiColorValue = new List<Color>();
            cd.dict_MetallicKey = new List<string>();
            cd.dict_MetallicValue = new List<float>();
            cd.dict_SmoothnessKey = new List<string>();
            cd.dict_SmoothnessValue = new List<float>();
            cd.dict_ColorObjName = new List<string>();
            for (int j = 0; j < child.ChildNodes.Count; j++)
            {
                XmlElement ele1 = child.ChildNodes[j] as XmlElement;

                // ItemAttributes holds text settings; each value is copied only when present and,
                // for numbers, parseable.
                if (ele1.Name == "ItemAttributes")
                {
                    cd.itemAttributesOpenXml = new ItemAttributesOpenXml();
                    if (ele1.HasAttribute("text"))
                    {
                        cd.itemAttributesOpenXml.text = ele1.GetAttribute("text");
                    }
                    if (ele1.HasAttribute("ShuXiangText"))
                    {
                        string ShuXiangText = ele1.GetAttribute("ShuXiangText");
                        // A one-character value gives zero for "0" and (1, 1) otherwise, and any
                        // longer value is parsed as "(w, h)", which later becomes the 2D text
                        // size.
                        cd.itemAttributesOpenXml.ShuXiangText = ShuXiangText.Length == 1 ? ShuXiangText == "0" ? Vector2.zero : Vector2.one : Vector2Parse(ShuXiangText);
                    }

                    if (ele1.HasAttribute("FaceDilate"))
                    {
                        if (float.TryParse(ele1.GetAttribute("FaceDilate"), out float faceDilate))
                        {
                            cd.itemAttributesOpenXml.FaceDilate = faceDilate;
                        }
                    }
                    if (ele1.HasAttribute("bend"))
                    {
                        if (float.TryParse(ele1.GetAttribute("bend"), out float bend))
                        {
                            cd.itemAttributesOpenXml.bend = bend;
                        }
                    }
                    if (ele1.HasAttribute("depth"))
                    {
                        if (float.TryParse(ele1.GetAttribute("depth"), out float depth))
                        {
                            cd.itemAttributesOpenXml.depth = depth;
                        }
                    }
                    if (ele1.HasAttribute("FontAsset"))
                    {
                        cd.itemAttributesOpenXml.FontAsset = ele1.GetAttribute("FontAsset");
                    }
                }

                if (ele1.Name == "MaterialSet")
                {
                    // Entries are numbered Name0, Name1 and so on, and the loop stops at the first
                    // missing Name{n}, e.g. Name0 and Name1 without Name2 give two entries.
                    for (int j1 = 0; ele1.HasAttribute("Name" + j1); j1++)
                    {
                        if (cd.texNames == null)
                        {
                            cd.texNames = new List<string>();
                        }
                        cd.texNames.Add(ele1.GetAttribute("TexName" + j1));

                        if (cd.materialModes == null)
                        {
                            cd.materialModes = new List<int>();
                        }
                        // A mode is added only when IfCustom{n} parses, so materialModes can be
                        // shorter than texNames.
                        if (int.TryParse(ele1.GetAttribute("IfCustom" + j1), out int materialMode))
                        {
                            cd.materialModes.Add(materialMode);
                        }

                        if (ele1.HasAttribute("Offset_x" + j1))
                        {
                            cd.Offset_x.Add(float.Parse(ele1.GetAttribute("Offset_x" + j1)));
                        }
                        if (ele1.HasAttribute("Offset_y" + j1))
                        {
                            cd.Offset_y.Add(float.Parse(ele1.GetAttribute("Offset_y" + j1)));
                        }
                        if (ele1.HasAttribute("Scale_x" + j1))
                        {
                            cd.Scale_x.Add(float.Parse(ele1.GetAttribute("Scale_x" + j1)));
                        }
                        if (ele1.HasAttribute("Scale_y" + j1))
                        {
                            cd.Scale_y.Add(float.Parse(ele1.GetAttribute("Scale_y" + j1)));
                        }
                    }
                }

                if (ele1.Name == "Color")
                {
                    // Colour entries use the same numbering and stop at the first missing Name{n}.
                    for (int j2 = 0; ele1.HasAttribute("Name" + j2); j2++)
                    {
                        string key = ele1.GetAttribute("Name" + j2);
                        if (ele1.HasAttribute("ObjName" + j2))
                        {
                            string objName = ele1.GetAttribute("ObjName" + j2);
                            cd.dict_ColorObjName.Add(objName);
                        }
                        Color value2;
                        Color value1;
                        // The colour comes from Value{n}, otherwise FaceColor{n}; with neither, no
                        // colour is added while the key still is, so the key and value lists can
                        // differ in length.
                        if (ele1.HasAttribute("Value" + j2))
                        {
                            value1 = ColorParse(ele1.GetAttribute("Value" + j2));
                            cd.dict_ColorValue.Add(value1);
                        }
                        else if (ele1.HasAttribute("FaceColor" + j2))
                        {
                            value1 = ColorParse(ele1.GetAttribute("FaceColor" + j2));
                            cd.dict_ColorValue.Add(value1);
                        }
                        // Without EValue{n} the emission colour is new Color(), all channels 0, so
                        // every key gets an emission entry.
                        value2 = new Color();
                        if (ele1.HasAttribute("EValue" + j2))
                        {
                            value2 = ColorParse(ele1.GetAttribute("EValue" + j2));
                        }
                        cd.dict_ColorKey.Add(key);
                        cd.dic_EmiColorKey.Add(key);
                        cd.dic_EmiColorValue.Add(value2);
                        if (ele1.HasAttribute("Metallic" + j2))
                        {
                            // The metallic and smoothness keys are added even when their value
                            // fails to parse.
                            cd.dict_MetallicKey.Add(key);
                            if (float.TryParse(ele1.GetAttribute("Metallic" + j2), out float metallic))
                            {
                                cd.dict_MetallicValue.Add(metallic);
                            }
                        }
                        if (ele1.HasAttribute("Smoothness" + j2))
                        {
                            cd.dict_SmoothnessKey.Add(key);
                            if (float.TryParse(ele1.GetAttribute("Smoothness" + j2), out float smoothness))
                            {
                                cd.dict_SmoothnessValue.Add(smoothness);
                            }
                        }
                    }
                    // These two fields fall back to 0 when their attributes are absent.
                    cd.isLightType = ele1.HasAttribute("IsLightType") ? int.Parse(ele1.GetAttribute("IsLightType")) : 0;
                    cd.isLightPattern = ele1.HasAttribute("IsLightPattern") ? int.Parse(ele1.GetAttribute("IsLightPattern")) : 0;
                    if (ele1.HasAttribute("IsYaoTou"))
                    {
                        cd.isYaoTou = float.Parse(ele1.GetAttribute("IsYaoTou"));
                    }

                    if (ele1.HasAttribute("LightAnimationTurn"))
                    {
                        cd.LightAnimationTurn = ele1.GetAttribute("LightAnimationTurn");
                    }

                    // Set by the attribute's presence alone.
                    cd.isLuanXuDengGuang = ele1.HasAttribute("IsColorRange");

                    if (ele1.HasAttribute("Intensity"))
                    {
                        if (float.TryParse(ele1.GetAttribute("Intensity"), out float light))
                        {
                            cd.intensity = light;
                        }
                    }
                    if (ele1.HasAttribute("SpotAngle"))
                    {
                        if (float.TryParse(ele1.GetAttribute("SpotAngle"), out float light))
                        {
                            cd.spotAngle = light;
                        }
                    }
                    if (ele1.HasAttribute("Range"))
                    {
                        if (float.TryParse(ele1.GetAttribute("Range"), out float light))
                        {
                            cd.range = light;
                        }
                    }
                    if (ele1.HasAttribute("isOpen"))
                    {
                        cd.isOpen = float.Parse(ele1.GetAttribute("isOpen"));
                    }
                    //自发光
                    if (ele1.HasAttribute("Emission"))
                    {
                        if (float.TryParse(ele1.GetAttribute("Emission"), out float em))
                        {
                            cd.emissionP = em;
                        }
                    }
                    else
                    {
                        // A missing Emission attribute means full emission 1; a present but
                        // unparsable one keeps whatever emissionP already held.
                        cd.emissionP = 1f;
                    }
                    if (ele1.HasAttribute("DaGuangDengState") && int.TryParse(ele1.GetAttribute("DaGuangDengState"), out int dmdstate))
                    {
                        cd.dgdState = dmdstate;
                    }
                }

                if (ele1.Name == "Movie")
                {
                    cd.movieFile = ele1.GetAttribute("File");
                }
                if (ele1.Name == "Pic")
                {
                    cd.picPath = ele1.GetAttribute("File");
                    if (int.TryParse(ele1.GetAttribute("PicType"), out int pt))
                    {
                        cd.picType = pt;
                    }
                }
                if (ele1.Name == "TableFloowr")
                {
                    cd.tableFloowr = ele1.GetAttribute("File");
                }
                if (ele1.Name == "ChairFlower")
                {
                    cd.chairFlower = ele1.GetAttribute("File");
                }
                if (ele1.Name == "Queue")
                {
                    if (int.TryParse(ele1.GetAttribute("int"), out int que))
                    {
                        cd.que = que;
                    }
                }
            }
        }

        // The record's position in list_OD becomes the index that CreateObject and all callbacks
        // use for it.
        sceneDesignData.list_OD.Add(cd);
    }


    //根据名字获取云端路径
    public string GetServerPath(string name, bool isdat = false)
    {
        // isdat looks only in the Android bundle folder; other names try .png, .jpg and the bare
        // name, then the same three in Adesign, then Adesign .wav, and the first existing one
        // wins.
        if (isdat)
        {
            if(QiniuCodeManager.IsFileExits("AssetBundlesAndroid/" + name + ".dat"))
            {
                return "https://storage.example/AssetBundlesAndroid/" + name + ".dat";
            }
        }
        else
        {
            if(QiniuCodeManager.IsFileExits(name + ".png"))
            {
                return string.Format("{0}/{1}.png", "https://storage.example", name);
            }
            else if (QiniuCodeManager.IsFileExits(name + ".jpg"))
            {
                return "https://storage.example" + '/' + name + ".jpg";
            }
            else if (QiniuCodeManager.IsFileExits(name))
            {
                return "https://storage.example" + '/' + name;
            }
            else if (QiniuCodeManager.IsFileExits("/Adesign/" + name + ".png"))
            {
                return "https://storage.example//Adesign/" + name + ".png";
            }
            else if (QiniuCodeManager.IsFileExits("/Adesign/" + name + ".jpg"))
            {
                return "https://storage.example//Adesign/" + name + ".jpg";
            }
            else if (QiniuCodeManager.IsFileExits("/Adesign/" + name)) 
            {
                return "https://storage.example//Adesign/" + name;
            }
            else if(QiniuCodeManager.IsFileExits("/Adesign/" + name + ".wav"))
            {
                return "https://storage.example//Adesign/" + name + ".wav";
            }
        }
        // No match logs an error and returns null.
        Debug.LogError("文件不存在：" + name + "\tisdat：" + isdat);
        return null;
    }
    #endregion

    #region 创建物体方法
    /// <summary>
    /// 创建“大物体”天空 地毯
    /// </summary>
    /// <param name="fileName"></param>
    /// <returns></returns>
    public IEnumerator CreateSceneWhenOpen(string fileName)
    {
        // Only the file name of the scene name is used, so "a/b/Hall" builds the bundle key
        // "Asset/Scenes/BackGround/prefab_Hall" and the cache file
        // ".../AssetBundles/Scene/prefab_Hall.dat".
        string go_n = Path.GetFileName(fileName);
        string sky = "https://assets.example/Asset/Scenes/BackGround/" + "prefab_" + go_n;//////天空盒
        string Carpet = "https://assets.example/Asset/Furnitures/NewFurniture/Ground";//////地毯

        string path = "Asset/Scenes/BackGround/" + "prefab_" + go_n;
        string path2 = "Asset/Scenes/BackGround";

        string path5 = ToUpLoad.AssetBundle.AssetsPath.Instance.Path(path);
        string path6 = ToUpLoad.AssetBundle.AssetsPath.Instance.Path(path2);

        string path1 = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Scene/" + "prefab_" + go_n + ".dat";
        string path3 = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Scene/";

        string p1 = GetCreateSceneWhenOpenPath(path, path1);

        WWW ww1 = new WWW(p1);
        yield return ww1;

        #region 创建场景“天空盒，地面等等”
        if (ww1 == null)
        {
            Debug.Log("创建场景物体失败路径:" + p1);
        }
        else
        {
            if (p1.Contains("file://"))
            {
                Debug.Log("找到创建场景物体资源本地路径:" + p1);
            }
            {
                if (!ww1.isDone)
                {
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.MoveToCenter();
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.Show();
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("资源读取中...", actionOk: ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide);
                    yield return ww1;
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide();
                }
                // A cached venue (file URL) and a downloaded one are both instantiated here.
                AssetBundle up = ww1.assetBundle;
                // When the WWW gives no bundle the bytes are loaded from memory and written to the
                // AssetsPath location, but only if no file is there yet.
                if (up == null)
                {
                    up = AssetBundle.LoadFromMemory(ww1.bytes);
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("创建场景物品");
                    if (!File.Exists(ASingletonObject<ToUpLoad.AssetBundle.AssetsPath>.Instance.Path(path)))
                    {
                        if (!Directory.Exists(path6))
                        {
                            Directory.CreateDirectory(path6);
                        }
                        List<byte> list = new List<byte>();
                        for (int i = 0; i < ww1.bytes.Length; i++)
                        {
                            list.Add(ww1.bytes[i]);
                        }
                        File.WriteAllBytes(ASingletonObject<ToUpLoad.AssetBundle.AssetsPath>.Instance.Path(path), list.ToArray());
                    }
                }

                // Names inside the bundle are full asset paths, e.g.
                // "Assets/AssetBundles/Asset/Scenes/BackGround/prefab_Hall.prefab", with
                // backslashes turned into slashes.
                string name = ("Assets/AssetBundles/" + path + ".prefab").Replace("\\", "/");

                UnityEngine.Object o = up.LoadAssetAsync(name).asset;

                if (o != null)
                {
                    // The venue is instantiated under MainScene and its legacy self-illumin
                    // materials are dimmed.
                    if (p1.Contains("BackGround") || p1.Contains("file://"))
                    {
                        ShowScene.OpenSceneTransform(o, GameObject.Find("MainScene"));
                        ChangeOldSceneShader(GameObject.Find("MainScene"));
                    }
                }
                else
                {
                    Debug.LogError("场景资源出现错误,name:" + name);
                }
            }
        }
        #endregion

        #region 地毯          
        // The carpet bundle is named by carpetname and cached beside the venue in the Scene
        // folder.
        string p2 = GetCreateSceneWhenOpenPath(Carpet + '/' + sceneDesignData.carpetname + ".dat", path3 + Path.GetFileName(sceneDesignData.carpetname) + ".dat");
        yield return StartCoroutine(CreatSkyBoxOrCarpet(p2, false));            
        #endregion

        #region 天空盒
        if (sceneDesignData.skyname.Contains("♣"))
        {
            // Requires "MainScene/ZaltaDorSoftLoverCore" with a SkyBoxChange to exist. It is created
            // by the venue prefab loaded above.
            var lov = GameObject.Find("MainScene/ZaltaDorSoftLoverCore").GetComponent<SkyBoxChange>().divine;
            ///skyname←-	未选择：♣Default/♣Default/♣Default
            ///skyname←-	选择：96/0/0/夜1/白天1/过渡1 或： 96/0/0/夜3/白天3/过渡3

            string[] skys = sceneDesignData.skyname.Split('/');

            ////把天空盒数组替换为：96/0/0/夜1/白天1/过渡1
            var skyList = skys.ToList();
            // Each part that carries the marker is replaced by divineValue at the same index, so a
            // later index 3 to 5 picks the prefab chosen by SkyBoxChange.
            for (int i = 0; i < skys.Length; i++)
            {
                if (skys[i].Contains("♣"))
                {
                    skyList.RemoveAt(i);
                    skyList.Insert(i, lov.divineValue[i]);////这一步就是赋值，把夜白天过度的图片赋值过来

                }
            }
            skys = skyList.ToArray();

            int t_for = 0;
            // One sky part is loaded by default, two when divineValue[3] contains "夜2" and four
            // when it contains "夜4", starting at index 3, e.g. two parts load indices 3 and 4.
            int t_day = 1;////需要和下面的天空盒对应，否则赋值不正确
            if (lov.divineValue[3].Contains("夜2"))////说明是夜 白天 过度
            {
                t_day = 2;
            }
            else if (lov.divineValue[3].Contains("夜4"))////说明是 白天 decor1 白天 decor2 白天3
            {
                t_day = 4;
            }

            t_for = 3;

            for (; t_for < 3 + t_day; t_for++)
            {
                // Each part's bundle name is the sky prefix plus the part name, and it is cached
                // in the Scene folder under that part's file name.
                string p4 = GetCreateSceneWhenOpenPath(sky + skys[t_for] + ".dat", path3 + Path.GetFileName(skys[t_for]) + ".dat");

                WWW ww2 = new WWW(p4);
                yield return ww2;

                if (ww2 == null)
                {
                    Debug.LogError("创建场景物体失败路径:" + p4);
                }
                else
                {
                    if (p4.Contains("file://"))
                    {
                        Debug.Log("找到创建场景物体资源本地路径:" + p4);
                    }
                    {
                        if (!ww2.isDone)
                        {
                            ASingletonObject<CanvasShow>.Instance.panelTiShi.MoveToCenter();
                            ASingletonObject<CanvasShow>.Instance.panelTiShi.Show();
                            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("资源读取中...", actionOk: ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide);
                            yield return ww2;
                            ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide();
                        }
                        AssetBundle up = ww2.assetBundle;
                        if (up == null)
                        {
                            up = AssetBundle.LoadFromMemory(ww2.bytes);
                            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("创建场景物品");
                            // Cached under the sky part's own path, beside the venue's.
                            if (!File.Exists(ASingletonObject<ToUpLoad.AssetBundle.AssetsPath>.Instance.Path(path + skys[t_for])))
                            {
                                if (!Directory.Exists(path6))
                                {
                                    Directory.CreateDirectory(path6);
                                }
                                List<byte> list = new List<byte>();
                                for (int i = 0; i < ww2.bytes.Length; i++)
                                {
                                    list.Add(ww2.bytes[i]);
                                }
                                File.WriteAllBytes(ASingletonObject<ToUpLoad.AssetBundle.AssetsPath>.Instance.Path(path + skys[t_for]), list.ToArray());
                            }
                        }

                        string name = ("Assets/AssetBundles/" + path + skys[t_for] + ".prefab").Replace("\\", "/");

                        UnityEngine.Object o = up.LoadAssetAsync(name).asset;

                        if (o != null)
                        {
                            if (p4.Contains("BackGround") || p4.Contains("file://"))
                            {
                                var ss = ShowScene.OpenSceneTransform(o, GameObject.Find("MainScene"));
                                // Only the child named Sphere016 stays active; the part index sets
                                // the day-time slot, 3 for Night, 4 for Day and 5 for Transition,
                                // and the other children are hidden.
                                foreach (Transform item in ss.transform)
                                {
                                    item.name = item.name.Replace("(Clone)", null);

                                    if (item.name == "Sphere016")
                                    {
                                        if (t_for == 3)
                                        {
                                            lov.DayTime = SoftSky.DayTimeType.Night;
                                        }
                                        else if (t_for == 4)
                                        {
                                            lov.DayTime = SoftSky.DayTimeType.Day;
                                        }
                                        else if (t_for == 5)
                                        {
                                            lov.DayTime = SoftSky.DayTimeType.Transition;
                                        }
                                    }
                                    else
                                    {
                                        item.gameObject.SetActive(false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Debug.LogError("场景资源出现错误,name:" + name);
                        }
                    }
                }
                // Requests whose URL contains "http" or "Local" are disposed once their sky part
                // is handled.
                if (p4.Contains("http") || p4.Contains("Local"))
                    ww2.Dispose();
            }
            // The day time is reset and SkyBoxChange initialised after every part is loaded.
            lov.ResetDayTime(0);
            lov.Init();
        }
        else
        {
            // Without the marker a single sky bundle is loaded, named by the whole skyname.
            string p3 = GetCreateSceneWhenOpenPath(sky + '/' + sceneDesignData.skyname + ".dat", path3 + Path.GetFileName(sceneDesignData.skyname) + ".dat");

            yield return StartCoroutine(CreatSkyBoxOrCarpet(p3, true));
        }
        #endregion

        yield return StartCoroutine("SetColorLuminance", 0.9f);       
    }

    /// <summary>
    /// 创建地毯天空 方法
    /// </summary>
    /// <param name="go_n"></param>
    /// <param name="if_sky"></param>
    /// <returns></returns>
    public IEnumerator CreatSkyBoxOrCarpet(string go_n, bool if_sky, bool isLover = false)
    {
        string path = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Scene/" + Path.GetFileName(go_n);
        WWW www = new WWW(go_n);
        yield return www;
        if (www == null)
        {
            Debug.Log("www is null");
        }
        else
        {
            if (go_n.Contains("file://"))
            {
                Debug.Log("找到天空盒或者地毯资源本地路径:" + go_n);
            }
            {
                if (!www.isDone)
                {
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.MoveToCenter();
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.Show();
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("资源读取中...", actionOk: ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide);
                    yield return www;
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide();
                }
                AssetBundle up = www.assetBundle;
                // The prefab name comes from the URL's file name without ".dat", e.g.
                // ".../Ground/Red.dat" gives "Assets/AssetBundles/Red.prefab".
                string zu = Path.GetFileName(go_n).Replace(".dat", null);
                if (up == null)
                {
                    up = AssetBundle.LoadFromMemory(www.bytes);
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("创建场景物品");
                    // A bundle built from bytes is saved into the Scene cache folder under the
                    // same file name, where GetCreateSceneWhenOpenPath looks for it next time.
                    CodeQiniuManager.StartSaveCDNFileFromByte(ASingletonObject<AddressData>.Instance.streamingAssetsPath, "AssetBundles/Scene",zu + ".dat",www.bytes);
                }

                string name = ("Assets/AssetBundles/" + zu + ".prefab").Replace("\\", "/");

                UnityEngine.Object o = up.LoadAssetAsync(name).asset;

                if (o != null)
                {
                    if (if_sky)
                    {
                        GameObject go = ShowScene.OpenSceneTransform(o, GameObject.Find("MainScene"));
                        if(isLover)
                        {
                            foreach (Transform item in go.transform)
                            {
                                item.name = item.name.Replace("(Clone)", null);
                                item.gameObject.SetActive(sceneDesignData.skyname.Contains(item.name) && sceneDesignData.skyname.Contains("default"));
                            }
                        }
                        else
                        {
                            float v;

                            // A skyname that is a number once "♤" is removed, e.g. "0.8♤", hides
                            // every child, shows child 0 and sets its grey to 0.8 × 2.5 ×
                            // LightSceneLD, which is 1.0 at LightSceneLD 0.5.
                            if (float.TryParse(sceneDesignData.skyname.Replace("♤", null), out v))
                            {
                                int t = 0;
                                for (int i = 0; i < go.transform.childCount; i++)
                                {
                                    go.transform.GetChild(i).gameObject.SetActive(false);
                                }
                                if (sceneDesignData.skyname.Contains("♧"))
                                {
                                    t = 1;
                                }
                                go.transform.GetChild(t).gameObject.SetActive(true);
                                SetColorLuminance(go.transform.GetChild(t).name, v, 2.5f * sceneDesignData.LightSceneLD);
                            }
                            else
                            {
                                // Otherwise each child is shown only when its name contains
                                // skyname, case-insensitively, or contains "default" when skyname
                                // is empty.
                                if (!string.IsNullOrEmpty(sceneDesignData.skyname))
                                {
                                    for (int i = 0; i < go.transform.childCount; i++)
                                    {
                                        go.transform.GetChild(i).gameObject.SetActive(false);
                                        if (go.transform.GetChild(i).name.ToLower().Contains((sceneDesignData.skyname.ToLower())))
                                        {
                                            go.transform.GetChild(i).gameObject.SetActive(true);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < go.transform.childCount; i++)
                                    {
                                        go.transform.GetChild(i).gameObject.SetActive(false);
                                        if (go.transform.GetChild(i).name.ToLower().Contains("default"))
                                        {
                                            go.transform.GetChild(i).gameObject.SetActive(true);
                                        }
                                    }
                                }
                                for (int i = 0; i < go.transform.childCount; i++)
                                {
                                    // "Sphere003" is tested before the general "Sphere" check
                                    // because that name also contains "Sphere".
                                    if (go.transform.GetChild(i).name.Contains("Sphere003"))//////天空透射材质
                                    {
                                        Material mat = go.transform.GetChild(i).GetComponent<MeshRenderer>().material;
                                        // The emission colour is 90% of the way from sceneColor to
                                        // white, e.g. red (1, 0, 0) gives (1, 0.9, 0.9).
                                        mat.SetColor("_EmissionColor", Color.Lerp(sceneDesignData.sceneColor, Color.white, .9f));
                                    }
                                    else if (go.transform.GetChild(i).name.Contains("Sphere"))//////蓝天云彩材质
                                    {
                                        Material mat = go.transform.GetChild(i).GetComponent<MeshRenderer>().material;
                                        // Every other Sphere child takes the main and bump map
                                        // offset and tiling from matSetWaterResult.
                                        MaterialSetWaterResult MSW = sceneDesignData.matSetWaterResult;
                                        mat.SetTextureOffset("_MainTex", new Vector2(MSW.MainTexLos.x, MSW.MainTexLos.y));
                                        mat.SetTextureScale("_MainTex", new Vector2(MSW.MainTexSca.x, MSW.MainTexSca.y));
                                        mat.SetTextureOffset("_BumpMap", new Vector2(MSW.BumpMapLos.x, MSW.BumpMapLos.y));
                                        mat.SetTextureScale("_BumpMap", new Vector2(MSW.BumpMapSca.x, MSW.BumpMapSca.y));
                                    }
                                }
                                // MainSky gets a grey of 2.5 × LightSceneLD, e.g. 1.5 at
                                // LightSceneLD 0.6.
                                SetColorLuminance("MainScene/MainSky", 1f, 2.5f * sceneDesignData.LightSceneLD);
                            }
                        }
                    }
                    else
                    {
                        GameObject go = ShowScene.OpenSceneTransform(o, GameObject.Find("MainScene"));
                        // The carpet's tint is carpetFenWeiColor and its grey is BlackSceneLD,
                        // looked up by the instantiated object's name.
                        go.GetComponent<MeshRenderer>().material.SetColor("_TintColor", sceneDesignData.carpetFenWeiColor);
                        SetColorLuminance(go.name, sceneDesignData.BlackSceneLD);
                    }
                }
                else
                {
                    Debug.LogError("场景资源出现错误,name:" + name);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 获取WWW
    /// </summary>
    /// <param name="url"></param>
    /// <param name="action"></param>
    /// <returns></returns>
    public static IEnumerator GetWWW(string url, System.Action<WWW> action)
    {
        string path = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Furniture/" + Path.GetFileName(url);
        string path2 = ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Furniture/";
        WWW ww = new WWW(url);
        yield return ww;
        if (ww == null)
        {
            Debug.Log("192.168.1.152:51375 has no file" + url);
        }
        else
        {
            // Local files skip caching and go straight to the callback.
            if (url.Contains("file://"))
            {
                Debug.Log("找到小物体资源本地路径:" + url);
                action(ww);
            }
            else
            {
                if (!ww.isDone)
                {
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.MoveToCenter();
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.Show();
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("资源读取中...", actionOk: ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide);
                    yield return ww;
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.Hide();
                }
                // Underscores in the file name become folder separators for the cache key, e.g.
                // "prefab_Table_A.dat" gives "prefab/Table/A".
                string zu = Path.GetFileName(url).Replace(".dat", null).Replace("_", "/");
                ASingletonObject<CanvasSpaceCamera>.Instance.panelLoad3DShow.textLoadTile.text = "创建大物品：" + Path.GetFileName(url).Substring(5).Replace(".dat", null);
                // The downloaded bytes are written only when no cache file exists at the
                // AssetsPath location.
                if (!File.Exists(ASingletonObject<ToUpLoad.AssetBundle.AssetsPath>.Instance.Path(zu)))
                {
                    if (!Directory.Exists(path2))
                    {
                        Directory.CreateDirectory(path2);
                    }
                    List<byte> list = new List<byte>();
                    for (int i = 0; i < ww.bytes.Length; i++)
                    {
                        list.Add(ww.bytes[i]);
                    }
                    File.WriteAllBytes(ASingletonObject<ToUpLoad.AssetBundle.AssetsPath>.Instance.Path(zu), list.ToArray());
                }

                action(ww);
            }
        }
    }

    /// <summary>
    /// 创建“小物体”所有
    /// </summary>
    /// <param name="_type"></param>
    /// <param name="go_n"></param>
    /// <returns></returns>
    public IEnumerator CreateObjsWhenOpen(ObjectData.MeshType _type, string go_n, System.Func<GameObject,int, GameObject, string, IEnumerator> action, bool isOne, int index, GameObject obj2, string texName)
    {
        // Builds one saved object: fetches its bundle, instantiates it, applies type-specific
        // tweaks from list_OD[index], then starts action on the result.
        string sky = "https://assets.example/Asset/Furnitures/NewFurniture/";//小物体

        string sky1 = "https://assets.example/Asset/Furnitures/";
        // The remote key is "Asset/Furnitures/<go_n>/prefab_<name>", and the cache file is
        // ".../AssetBundles/Furniture/<name>/prefab_<name>.dat", where name is the last part of
        // go_n.
        string p5 = GetCreateSceneWhenOpenPath(sky1 + go_n + '/' + "prefab_" + Path.GetFileName(go_n) + ".dat", ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/AssetBundles/Furniture/"+ Path.GetFileName(go_n) + "/" + "prefab_" + Path.GetFileName(go_n) + ".dat");
        yield return StartCoroutine(GetWWW(p5, (www) =>
        {
            // This lambda runs inside GetWWW before it ends, so the yield here waits until the
            // object is instantiated.
            AssetBundle up = www.assetBundle;
            string name = ("Assets/AssetBundles/" + go_n + "/prefab_" + Path.GetFileName(go_n) + ".prefab").Replace("\\", "/");
            // The asset name repeats the bundle's folder layout, e.g. go_n "Table/T1" looks for
            // "Assets/AssetBundles/Table/T1/prefab_T1.prefab".
            UnityEngine.Object o = up.LoadAsset(name);
            if (o != null)
            {
                /////打开场景
                GameObject tagret = ShowScene.OpenSceneTransform(o, null);
                // Downloaded and cached bundles are unloaded right after instantiation (keeping the
                // loaded objects), so the same bundle can be loaded again later.
                up.Unload(false);

                #region 特殊操作
                // The object is renamed from its record, so name-based checks below and later
                // finds use the saved name.
                tagret.name = sceneDesignData.list_OD[index].name;

                bool added = false;

                // For this rug, red is set to 1 and green and blue drop to 70%, e.g. (0.8, 0.6,
                // 0.4) becomes (1, 0.42, 0.28); added stops a second Move being added below.
                if(sceneDesignData.list_OD[index].name.Contains("xiaokuai_a_rug_medallion_pattern_1270x1270"))
                {
                    Color oldColor = tagret.GetComponent<MeshRenderer>().materials[0].color;
                    tagret.GetComponent<MeshRenderer>().materials[0].color = new Color(1, oldColor.g * 0.7f, oldColor.b * 0.7f);
                    tagret.AddComponent<Move>();
                    added = true;
                }

                // Either spelling of the wall-hanging name dims the root's first material to 50%
                // per channel.
                if(sceneDesignData.list_OD[index].name.Contains("xiaokuai_w_sield_wall_hanging__decorative_metal_pattern_100x130cm") || sceneDesignData.list_OD[index].name.Contains("xiaokuai_w_sield_wall_hanging_decorative_metal_pattern_100x130cm"))
                {
                    Color oldColor = tagret.GetComponent<MeshRenderer>().materials[0].color;
                    tagret.GetComponent<MeshRenderer>().materials[0].color = new Color(oldColor.r * 0.5f, oldColor.g * 0.5f, oldColor.b * 0.5f);

                    if(tagret.GetComponentInChildren<MeshRenderer>())
                    {
                        Color oldColor2 = tagret.GetComponent<MeshRenderer>().materials[0].color;
                        tagret.GetComponent<MeshRenderer>().materials[0].color = new Color(oldColor2.r * 0.5f, oldColor2.g * 0.5f, oldColor2.b * 0.5f);
                    }
                }

                // The built type is written back into the record; CreateObj also copies its text
                // into meshName.
                switch (_type)
                {
                    case ObjectData.MeshType.CreateObj:
                        sceneDesignData.list_OD[index].type = ObjectData.MeshType.CreateObj;
                        sceneDesignData.list_OD[index].meshName = sceneDesignData.list_OD[index].text;
                        break;
                    case ObjectData.MeshType.TwoDText:
                        ///这个地方，通过mat给平面文字赋值
                        if (sceneDesignData.list_OD[index].itemAttributesOpenXml != null)
                        {
                            sceneDesignData.list_OD[index].type = ObjectData.MeshType.TwoDText;
                            // Custom text, anything not containing the placeholder "平面文字", becomes
                            // the record's meshName.
                            if (!sceneDesignData.list_OD[index].itemAttributesOpenXml.text.Contains("平面文字"))
                            {
                                sceneDesignData.list_OD[index].meshName = sceneDesignData.list_OD[index].itemAttributesOpenXml.text;
                            }

                            // Starts with white for every key and puts the saved colour in slots
                            // whose ObjName contains "TextMeshPro"; dict_ColorObjName and
                            // dict_ColorValue must line up with dict_ColorKey by index.
                            List<Color> list_Color = new List<Color>();
                            for (int n = 0; n < sceneDesignData.list_OD[index].dict_ColorKey.Count; n++)
                            {
                                list_Color.Add(Color.white);
                            }
                            if (sceneDesignData.list_OD[index].dict_ColorKey.Count > 0)
                            {
                                for (int q = 0; q < sceneDesignData.list_OD[index].dict_ColorKey.Count; q++)
                                {
                                    if (sceneDesignData.list_OD[index].dict_ColorObjName[q].Contains("TextMeshPro"))
                                    {
                                        list_Color[q] = sceneDesignData.list_OD[index].dict_ColorValue[q];
                                    }
                                }
                            }

                            // Each material gets the face colour of every matching FaceColor key,
                            // the last one winning, and its _SCMAP1 texture is cleared.
                            tagret.GetComponent<MeshRenderer>().materials = tagret.GetComponent<MeshRenderer>().materials.Select((mat) =>
                            {
                                for (int k = 0; k < sceneDesignData.list_OD[index].dict_ColorKey.Count; k++)
                                {
                                    if (sceneDesignData.list_OD[index].dict_ColorObjName[k].Contains("TextMeshPro"))
                                    {
                                        if (mat.HasProperty("_FaceColor") && sceneDesignData.list_OD[index].dict_ColorKey[k].Contains("FaceColor"))
                                        {
                                            mat.SetColor("_FaceColor", list_Color[k]);
                                        }
                                    }
                                }

                                if (mat.HasProperty("_SCMAP1"))
                                {
                                    mat.SetTexture("_SCMAP1", null);
                                }

                                return mat;
                            }).ToArray();
                            // The renderer is disabled and enabled again right after the new
                            // material array is assigned.
                            tagret.GetComponent<MeshRenderer>().enabled = false;
                            tagret.GetComponent<MeshRenderer>().enabled = true;
                        }
                    break;
                    default:
                        sceneDesignData.list_OD[index].type = _type;
                        break;
                }
               
                // Every object gets one Move, unless the rug step above has already added it.
                if (!added)
                {
                    tagret.AddComponent<Move>();
                }

                // Table flowers get fixed scales by name fragment, e.g. "Vase3_" gives 4.8; the
                // checks are separate ifs, so a name holding two fragments takes the later one.
                if (_type == ObjectData.MeshType.Flower_Table)
                {
                    if (tagret.name.Contains("Light_"))
                    {
                        tagret.transform.localScale = Vector3.one * 0.1f;
                    }

                    if (tagret.name.Contains("Vase2_"))
                    {
                        tagret.transform.localScale = Vector3.one * 0.33f;
                    }

                    if (tagret.name.Contains("Vase5_"))
                    {
                        tagret.transform.localScale = Vector3.one * 0.33f;
                    }

                    if (tagret.name.Contains("Vase4_"))
                    {
                        tagret.transform.localScale = Vector3.one * 0.6f;
                    }

                    if (tagret.name.Contains("Vase3_"))
                    {
                        tagret.transform.localScale = Vector3.one * 4.8f;
                    }
                }

                // Light-type chair flowers are scaled to 0.2.
                if(_type == ObjectData.MeshType.ChairFlower)
                {
                    if(tagret.name.Contains("Light_"))
                    {
                        tagret.transform.localScale = Vector3.one * 0.2f;
                    }
                }

                // A sky object is tagged, renamed "parent" and handed to ShowScene.ChangeTheSky
                // with its name's underscores turned into slashes, e.g. "A_B_C" becomes "A/B/C".
                if (sceneDesignData.list_OD[index].name.Contains("ZaltaDorSky"))
                {
                    added = true;
                    var t = tagret;
                    string tagretName = tagret.name;
                    t.tag = objTag;

                    string bb = "";
                    var cc = tagretName.Split('_');
                    for (int i = 0; i < cc.Length - 1; i++)
                    {
                        bb += (cc[i] + '/');
                    }
                    bb += cc[cc.Length - 1];

                    Debug.Log(JsonMapper.ToJson(bb));

                    t.name = "parent";

                    StartCoroutine(ShowScene.ChangeTheSky(bb, objTag,t));
                }
               

                //动态物体，需要添加UI movieClip
                if (_type == ObjectData.MeshType.Movie)
                {
                    // The UIMovie is taken from the root only when the root has a MeshRenderer,
                    // otherwise from the first child that has one.
                    UIMovie uim = null;
                    if (tagret.GetComponent<MeshRenderer>())
                        uim = tagret.GetComponent<UIMovie>();
                    if (uim == null)
                    {
                        uim = tagret.GetComponentInChildren<UIMovie>();
                    }
                    uim.movieFile = sceneDesignData.list_OD[index].movieFile;

                    uim.LoadMovie();
                    tagret.transform.localPosition = new Vector3(0, -0.05f, 0);
                }
                //投射 将图片帖到指定的mesh上
                if (_type == ObjectData.MeshType.Pic && tagret.GetComponent<MeshRenderer>())
                {
                    Debug.Log(sceneDesignData.list_OD[index].picPath);
                    ///0,壁画，1,突出，2，墙上
                    if(sceneDesignData.list_OD[index].picType != 0)
                    {
                        Debug.Log(sceneDesignData.list_OD[index].picType);

                        Transform picTransform = tagret.transform;
                        tagret.transform.parent.gameObject.AddComponent<WallObj>();
                        for (int i = 0; i < picTransform.childCount; i++)
                        {
                            picTransform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
                            picTransform.GetChild(i).GetComponent<MeshCollider>().enabled = false;
                        }
                    }
                    else
                    {
                        Debug.Log(sceneDesignData.list_OD[index].picType);
                        tagret.AddComponent<WallObj>();
                        tagret.GetComponent<MeshRenderer>().enabled = false;
                        tagret.GetComponent<MeshCollider>().enabled = false;
                    }
                    GameObject picObj = null;
                    // The projection prefab is chosen by the first SetPicSpace in the object's
                    // children and created under the object with its local transform reset.
                    if (tagret.gameObject.GetComponentInChildren<SetPicSpace>())
                    {
                        Debug.LogError("它里面有投射：" + tagret.name);
                        switch (tagret.gameObject.GetComponentInChildren<SetPicSpace>().picType)
                        {
                            case SetPicSpace.PicType.bcWall:
                                picObj = ResourceLoader.CreateSync(pic, tagret.transform);
                                break;
                            case SetPicSpace.PicType.Roat:
                                picObj = ResourceLoader.CreateSync(picRoat, tagret.transform);
                                break;
                            case SetPicSpace.PicType.RoatDaoJu:
                                picObj = ResourceLoader.CreateSync(picRoatDaoJu, tagret.transform);
                                break;
                            case SetPicSpace.PicType.DaoJu:
                                picObj = ResourceLoader.CreateSync(picDaoJu, tagret.transform);
                                break;
                            case SetPicSpace.PicType.Flow:
                                picObj = ResourceLoader.CreateSync(picFowler, tagret.transform);
                                break;
                            case SetPicSpace.PicType.RoatFlow:
                                picObj = ResourceLoader.CreateSync(picRoatFowler, tagret.transform);
                                break;
                            default:
                                break;
                        }
                    }
                  

                    picObj.transform.localPosition = Vector3.zero;
                    picObj.transform.localScale = Vector3.one;
                    picObj.transform.localEulerAngles = Vector3.zero;
                    // The picture is fetched asynchronously; the texture goes to material slots 1
                    // to 3 of the first child's renderer and the parent's WallObj recomputes UVs
                    // from that child's scale.
                    QiniuCodeManager.StartGetPicFromHttp((t) =>
                    {
                        var mr = picObj.transform.GetChild(0).GetComponent<MeshRenderer>();
                        mr.materials[1].mainTexture = t;
                        if (picObj.transform.GetChild(1))
                        {
                            mr.materials[2].mainTexture = t;
                        }
                        if (picObj.transform.GetChild(2))
                        {
                            mr.materials[3].mainTexture = t;
                        }
                        if (tagret.transform.parent.GetComponent<WallObj>())
                        {
                            tagret.transform.parent.GetComponent<WallObj>().ReSetUV(11.11111f, picObj.transform.GetChild(0).localScale);
                        }
                    }, sceneDesignData.list_OD[index].picPath);
                }
                ////赋值材质 对已经有的材质赋值
                List<Material> mats = new List<Material>();
                List<Material> GetMaterials = new List<Material>();
                switch (_type)
                {
                    case ObjectData.MeshType.TwoDText:
                        UnityEngine.SceneManagement.Scene sceness = tagret.gameObject.scene;
                        foreach (UnityEngine.GameObject g in sceness.GetRootGameObjects())
                        {
                            foreach (MeshRenderer mr in g.GetComponentsInChildren<MeshRenderer>())
                            {
                                if (mr.material.HasProperty("_FarColor"))
                                {
                                    Debug.Log(mr.material.name);
                                }
                            }
                        }
                        // Only materials using the "SimpleBlendShadel/Text2" shader are
                        // candidates, and one is taken for each key that has a value, e.g. two
                        // keys with two values take the first two.
                        foreach (Material item in GetMeshRenderer(tagret))
                        {
                            if (item.shader.name.Contains("SimpleBlendShadel/Text2"))
                            {
                                GetMaterials.Add(item);
                            }
                        }
                        for (int i = 0; i < sceneDesignData.list_OD[index].dict_ColorKey.Count; i++)
                        {
                            if (sceneDesignData.list_OD[index].dict_ColorValue.Count > i)
                            {
                                mats.Add(GetMaterials[i]);
                            }
                        }
                        for (int j = 0; j < mats.Count(); j++)
                        {
                            for (int k = 0; k < sceneDesignData.list_OD[index].dict_ColorKey.Count; k++)
                            {
                                // Each selected material gets the value of the first key
                                // containing "FaceColor".
                                if (sceneDesignData.list_OD[index].dict_ColorKey[k].Contains("FaceColor"))
                                {
                                    SetColor(mats[j], sceneDesignData.list_OD[index].dict_ColorValue[k]);
                                    break;
                                }
                            }
                        }
                        break;
                    case ObjectData.MeshType.CreateObj:
                        // Counts the records with material mode 1, e.g. modes [1, 0] give 1.
                        int materialSetSum = 0;
                        if (sceneDesignData.list_OD[index].materialModes != null)
                        {
                            for (int i = 0; i < sceneDesignData.list_OD[index].materialModes.Count; i++)
                            {
                                if (sceneDesignData.list_OD[index].materialModes[i] == 1)
                                {
                                    materialSetSum++;
                                }
                            }
                        }

                        // That many leading slots are set to black, and the saved colours fill the
                        // next slots in order, e.g. with one black slot and two colours, slots 1
                        // and 2 get colours 0 and 1.
                        for (int i = 0; i < materialSetSum; i++)
                        {
                            tagret.GetComponent<MeshRenderer>().materials[i].color = Color.black;
                        }

                        for (int i = materialSetSum; i < sceneDesignData.list_OD[index].dict_ColorKey.Count + materialSetSum; i++)
                        {
                            tagret.GetComponent<MeshRenderer>().materials[i].color = sceneDesignData.list_OD[index].dict_ColorValue[i - materialSetSum];
                        }
                        break;
                    case ObjectData.MeshType.Light:               
                        // Beam materials are those whose shader or material name contains
                        // "LightBeam"; only the first saved colour is used.
                        GetMaterial(tagret, ref mats, "LightBeam");
                        if (sceneDesignData.list_OD[index].dict_ColorValue.Count > 0)
                        {
                            for (int i = 0; i < mats.Count; i++)
                            {
                                // Particle shaders take the colour through _TintColor and others
                                // through color, and both keep the material's own alpha.
                                if (mats[i].shader.name.Contains("Particles"))
                                {
                                    mats[i].SetColor("_TintColor", sceneDesignData.list_OD[index].dict_ColorValue[0]);
                                    mats[i].SetColor("_TintColor", new Color(sceneDesignData.list_OD[index].dict_ColorValue[0].r, sceneDesignData.list_OD[index].dict_ColorValue[0].g, sceneDesignData.list_OD[index].dict_ColorValue[0].b, mats[i].GetColor("_TintColor").a));
                                }
                                else
                                {
                                    mats[i].color = new Color(sceneDesignData.list_OD[index].dict_ColorValue[0].r, sceneDesignData.list_OD[index].dict_ColorValue[0].g, sceneDesignData.list_OD[index].dict_ColorValue[0].b, mats[i].color.a);
                                }
                            }
                        }
                        break;
                    default:
                        materialSetSum = 0;
                        if (sceneDesignData.list_OD[index].materialModes != null)
                        {
                            for (int i = 0; i < sceneDesignData.list_OD[index].materialModes.Count; i++)
                            {
                                if (sceneDesignData.list_OD[index].materialModes[i] == 1)
                                {
                                    materialSetSum++;
                                }
                            }
                        }
                        // Other types set their custom-mode slots to white instead of black.
                        for (int i = 0; i < materialSetSum; i++)
                        {
                            tagret.GetComponent<MeshRenderer>().materials[i].color = Color.white;
                        }
                        break;
                }
                


                MeshRenderer mr2 = tagret.GetComponent<MeshRenderer>();
                if(mr2)
                {
                    foreach (var item in mr2.materials)
                    {
                        if(item.shader.name == "Skybox (Builtin+ with Cube)")
                        {
                            Debug.Log("天空盒了" + tagret.name);
                        }
                    }
                }
            

                // Only materials gathered above, from the TwoDText and Light cases, get _MainClor
                // and _TintColor (when they have _FarTex) or _FarColor from the first saved
                // colour.
                for (int i = 0; i < mats.Count; i++)
                {
                    if (mats[i].HasProperty("_FarTex"))
                    {
                        mats[i].SetColor("_MainClor", sceneDesignData.list_OD[index].dict_ColorValue[0]);
                        mats[i].SetColor("_TintColor", sceneDesignData.list_OD[index].dict_ColorValue[0]);
                    }
                    else if (mats[i].HasProperty("_FarColor"))
                    {
                        mats[i].SetColor("_FarColor", sceneDesignData.list_OD[index].dict_ColorValue[0]);
                    }
                }

                if (p5.Contains("file://"))
                {
                    Debug.Log("找到小物体资源本地路径:" + p5);
                }
                #endregion
                // The icon name goes to the first ObjectData found on the object or its children.
                tagret.GetComponentInChildren<ObjectData>().IconName = texName;

                // The callback is started but not awaited, so CreateObject can move to the next
                // record while this one's flowers are still loading.
                StartCoroutine(action(tagret,index, obj2,go_n));
            }
            else
            {
                Debug.LogError("小物体包错误" + go_n);
            }
        }
        ));
        // One more frame passes before the coroutine ends.
        yield return null;
    }

    /// <summary>
    /// 创建传进来的方法
    /// </summary>
    /// <param name="tagret"></param>
    /// <param name="i"></param>
    /// <returns></returns>
    public IEnumerator CreateObjsWhenOpenIEnumeratorGameObject(GameObject tagret, int i, GameObject a, string v)
    {
        CheckLight(tagret);
        SetGroup(tagret, i);
        // SetShuXing may return a rebuilt text object, so every later step uses the returned
        // reference.
        tagret = SetShuXing(tagret, i);
        SetTransform(tagret, i);
        // Flowers are awaited one after the other: table flower first, then each chair flower.
        yield return SetZhuoHua(tagret, i);
        yield return SetYiBeiHua(tagret, i);
        SetUIMovie(tagret, i);
        SetParticleRecord(tagret);
    }

    /// <summary>
    ///  根据形状创建包括 文字
    /// </summary>
    /// <param name="gName"></param>
    /// <returns></returns>
    public GameObject CreateObj(string gName, Reset2DText reset2DText = null,bool isOpenCreateObj = false)
    {
        // Builds a shape or text by name prefix under a new tagged parent; an unknown prefix logs
        // an error and returns null.
        GameObject go = null;
        string _iconName = null;
        Vector3 _position = Vector3.zero;
        float _los = 2f;
        Vector3 _rotation = Vector3.zero;
        List<Material> _materils =new List<Material>();
        bool _useDefaultMaterial = true;
        // The shape material and FlyingText's default both follow the Integrated check, the same
        // one used in SetLightsLiangDu.
        if (ASingletonObject<GraphicsDevice>.Instance.type == GraphicsDeviceType.Integrated)
        {
            FlyingText.defaultMaterial = matCreateObjJiCheng;
            _materils = new List<Material>() { matCreateObjJiCheng };
        }
        else
        {
            FlyingText.defaultMaterial = matCreateObj;
            _materils = new List<Material>() { matCreateObj };
        }


        if (gName.StartsWith("Cube"))
        {
            go = GameObject.CreatePrimitive(PrimitiveType.Cube);
            _position = new Vector3(0, 1.5f, 0);
            _iconName = "立方体";
        }
        else if (gName.StartsWith("Sphere"))
        {
            go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            _position = new Vector3(0, 1.3f, 0);
            _iconName = "球体";
        }
        else if (gName.StartsWith("Capsule"))
        {
            go = GameObject.CreatePrimitive(PrimitiveType.Capsule);
            _position = new Vector3(0, 2.2f, 0);
            _iconName = "胶囊体";
        }
        else if (gName.StartsWith("Cylinder"))
        {
            go = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
            _position = new Vector3(0, 2.3f, 0);
            _iconName = "圆柱体";
        }
        else if (gName.StartsWith("Quad"))
        {
            // Two quads back to back, the second turned 180° about Y, make a two-sided piece with
            // convex colliders.
            Transform t1 = GameObject.CreatePrimitive(PrimitiveType.Quad).transform;
            Transform t2 = GameObject.CreatePrimitive(PrimitiveType.Quad).transform;
            //运用quad 凸出 双面
            go = new GameObject("Quad");
            t1.SetParent(go.transform);
            t2.SetParent(go.transform);
            t1.GetComponent<MeshCollider>().convex = true;
            t2.GetComponent<MeshCollider>().convex = true;
            t2.eulerAngles = new Vector3(0, 180, 0);
            _position = new Vector3(0, 1.2f, 0);
            _iconName = "小片";
        }
        else if (gName.StartsWith("Plane"))
        {
            // The second plane is flipped 180° about Z so the piece shows from below too.
            Transform t1 = GameObject.CreatePrimitive(PrimitiveType.Plane).transform;
            Transform t2 = GameObject.CreatePrimitive(PrimitiveType.Plane).transform;
            go = new GameObject("Plane");
            t1.SetParent(go.transform);
            t2.SetParent(go.transform);
            t2.eulerAngles = new Vector3(0, 0, 180);
            _position = new Vector3(0, 0.2f, 0);
            _iconName = "大片";
        }
        else if (gName.StartsWith("TwoDText") || gName.StartsWith("TextMeshPro") || gName.StartsWith("平面文字"))
        {
            go = CreateA2DText();
            if (reset2DText != null)
            {
                go.GetComponent<RectTransform>().sizeDelta = reset2DText.sizeDelta;
                go.GetComponentInChildren<TextMeshPro>().font = reset2DText.font;
                go.GetComponentInChildren<TextMeshPro>().SetText(reset2DText.inputValue);
            }
            // The bend coroutine runs over later frames, after this method has returned the
            // parent.
            StartCoroutine(SetTwoDTextAddBend(go,reset2DText));
            _materils = go.GetComponent<MeshRenderer>().materials.ToList();
            // Text keeps its own TextMeshPro materials instead of the shape material.
            _useDefaultMaterial = false;
            _position = new Vector3(0, 1.2f, 0);
            _rotation = new Vector3(0, 180, 0);
            _los = 1.0f;
            _iconName = "平面文字";

        }
        else if (gName.StartsWith("ThreeDText") || gName.StartsWith("3DVText") || gName.StartsWith("立体文字"))
        {
            // FlyingText settings are static, so font 0, horizontal layout and depth 0.5 also stay
            // in force for later builds.
            FlyingText.defaultFont = 0;
            FlyingText.verticalLayout = false;
            FlyingText.defaultDepth = 0.5f;
            go = FlyingText.GetObject("立体文字");
            go.name = "立体文字";
            _useDefaultMaterial = false;
            _materils = GetMeshRenderer(go);
            _rotation = new Vector3(0, 180, 0);
            _los = 1.0f;
            _iconName = "立体文字";
        }
        else
        {
            Debug.LogError("见到一个不能创建的物体");
        }

        //将底座挂在一个父物体上
        if (go)
        {
            // The parent starts at the origin; the shape is scaled and raised inside it, e.g. a
            // Cube of scale 2 is centred 1.5 above the parent.
            GameObject theParent = new GameObject(go.name + "(parent)");
            if (_useDefaultMaterial)
            {
                if (go.GetComponent<MeshRenderer>())
                {
                    go.GetComponent<MeshRenderer>().material = _materils[0];
                }
                else
                {
                    for (int i = 0; i < go.transform.childCount; i++)
                    {
                        if (go.transform.GetChild(i).GetComponent<MeshRenderer>())
                        {
                            go.transform.GetChild(i).GetComponent<MeshRenderer>().material = _materils[0];
                        }                           
                    }
                }
            }
            // MaterialSet stores the material list the shape was built with.
            go.AddComponent<MaterialSet>().mats = _materils.ToArray();
            go.transform.SetParent(theParent.transform);
            go.transform.localScale = new Vector3(_los, _los, _los);
            go.transform.eulerAngles = _rotation;
            go.transform.localPosition += _position;

            ObjectData objectData = theParent.AddComponent<ObjectData>();
            // The parent, not the shape, carries ObjectData with the CreateObj type and the icon
            // name.
            objectData.type = ObjectData.MeshType.CreateObj;
            objectData.IconName = _iconName;
            if (reset2DText != null)
            {
                // The saved transform from reset2DText is applied only when not opening a design,
                // where SetTransform places the object instead.
                if(!isOpenCreateObj)
                {
                    theParent.transform.position = reset2DText.transform.pos;
                    theParent.transform.rotation = reset2DText.transform.rot;
                    theParent.transform.localScale = reset2DText.transform.scale;
                }
            }
            theParent.tag = objTag;
            return theParent;
        }
        return go;
    }

    /// <summary>
    /// 设置灯光颜色
    /// </summary>
    /// <param name="go"></param>
    /// <param name="col"></param>
    public void SetLightColor(GameObject go, Color col)
    {
        // Objects with a LightRandomColor anywhere below are left alone.
        if (go.GetComponentInChildren<LightRandomColor>() == null)
        {
            List<Material> mats = new List<Material>();
            GetMaterial(go, ref mats, "LightBeam");
            for (int i = 0; i < mats.Count; i++)
            {
                // Particle beams change _TintColor and other beams change color, both keeping
                // their alpha.
                if (mats[i].shader.name.Contains("Particles"))
                {
                    Color rgb = mats[i].GetColor("_TintColor");
                    mats[i].SetColor("_TintColor", new Color(col.r, col.g, col.b, rgb.a));
                    continue;
                }
                mats[i].color = new Color(col.r, col.g, col.b, mats[i].color.a);
            }
            ////灯得改变
            Light[] lis = go.GetComponentsInChildren<Light>();
            for (int i = 0; i < lis.Length; i++)
            {
                // Light components take the full colour, alpha included.
                lis[i].color = col;
            }
            if (go.name.Contains("CanChange"))
            {
                // Only "CanChange" objects also recolour every LightControl's light1 entries,
                // keeping each one's alpha.
                LightControl[] lc = go.GetComponentsInChildren<LightControl>();
                for (int i = 0; i < lc.Length; i++)
                {
                    for (int j = 0; j < lc[i].light1.Length; j++)
                    {
                        Color oldColor = lc[i].light1[j].color;
                        lc[i].light1[j].color = new Color(col.r, col.g, col.b, oldColor.a);
                    }
                }
            }
        }
    }

    public void OnDisable()
    {
        // Undoes the open: ambient light back to 1, effect roots hidden, background and
        // ParticleHua shown, data disposed and the camera's Move removed.
        RenderSettings.ambientIntensity = 1;

        // Each reference is null-checked because during teardown the objects or singletons may
        // already be destroyed.
        if(lights)
        {
            lights.SetActive(false);
        }

        if(_snowparticle)
        {
            _snowparticle.SetActive(false);
        }
     
        if(_fogparticle)
        {
            _fogparticle.SetActive(false);
        }
    
        if(_liuguang)
        {
            _liuguang.SetActive(false);
        }

        if(_bandiandeng)
        {
            _bandiandeng.SetActive(false);
        }

        if (ASingletonObject<CanvasSpaceCamera>.Instance)
        {
            ASingletonObject<CanvasSpaceCamera>.Instance.imgBg.SetActive(true);
        }

        if (ASingletonObject<ParticleHua>.Instance)
        {
            ASingletonObject<ParticleHua>.Instance.Show();
        }

        // The parsed design is released, so a new open starts from emptied data.
        sceneDesignData.Dispose();

        if (mCamera)
        {
            Move move = mCamera.GetComponent<Move>();
            if (move)
            {
                Destroy(move);
            }
        }
    }
    #endregion
}
