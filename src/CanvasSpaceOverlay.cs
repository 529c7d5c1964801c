/*
 * Holds the overlay canvas's references to its UI panels and, once started, requests the logged-in
 * user's profile. The reply runs a fixed chain of awaited requests that fills the main screen and
 * shows the welcome, renewal, notice and invite prompts, then checks for an Android update. After
 * that chain it writes a one-pixel grey default cover file. For the paid software version it then
 * offers to sync the local works to the server or export them to a chosen folder. Both the sync
 * and the export end by moving every processed local work folder into a backup folder, so those
 * folders are no longer listed under LocalWork.
 */
using ZaltaDor.DataFile;
using ZaltaDor.NetFrame;
using LitJson;
using SFB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasSpaceOverlay : ASingletonObject<CanvasSpaceOverlay>
{
    #region 面板
    /// <summary>
    /// 主界面
    /// </summary>
    public PanelMain panelMain;
    /// <summary>
    /// 签到面板
    /// </summary>
    public PanelQianDao panelQianDao;
    /// <summary>
    /// 用于派系消息
    /// </summary>
    public GameObject prefabTongZhi;
    /// <summary>
    /// 个人中心界面
    /// </summary>
    public PanelSettingGeRenZhongXin panelSettingGeRenZhongXin;

    /// <summary>
    /// 分辨率设置界面
    /// </summary>
    public PanelFenBianLv panelFenBianLv;

    /// <summary>
    /// 服务界面
    /// </summary>
    public PanelFuWu panelFuWu;



    /// <summary>
    /// 打开获得作品的文件界面
    /// </summary>
    public PanelFileList panelFileList;

    /// <summary>
    /// 收藏界版
    /// </summary>
    public PanelShouCang panelShouCang;

    /// <summary>
    /// 图片选中观看板
    /// </summary>
    public PanelKanTuQuanPing panelKanTuQuanPing;

    /// <summary>
    /// 图片选中观看板
    /// </summary>
    public PanelKanTu2 panelKanTu2;


    /// <summary>
    /// 查看选中的成品界面
    /// </summary>
    public PanelLocalChanPin panelLocalChanPin;


    /// <summary>
    /// 单界面看图片板
    /// </summary>
    public PanelkanTu3 panelKanTu3;

    /// <summary>
    /// 历程界面
    /// </summary>
    public PanelLiCheng panelLiCheng;

    /// <summary>
    /// 右键菜单
    /// </summary>
    public GameObject prefabRightChickMenu;

    /// <summary>
    /// 打开赞赏开发者的图板
    /// </summary>
    public Texture texLoadFuKuanMa;

    /// <summary>
    ///名称编辑板
    /// </summary>
    public GameObject panelInput;
    /// <summary>
    /// 面板VIP
    /// </summary>
    public PanelVIP panelVIP;
    /// <summary>
    /// 数据管理界面
    /// </summary>
    public PanelShuJvGuanLi panelShuJvGuanLi;

    /// <summary>
    /// 显示打开vip的面板
    /// </summary>
    public PanelTiShiOpenVIP panelTiShiOpenVIP;
    /// <summary>
    /// 支付ok
    /// </summary>
    public PanelZhiFuOK panelZhiFuOK;
    /// <summary>
    /// 消息列表
    /// </summary>
    public PanelXiaoXiLieBiao panelXiaoXiLieBiao;
    /// <summary>
    /// 播放器
    /// </summary>
    public PanelBoFangQi panelBoFangQi;

    /// <summary>
    /// 图片和视频单下载窗体
    /// </summary>
    public PanelDownImageOrVideo panelDownImageOrVideo;

    /// <summary>
    /// 兑换规则
    /// </summary>
    public PanelDuiHuanGuiZe panelDuiHuanGuiZe;

    /// <summary>
    /// 设计界面筛选显示板
    /// </summary>
    public PanelShaiXuan panelShaiXuan;

    /// <summary>
    /// 打开vip成功界面
    /// </summary>
    public PanelOpenVipOK panelOpenVipOK;
    /// <summary>
    /// Shared choice dialog: the renewal reminder and the post-payment sync-or-export question both
    /// go through OnShow on it, and the renewal flow adds a third button through SetBtn3.
    /// </summary>
    public PanelSelectDown panelSelectDown;
    /// <summary>
    /// 水印
    /// </summary>
    public PanelSetGongSiMingChengAndShuiYin panelSetGongSiMingChengAndShuiYin;
    /// <summary>
    /// 大家都在搜界面
    /// </summary>
    public PanelDaJiaDouZaiSou panelDaJiaDouZaiSou;



    /// <summary>
    /// 开场动画
    /// </summary>
    public OpenScene openScene;

    /// <summary>
    /// 匹配画布1，适应大方
    /// </summary>
    public Transform canvasMatch1;

    /// <summary>
    /// 扫一扫界面
    /// </summary>
    public PanelSaoYiSao panelSaoYiSao;
    /// <summary>
    /// 手机端的界面
    /// </summary>
    [HideInInspector]
    public PanelSelectShangChuanYunDuan panelSelectShangChuanYunDuan;


    /// <summary>
    /// 手机协同端上使用
    /// </summary>
    [HideInInspector]
    public PanelMobileXieTong panelMobileXieTong;

    /// <summary>
    /// 版本界面
    /// </summary>
    public PanelVersion panelVersion;

    /// <summary>
    /// 弹出邀请界面
    /// </summary>
    public PanelTanChuYaoQing panelTanChuYaoQing;
    /// <summary>
    /// 邀请有礼界面
    /// </summary>
    public PanelYaoQing panelYaoQing;
    /// <summary>
    /// 邀请名单界面
    /// </summary>
    public PanelYaoQingMingDan panelYaoQingMingDan;
    /// <summary>
    /// 提示常按收藏界面
    /// </summary>
    public PanelTiShiChangAnShouCang panelTiShiChangAnShouCang;
    /// <summary>
    /// 邀请有礼海报
    /// </summary>
    public PanelYaoQingHaiBao panelYaoQingHaiBao;

    /// <summary>
    /// 邀请有礼海报IOS
    /// </summary>
    public PanelYaoQingHaiBao panelYaoQingHaiBaoIOS;

    /// <summary>
    /// 共享作品界面
    /// </summary>
    public PanelGongXiangZuoPin panelGongXiangZuoPin;

    /// <summary>
    /// 限制查看界面
    /// </summary>
    public PanelXianZhiChaKan panelXianZhiChaKan;

    public PanelGaoQingTuShow panelGaoQingTuShow;

    /// <summary> 没有正在执行的委托时为 true，读取场景前等待 </summary>
    public bool IsHaveDelegate = true;

    /// <summary>
    /// 打开支付界面
    /// </summary>
    public PanelZhiFu panelZhiFu;

    /// <summary>
    /// 当前指针在指向的提示物体
    /// </summary>
    [HideInInspector]
    public GameObject objPointerEnterTiShi;

    /// <summary>
    /// 打开软件分享界面
    /// </summary>
    public PanelShare panelShare;

    /// <summary>
    /// 选择图片界面
    /// </summary>
    public PanelSelectImg panelSelectImg;

    /// <summary>
    /// 需要设置顺序的Canvas
    /// </summary>
    public List<Canvas> setCanvasSortOrder;

    /// <summary> 
    /// 打开欢迎界面
    /// </summary> 
    public PanelWelcome panelWelcome;
    /// <summary>
    /// 打开关于设计界面
    /// </summary>
    [HideInInspector]
    public PanelExperienceDesign panelExperienceDesign;
    /// <summary>
    /// 设计中VIP功能提示
    /// </summary>
    [HideInInspector]
    public PanelDesignVIPFunctionPrompt panelDesignVIPFunctionPrompt;


    [HideInInspector]
    public PanelDesignExperienceOver panelDesignExperienceOver;
    /// <summary>
    /// 选择模板
    /// </summary>
    public PanelChooseDesign panelChooseDesign;

    /// <summary>
    /// 联系开通VIP
    /// </summary>
    public PanelLianXiOpenVIP panelLianXiOpenVIP;

    /// <summary>
    /// 限免超级VIP下载点击后弹出
    /// </summary>
    public PanelJinXianChaoJiVIPXiaZai panelJinXianChaoJiVIPXiaZai;

    /// <summary>
    /// PC体验界面
    /// </summary>
    public PanelPCExperience panelPCExperience;

    /// <summary>
    /// 设计引导界面
    /// </summary>
    public PanelDesignGuide panelDesignGuide;
    #endregion

    // Use this for initialization
    public void Awake()
    {
        // Turns the shared CanvasShow canvas off and straight back on in the same call, then hides
        // its wait panel, as this overlay wakes.
        Canvas canvas = ASingletonObject<CanvasShow>.Instance.GetComponent<Canvas>();
        canvas.enabled = false;
        canvas.enabled = true;
        ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
    }

    public void Start()
    {
        // The profile request uses the stored access token and user id, and OnGeRenXinXi is passed
        // in as the coroutine to run when the data arrives.
        StartCoroutine(NetProbably.Instance.GeRenXinXi(UserInfo.Instance.accessToken, UserInfo.Instance.userId, null, OnGeRenXinXi));
    }

    /// <summary>
    /// Each yield waits for one request before the next starts, so the steps run strictly in order:
    /// home tile images, renewal check, login limit data, notices, invite prompt, red dots, update
    /// check, default cover, then the paid-version local work check.
    /// </summary>
    public IEnumerator OnGeRenXinXi(OneUserDataBack xx)
    {
        // User info must be stored first, because the company and hotline texts and the vipType
        // test further down read from it.
        UserInfo.Instance.SetUserInfo(xx);
        panelMain.panelMainTitle.textGongSiXinXi.text = UserInfo.Instance.GetGongSiXinXi();
        panelMain.panelMainTitle.textFuWuReXian.text = UserInfo.Instance.GetFuWuReXian();
        // The sign-in marker shows only when the server reports is_sign as 0, and any other value
        // hides it.
        panelMain.panelMainTitle.isQianDao.SetActive(xx.data.is_sign == 0);

        panelMain.panelMainMenu.SetVipStyle();
        panelMain.panelMainMenu.SetBtnDesign();
        panelMain.panelCenter.SetBtnDesign();

        // The welcome panel appears only while PlayerPrefs has no PanelWelcome key, and nothing in
        // this class writes that key.
        if (!PlayerPrefs.HasKey("PanelWelcome"))
        {
            panelWelcome.Show();
        }
        // Each of the four home tiles fetches its item by name and hands it to the matching setter
        // on the centre panel.
        yield return NetProbably.Instance.GetAItem("首页图1", panelMain.panelCenter.SetBtnHunLiZhanShi);//婚里展示
        yield return NetProbably.Instance.GetAItem("首页图2", panelMain.panelCenter.SetBtnHunLiZuoPin);//婚里作品
        yield return NetProbably.Instance.GetAItem("首页图3", panelMain.panelCenter.SetBtnHunLiShiPin);//婚里视频
        yield return NetProbably.Instance.GetAItem("首页图4", panelMain.panelCenter.SetBtnHunLiSheJi);//婚里设计

        //若已经充了会员，则弹出续费提醒窗口
        if (UserInfo.Instance.vipType != VipType.None)
        {
            // Only members get the renewal request, and its result list is passed together with
            // the profile to OnHuiYuanXuFeiTanChuang.
            yield return NetProbably.Instance.HuiYuanXuFeiTanChuang(UserInfo.Instance.userId, (otzs) => { OnHuiYuanXuFeiTanChuang(xx, otzs); });
        }
        yield return NetProbably.Instance.LoginCiShuXianZhiYeShu(UserInfo.Instance.accessToken, UserInfo.Instance.SetLoginTimesData);
        // The notice request sends 1 when isXuFeiTongZhi is set, which the renewal callback above
        // does, so the renewal request has to run before this one.
        yield return NetProbably.Instance.ShowNotice(UserInfo.Instance.userId, UserInfo.Instance.isXuFeiTongZhi ? "1" : "0", panelMain.panelMainMenu.panelTongZhi.SetGongGao);
        yield return NetProbably.Instance.IsTanChuangYaoQing(UserInfo.Instance.accessToken, OnIsTanChuangYaoQing);
        //检查红点状态
        yield return panelMain.panelMainMenu.SortOutRightGroup();
        //检查android更新
        yield return NetProbably.Instance.GetAItem("AndroidUpdateApk", ogadb => { StartCoroutine(panelVersion.DownAndInstallApk(ogadb)); });
        //设置本地产品作品的封面
        yield return SetDefaultLocalChanPinFengMian();
        // Runs after the default cover file has been written, because a synced work without its
        // own cover falls back to that file.
        yield return OnPayCheckLocalHasChanPin();

    }

    /// <summary>
    /// 会员续费弹窗
    /// </summary>
    /// <param name="xx"></param>
    /// <param name="otzs"></param>
    public void OnHuiYuanXuFeiTanChuang(OneUserDataBack xx, List<OnXiaoXiLieBiaoData> otzs)
    {
        // The flag is set on any server answer, even an empty list, so the following notice
        // request reports 1.
        UserInfo.Instance.isXuFeiTongZhi = true;
        // An empty list means there is nothing to remind about, and no dialog is shown.
        if (otzs.Count != 0)
        {
            panelSelectDown.textTiShiButtom.text = "是否立即续费?";
            // expire_time must be a string that DateTime.Parse accepts. If the current time is
            // before it the text says the membership is about to expire, otherwise that it has
            // expired; an expiry of tomorrow gives the about-to-expire text.
            DateTime expire_time = DateTime.Parse(xx.data.expire_time);
            string tiShiType = ((DateTime.Now) < expire_time) ? "您的会员即将到期" : "您的会员已经过期";
            // Super VIP renews through the customer-contact panel and ordinary VIP through the
            // payment panel. Other types only log an error, yet the extra button below is still
            // added.
            switch (UserInfo.Instance.vipType)
            {
                case VipType.超级VIP:
                    panelSelectDown.OnShow(string.Format("{0}\n现在续费有优惠", tiShiType), ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show, null, "续费", "不续费", false);
                    break;
                case VipType.普通VIP:
                    panelSelectDown.OnShow(tiShiType, panelZhiFu.ShowOpenVip, null, "续费", "不续费", false);
                    break;
                case VipType.None:
                case VipType.普通会员:
                default:
                    Debug.LogError("!!!!!!!" + UserInfo.Instance.vipType);
                    break;
            }


            // The third button asks the server to stop showing each listed notice, and each
            // successful reply hides the dialog.
            panelSelectDown.SetBtn3("不再提醒", () =>
            {
                for (int ii = 0; ii < otzs.Count; ii++)
                {
                    // Copying the index gives every callback its own value; capturing ii itself
                    // would leave all callbacks reading its final value, which equals otzs.Count
                    // and is out of range.
                    int i = ii;
                    StartCoroutine(NetProbably.Instance.DontShowNotice(UserInfo.Instance.userId, otzs[i].id, () =>
                     {
                         Debug.Log(string.Format("{0}\t不显示公告成功！", otzs[i].id));
                         panelSelectDown.Hide();
                     }));
                }
            });
        }
    }

    public void OnIsTanChuangYaoQing(string s)
    {
        // An answer of 1 shows the invite popup and the reward button, and 2 shows only the reward
        // button. Any other value changes nothing, so the button keeps its earlier state.
        if (s == "1")
        {
            panelTanChuYaoQing.Show();
            panelMain.panelMainMenu.btnJiangLi.gameObject.SetActive(true);
        }
        else if (s == "2")
        {
            panelMain.panelMainMenu.btnJiangLi.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 重置Ui对象
    /// </summary>
    /// <returns></returns>
    public IEnumerator ResetUiDragObject()
    {
        // After a one-second wait, every UIDragObjectUGUI is hidden, two frame ends pass, and the
        // same objects are shown again, so each goes through one hide and show cycle.
        yield return new WaitForSeconds(1f);
        // FindObjectsOfType returns only active objects, so drag objects that are inactive at this
        // moment are left untouched.
        var objs = FindObjectsOfType<UIDragObjectUGUI>();

        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].Hide();
        }
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();

        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].Show();
        }
    }

    /// <summary>
    /// 去登录界面
    /// </summary>
    public void ToDengLu()
    {
        ASingletonObject<ButtomParticle>.Instance.Show();
        ASingletonObject<SceneLoadManager>.Instance.ToStart();
    }

    /// <summary>
    /// 设置本地产品的默认封面
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetDefaultLocalChanPinFengMian()
    {
        // The cover has no file extension and sits under the download save path, and OnSyncToCloud
        // uses this same path when a work has no cover of its own.
        var path = ASingletonObject<DownFileManager>.Instance.savePath + "/DefaultLocalChanPinFengMian";

        // The file is written only once, and an existing file is kept as it is.
        if (!File.Exists(path))
        {
            // A 1x1 texture holding one light grey pixel, 0.88 in each channel, serves as the
            // placeholder cover.
            Texture2D tex2d = new Texture2D(1, 1);
            tex2d.SetPixel(0, 0, new Color(0.88f, 0.88f, 0.88f));
            tex2d.Apply();
            TextureOps.SaveImage(tex2d, path);
        }
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 支付成功后检查本地是否有产品要同步或导出
    /// </summary>
    /// <returns></returns>
    public IEnumerator OnPayCheckLocalHasChanPin()
    {
        // Only the Pay version checks. Local works are subfolders of LocalWork under the streaming
        // assets path, which must exist because GetDirectories throws otherwise; with no
        // subfolders nothing is shown.
        if (UserInfo.Instance.softwareVersion == ThisSoftwareVersion.Pay)
        {
            var dirs = new DirectoryInfo(ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/LocalWork").GetDirectories();
            if (dirs.Length != 0)
            {
                // The first button uploads all folders and the second exports them to disk, and
                // both receive the same dirs array.
                panelSelectDown.OnShow("恭喜您开通VIP成功!\n您的本地功能将和云端交互\n已经上传的本地案例将<color='red'>不可查看</color>\n请选择将案例同步到云端或导出到本地", () => { StartCoroutine(OnSyncToCloud(dirs)); }, () => { StartCoroutine(OnLocalChanPinDaoChu(dirs)); }, "同步到云端", "导出到本地", false);
            }
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// 同步到云端
    /// </summary>
    /// <param name="dirs"></param>
    /// <returns></returns>
    public IEnumerator OnSyncToCloud(DirectoryInfo[] dirs)
    {

        // Folder names carry a two-character prefix: 1_ marks an image work, 2_ a video work, and
        // any other folder is logged and skipped. For example, 2_Party becomes a video entry named
        // Party.
        for (int j = 0; j < dirs.Length; j++)
        {
            var desc = new DescriptionOfAProduct();
            if (dirs[j].Name.StartsWith("1_"))
            {
                desc.category = "婚礼作品图库";
            }
            else if (dirs[j].Name.StartsWith("2_"))
            {
                desc.category = "婚礼视频库";
            }
            else
            {
                Debug.LogError(dirs[j].Name + "!!!!!");
                continue;
            }
            desc.name = dirs[j].Name.Substring(2);
            var files = dirs[j].GetFiles();
            // Unity .meta files and description.json are dropped, so only media files get
            // classified.
            files = files.Where(f => !Path.GetExtension(f.Name).Contains("meta") && !f.Name.Contains("description.json")).ToArray();
            for (int i = 0; i < files.Length; i++)
            {
                // Files are sorted by how their name ends, without the extension: a name ending in
                // FengMian is the cover, Image joins the image list and Video the video list. For
                // example, 3Image.jpg goes into images. If several names end in FengMian, the last
                // one read wins.
                var fileName = Path.GetFileNameWithoutExtension(files[i].Name);
                if (fileName.EndsWith("FengMian"))
                {
                    desc.image = files[i].FullName;
                }
                else if (fileName.EndsWith("Image"))
                {
                    if (desc.images == null) desc.images = new List<string>();
                    desc.images.Add(files[i].FullName);
                }
                else if (fileName.EndsWith("Video"))
                {
                    if (desc.video == null) desc.video = new List<string>();
                    desc.video.Add(files[i].FullName);
                }
                else
                {
                    Debug.LogError(fileName + "!!!!!!");
                }
            }
            if (string.IsNullOrEmpty(desc.image))
            {
                desc.image = ASingletonObject<DownFileManager>.Instance.savePath + "/DefaultLocalChanPinFengMian";
            }
            // Works upload one at a time, and each gets a label made of a tab and a progress
            // count, such as 2/5 for the second of five folders.
            yield return panelLocalChanPin.OnUpFileToServer(desc, '\t' + (j + 1).ToString() + '/' + dirs.Length, true);

        }
        // Only after every folder has been processed are all of them moved to the backup folder,
        // skipped ones included.
        OnSyncOrBackOK(dirs);
        panelDownImageOrVideo.Hide();
        ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("同步成功！", null, null, null, true);
    }

    /// <summary>
    /// 导出产品文件到硬盘
    /// </summary>
    /// <param name="dirs"></param>
    /// <returns></returns>
    public IEnumerator OnLocalChanPinDaoChu(DirectoryInfo[] dirs)
    {
        // If the folder dialog returns null or an empty selection, the coroutine ends with no
        // export and no backup move.
        var paths = StandaloneFileBrowser.OpenFolderPanel("选择导出的位置", string.Empty, false);
        if (paths != null && paths.Length != 0)
        {
            string exportPath = paths[0] + "/汇美导出的案例";
            // An existing export folder is never reused: _1, _2 and so on are appended until a
            // name is free. If the base name and _1 both exist, the export goes to _2.
            if (Directory.Exists(exportPath))
            {
                int a = 1;
                var testName = string.Format("{0}_{1}", exportPath, a);
                while (Directory.Exists(testName))
                {
                    a++;
                    testName = string.Format("{0}_{1}", exportPath, a);
                }
                exportPath = testName;
                Directory.CreateDirectory(exportPath);
            }
            else
            {
                Directory.CreateDirectory(exportPath);
            }
            for (int i = 0; i < dirs.Length; i++)
            {
                // Each work gets a subfolder named after its folder minus the two-character
                // prefix. Unlike the sync path, folders without 1_ or 2_ are exported too.
                string productName = exportPath + '/' + dirs[i].Name.Substring(2);
                Directory.CreateDirectory(productName);
                var files = dirs[i].GetFiles();
                files = files.Where(fil => !Path.GetExtension(fil.Name).Contains("meta") && !fil.Name.Contains("description.json")).ToArray();
                for (int j = 0; j < files.Length; j++)
                {
                    // Files keep their original names here and are renamed in a second pass over
                    // the new folder.
                    files[j].CopyTo(productName + '/' + files[j].Name);
                }
                // The copied files are listed again and renamed: the cover becomes 封面, and images
                // and videos get numbers starting at 1 in listing order, each keeping its
                // extension. For example, aImage.png and bImage.jpg become 图片_1.png and 图片_2.jpg.
                var files2 = new DirectoryInfo(productName).GetFiles();
                int picIndex = 1;
                int vdoIndex = 1;
                for (int j = 0; j < files2.Length; j++)
                {
                    var fileName = Path.GetFileNameWithoutExtension(files2[j].Name);
                    if (fileName.EndsWith("FengMian"))
                    {
                        files2[j].MoveTo(Path.GetDirectoryName(files2[j].FullName) + "/封面" + Path.GetExtension(files2[j].Name));
                    }
                    else if (fileName.EndsWith("Image"))
                    {
                        files2[j].MoveTo(Path.GetDirectoryName(files2[j].FullName) + "/图片_" + (picIndex++) + Path.GetExtension(files2[j].Name));
                    }
                    else if (fileName.EndsWith("Video"))
                    {
                        files2[j].MoveTo(Path.GetDirectoryName(files2[j].FullName) + "/视频_" + (vdoIndex++) + Path.GetExtension(files2[j].Name));
                    }
                    else
                    {
                        Debug.LogError(fileName + "!!!!!!");
                    }
                }
            }
            OnSyncOrBackOK(dirs);
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("导出成功！", null, null, null, true);
            // The two-second pause lets the success message show before the export folder is
            // handed to Process.Start, which opens it with the system's default handler.
            yield return new WaitForSeconds(2f);
            System.Diagnostics.Process.Start(exportPath);
        }
    }

    /// <summary>
    /// Moves each folder into LocalWorkBackup and appends a timestamp to the ten-thousandth of a
    /// second plus a new GUID, so repeated backups of the same name do not collide. The
    /// LocalWorkBackup folder must already exist for the move to succeed.
    /// </summary>
    public void OnSyncOrBackOK(DirectoryInfo[] dirs)
    {
        for (int j = 0; j < dirs.Length; j++)
        {
            dirs[j].MoveTo(ASingletonObject<AddressData>.Instance.streamingAssetsPath + "/LocalWorkBackup/" + dirs[j].Name + DateTime.Now.ToString("yyyyMMddHHmmssffff") + Guid.NewGuid());
        }
    }
}
