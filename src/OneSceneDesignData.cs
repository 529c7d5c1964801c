/*
 * Holds scene design data, small record types for scene objects, and the camera tour ("ManYou")
 * logic. OneSceneDesignData is a serializable set of scene settings; its Dispose destroys tagged
 * scene objects and resets most fields. SceneEmissionRecord chooses a tour from the background
 * classes present in the scene. A coroutine then places the camera at each segment's start and
 * tweens it to the end while it keeps looking at the focus, with a fade through a camera child
 * mesh hiding each jump. There are two parallel paths: one drives Camera.main and sets a progress
 * total, and the other drives the overlay scene camera and restores its saved pose when it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using XLua;

/// <summary>
/// 一个场景的数据
/// </summary>
[Serializable]
public class OneSceneDesignData
{
    /// <summary>
    /// Both collections are created here so that Dispose can call Clear on a newly built instance.
    /// </summary>
    public OneSceneDesignData()
    {
        this.SetScrollForTheParent = new Dictionary<GameObject, Vector3>();
        this.list_OD = new List<OpenData>();
    }

    public void Dispose() {
        // FindGameObjectsWithTag returns only active objects, so inactive tagged objects survive.
        // The truth test skips entries that Unity already reports as destroyed.
        GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("OpenSceneObj");
        for (int i = 0; i < gameObjectsWithTag.Length; i++) {
            if (gameObjectsWithTag[i]) {
                UnityEngine.Object.Destroy(gameObjectsWithTag[i]);
            }
        }
        this.SetScrollForTheParent.Clear();
        // Fields that are not assigned here, such as carpetFenWeiColor, matSetWaterResult,
        // ChuangWaiQu and QianDaoQu, keep their current values after Dispose.
        this.LightMove = (this.ifQiFen = (this.ifShadow = false));
        list_OD.Clear();
        this.sceneColor = Color.black;
        this.skyname = (this.carpetname = (this.sceneName = string.Empty));
        this.BlackSceneSkyLD = (this.BlackSceneLD = (this.LightSceneLD = 0f));
        this.camPosition = (this.camRotation = Vector3.zero);
    }

    /// <summary>
    /// 场景名
    /// </summary>
    public string sceneName;
    /// <summary>
    /// 场景摄像机位置
    /// </summary>
    public Vector3 camPosition;
    /// <summary>
    /// 场景摄像机旋转
    /// </summary>
    public Vector3 camRotation;
    /// <summary>
    /// 场景亮度
    /// </summary>
    public float LightSceneLD;
    public bool ifShadow;
    /// <summary>
    /// 场景黑暗时亮度
    /// </summary>
    public float BlackSceneLD;
    /// <summary>
    /// 场景天空黑暗时亮度
    /// </summary>
    public float BlackSceneSkyLD;
    /// <summary>
    /// 天空球
    /// </summary>
    public string skyname;
    /// <summary>
    /// 地毯
    /// </summary>
    public string carpetname;
    /// <summary>
    /// 地毯的氛围色
    /// </summary>
    public Color carpetFenWeiColor = Color.white;
    /// <summary>
    /// 蓝天云彩材质的贴图偏移和缩放
    /// </summary>
    public MaterialSetWaterResult matSetWaterResult = new MaterialSetWaterResult();
    /// <summary>
    /// 场景颜色
    /// </summary>
    public Color sceneColor;
    /// <summary>
    /// 是否启用大气
    /// </summary>
    public bool ifQiFen;
    public List<OpenData> list_OD;

    /// <summary>
    /// 场景光移动开关
    /// </summary>
    public bool LightMove;

    /// <summary>
    /// 窗外区是否开启
    /// </summary>
    public bool ChuangWaiQu;

    /// <summary>
    /// 签到区是否开启
    /// </summary>
    public bool QianDaoQu;

    public Dictionary<GameObject, Vector3> SetScrollForTheParent;
}

[Serializable]
public class ItemAttributesOpenXml
{
    public string text;
    public Vector2 ShuXiangText;
    public float FaceDilate;
    public float bend;
    public float depth;
    public string FontAsset;
}

public class Reset2DText
{
    public string inputValue;
    public float aValue;
    public Color col;
    public Vector2 sizeDelta;
    public float thickness;
    public string groupName;
    public Texture matTex;
    public TMPro.TMP_FontAsset font;
    public MyTransform transform;
}

/// <summary>
/// Because this is a struct, assigning it, for example to Reset2DText.transform, copies all three
/// values rather than sharing them.
/// </summary>
public struct MyTransform
{
    public MyTransform(Vector3 pos, Quaternion rot, Vector3 scale)
    {
        this.pos = pos;
        this.rot = rot;
        this.scale = scale;
    }
    public Vector3 pos;
    public Quaternion rot;
    public Vector3 scale;
}

public class ParticleRecord : ShowHideObject
{
    public GameObject[] particleObj;
}

public class PositionGameObject : ShowHideObject
{
    public TextMesh text;
}

public class SceneColorRecord : ShowHideObject
{
}

public class SceneEmissionRecord : ShowHideObject
{
    /// <summary>
    /// The values match the field initializers. Serialized Inspector values, when present, are
    /// applied after construction and replace them.
    /// </summary>
    public SceneEmissionRecord()
    {
        this.zhuanChangTime = 1.5f;
        this.moveTime = 10f;
    }
    private void Update() {
        if (value != 0f) {
            // valuer only advances while a tour total is set; StopManYou resets value to 0 at the
            // closing fade's black moment.
            valuer += Time.deltaTime;
        }
    }

    /// <summary>
    /// 录制开始
    /// </summary>
    public void RecordArea(Action ac,Action action) {
        // The two flags record whether at least one ObjectData in the scene has each background
        // class. Every other class is ignored.
        bool IfQiFen = false;
        bool IfJinKouQu = false;
        ObjectData[] objects = FindObjectsOfType<ObjectData>();

        for (int j = 0; j < objects.Length; j++)
        {
            switch (objects[j].backGroundClass)
            {
                case ObjectData.BGClass.BGOutScene:
                    IfQiFen = true;
                    break;
                case ObjectData.BGClass.BGSecond:
                    IfJinKouQu = true;
                    break;
                default:
                    break;
            }
        }

        // These four branches cover every combination, so exactly one tour starts. For example, a
        // scene with only BGOutScene objects uses manYous[2], and a scene with neither class uses
        // manYous[1].
        if (IfQiFen && IfJinKouQu) {
            DoManYouStart(ac, action, 0);
        }
        else if (!IfQiFen && !IfJinKouQu)
        {
            DoManYouStart(ac, action, 1);
        }
        else if (IfQiFen && !IfJinKouQu)
        {
            DoManYouStart(ac, action, 2);
        }
        else if (!IfQiFen && IfJinKouQu)
        {
            DoManYouStart(ac, action, 3);
        }
    }
    public void DoManYouStart(Action ac,Action action,int index) {
        // index must be a valid position in manYous. With zero segments, value becomes 0, Update
        // never advances valuer, and the tour goes straight to StopManYou.
        int count = manYous[index].manYous.Count;
        // Total tour length for the progress bar: one move per segment plus one fade per segment
        // after the first (which has none) and one more for the return. With 3 segments, 10s moves
        // and 1.5s fades: 3*10 + 3*1.5 = 34.5 seconds.
        this.value = this.moveTime * count + this.zhuanChangTime * count;
        this.valuer = 0f;
        // The coroutine runs on this component, which lets StopDo's StopAllCoroutines halt it.
        base.StartCoroutine(DoManYou2(manYous[index], ac,action));
    }
    public IEnumerator DoManYou2(ManYou manYous, Action ac=null,Action action=null) {
        if (ac != null)
        {
            ac();
        }
        oldCamPos = Camera.main.transform.position;
        oldCamRot = Camera.main.transform.rotation;
        for (int i = 0; i < manYous.manYous.Count; i++)
        {
            // The first segment jumps the camera to its start point without a fade.
            if (i == 0)
            {
                Camera.main.transform.position = manYous.manYous[i].qiShiDian.position;
                Camera.main.transform.LookAt(manYous.manYous[i].focus);
            }  else 
            {
                // Yielding the nested coroutine resumes this loop after zhuanChangTime, which is
                // roughly when the screen is fully covered and the jump has run. The fade back out
                // continues alongside the next move.
                yield return ZhuanChang(this.zhuanChangTime, () =>
                {
                    Camera.main.transform.position = manYous.manYous[i].qiShiDian.position;
                    Camera.main.transform.LookAt(manYous.manYous[i].focus);
                });
            }
            
            // LookAt runs on every tween update, so the camera stays aimed at the focus while it
            // moves. The wait below matches the tween duration, so the next segment starts as this
            // move ends.
            LeanTween.move(Camera.main.transform.gameObject, manYous.manYous[i].zhongDian.position, moveTime).setOnUpdate((a) => {
                Camera.main.transform.LookAt(manYous.manYous[i].focus);
            });
            yield return new WaitForSeconds(moveTime);
        }
        StopManYou(zhuanChangTime,action);
        
    }
    public void StopManYou(float zhuanChangTime,Action action=null) {
        // StopDo has to run before the closing fade starts. Reversing the order would cancel that
        // fade's own tween and coroutine.
        StopDo();
        base.StartCoroutine(ZhuanChang(zhuanChangTime, () =>
        {
            // This path returns the camera to a fixed pose (7 up, 20 back, turned 180 degrees)
            // rather than to the saved oldCamPos and oldCamRot.
            Camera.main.transform.position = new Vector3(0f, 7f, 20f);
            Camera.main.transform.eulerAngles = new Vector3(0, 180f, 0);
            if (action != null)
            {
                action();
            }
            this.value = 0f;
        }));
    }
    public IEnumerator ZhuanChang(float zhuanChangTime,Action action=null) {
        // GetComponentInChildren also checks the camera object itself and uses the first
        // MeshRenderer it finds. The action runs only when alpha reaches 1, and the fade back to 0
        // starts after the action.
        LeanTween.alpha(Camera.main.transform.GetComponentInChildren<MeshRenderer>().gameObject, 1f,zhuanChangTime).setOnComplete(() => {
            if (action != null)
            {
                action();
            }
            LeanTween.alpha(Camera.main.transform.GetComponentInChildren<MeshRenderer>().gameObject, 0f, zhuanChangTime);
        });
        // The caller waits only for the fade-in. The fade-out runs for a further zhuanChangTime on
        // its own.
        yield return new WaitForSeconds(zhuanChangTime);
    }

    public void DoManYou1(ManYou manYous,Action ac=null,Action action=null) {
        base.StartCoroutine(DoManYou(manYous,ac,action));
    }
    /// <summary>
    /// Unlike DoManYou2, this path fades before every segment, including the first, and sets no
    /// progress total.
    /// </summary>
    public IEnumerator DoManYou(ManYou manYous, Action ac = null, Action action = null) {
        isManYou = true;
        if (ac != null) {
            ac();
        }
        oldCamPos = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.position;
        oldCamRot = ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.rotation;
        for (int i = 0; i < manYous.manYous.Count; i++)
        {
            yield return ZhuanChang(() =>
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.position = manYous.manYous[i].qiShiDian.position;
                ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.LookAt(manYous.manYous[i].focus);
            });
            
            LeanTween.move(ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.gameObject, manYous.manYous[i].zhongDian.position, moveTime).setOnUpdate((a) => {
                ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.LookAt(manYous.manYous[i].focus);
            });
            yield return new WaitForSeconds(moveTime);
        }


        // The Action-only overload restores the overlay camera to the pose saved above.
        StopManYou(action);
    }
    public void StopManYou(Action action=null) {
        // isManYou is cleared at once, although the closing fade and the camera restore still take
        // up to zhuanChangTime.
        isManYou = false;
        StopDo();
        base.StartCoroutine(ZhuanChang(() =>
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.position = oldCamPos;
            ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.rotation = oldCamRot;
            if (action != null)
            {
                action();
            }
        }));
    }
    public void StopDo() {
        // LeanTween.cancelAll stops every active tween in the scene, not only this component's
        // moves and fades.
        StopAllCoroutines();
        LeanTween.cancelAll();
    }
    /// <summary>
    /// Same fade as the overload above, but it targets the overlay scene camera and takes its
    /// duration from the zhuanChangTime field.
    /// </summary>
    public IEnumerator ZhuanChang(Action action=null) {
        LeanTween.alpha(ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.GetComponentInChildren<MeshRenderer>().gameObject, 1f,zhuanChangTime).setOnComplete(() => {
            if (action != null)
            {
                action();
            }
            LeanTween.alpha(ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.GetComponentInChildren<MeshRenderer>().gameObject, 0f, zhuanChangTime);
        });
        yield return new WaitForSeconds(zhuanChangTime);
    }
    /// <summary>
    /// 漫游
    /// </summary>
    public bool isManYou;
    [Header("黑一下的时间")]
    public float zhuanChangTime = 1.5f;
    [Header("起点到终点的时间")]
    public float moveTime = 10f;
    private Vector3 oldCamPos;
    private Quaternion oldCamRot;
    /// <summary>
    /// 漫游数据
    /// </summary>
    [Header("漫游")]
    public List<ManYou> manYous;
    public List<GameObject> beijing;
    public List<GameObject> wutai;
    public List<GameObject> ttai;
    public List<GameObject> zhuoyi;
    public List<GameObject> yizi;
    public List<GameObject> diaoding;
    public List<GameObject> dengguang;
    public List<GameObject> wutaidengguang;
    public List<GameObject> qiandaoqu;
    public List<GameObject> changwaiqu;
    public List<GameObject> dengguang6;
    public List<GameObject> dengguang8;
    public List<GameObject> dengguang10;
    public GameObject qianDaoZhuo;
    /// <summary>
    /// 漫游时间条
    /// </summary>
    [HideInInspector]
    public float value = 0f;
    [HideInInspector]
    public float valuer = 0f;
}

public class SceneMatRecord : ShowHideObject
{
    public SceneMatRecord()
    {
        // Both names default to "Default" until a recorded sky or carpet replaces them.
        this.skyname = "Default";
        this.carpetname = "Default";
    }

    //场景天空图记录
    public bool ifSky;
    public string skyname;
    public string carpetname;
    public bool isLocal;
}

public class TableFlowerRecord : ShowHideObject
{
    public GameObject flower;
    public GameObject[] chairFlower;
}
