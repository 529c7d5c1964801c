using LitJson;
using Qiniu.Http;
using Qiniu.RPC;
using Qiniu.RS;
using Qiniu.Util;
using RenderHeads.Media.AVProVideo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 每一个场景启动后的三次界面（通过小图按钮启动）
/// </summary>
public class PanelLiCheng : APanelUniversal
{
    /// <summary>
    /// 业务场景按钮
    /// </summary>
    public Button btnManYou,btnCeBian;
    /// <summary>
    /// 侧边栏开关的bool
    /// </summary>
    bool isCeBianOpen;
    /// <summary>
    /// 侧边栏
    /// </summary>
    public RectTransform panelCeBianLan;
    /// <summary>
    /// 婚礼体验按钮
    /// </summary>
    public Button btnHunLiTiYan;
    /// <summary>
    /// 当前加载的场景存放文件路径
    /// </summary>
    public string nowScenePath;

    AssetBundle nowSceneAssetBundle;
    /// <summary>
    /// 场景内的按钮最顶级父物体
    /// </summary>
    public Button btnCehua,btnBaoJia,btnShiPin,btnMusic,btnShiGong,btnXiuGaiFangAn,btnZhiNengShiJiSheji,btnTu;
    /// <summary>
    /// 开关音乐的图
    /// </summary>
    public Sprite texMusicOpen, texMusicClose;
    /// <summary>
    /// 界面中的音乐按钮是否关闭
    /// </summary>
    public bool isBtnMusicClose;
    /// <summary>
    /// 侧边栏按钮是否关闭
    /// </summary>
    public bool isBtnCeBianClose;
    /// <summary>
    /// 当前服务器传过来的数据源
    /// </summary>
    public DescriptionOfAProduct nowDescriptionOfAProduct;
    /// <summary>
    /// 是否是设计体验状态 true==是   false==不是
    /// </summary>
    public bool isDesignScene;
    /// <summary>
    /// 体验设计的整个物体
    /// </summary>
    public GameObject onExperienceDesignShow;
    /// <summary>
    /// 和上面的漫游按钮一样
    /// </summary>
    public Button btnManYou2;
    /// <summary>
    /// 体验设计中的退出体验按钮
    /// </summary>
    public Button btnTiYanOk, btnTiYanOk2;
    /// <summary>
    /// 保存方案按钮
    /// </summary>
    public Button btnBaoCunFangAn;
    /// <summary>
    /// 重新体验按钮
    /// </summary>
    public Button btnChongXinTiYan;
    /// <summary>
    /// 漫游倍速按钮
    /// </summary>
    public Button btnManYouSuDu;
    /// <summary>
    /// 漫游倍速text
    /// </summary>
    public Text textManYouSuDu;
    /// <summary>
    /// 一键隐藏功能所需隐藏物体集合
    /// </summary>
    public List<GameObject> closeOrOpenAllObjs;

    public PanelLiCheng()
    {
        closeOrOpenAllObjs = new List<GameObject>();
    }

    /// <summary>
    /// 漫游倍速按钮
    /// </summary>
    public void OnClickBtnManYouSuDu()
    {
        LeanTween.cancel(textManYouSuDu.gameObject);
        LeanTween.delayedCall(textManYouSuDu.gameObject, 2, () =>
         {
             textManYouSuDu.gameObject.SetActive(false);
         });
        textManYouSuDu.gameObject.SetActive(true);

        switch (textManYouSuDu.text)
        {
            case "1X":
                Time.timeScale = 2;
                textManYouSuDu.text = "2X";
                break;
            case "2X":
                Time.timeScale = 3;
                textManYouSuDu.text = "3X";
                break;
            case "3X":
                Time.timeScale = 1;
                textManYouSuDu.text = "1X";
                break;
            default:
                Debug.LogError(textManYouSuDu.text);
                break;
        }
    }

    /// <summary>
    /// 重新体验按钮
    /// </summary>
    public void OnClickBtnChongXinTiYan()
    {
        ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("要重新体验吗?", () =>
         {
             btnClose.onClick.Invoke();

             ASingletonObject<CanvasSpaceOverlay>.Instance.StartCoroutine(ASingletonObject<CanvasSpaceOverlay>.Instance.panelExperienceDesign.LoadDesign());
         }, null, "体验", "不体验", false);
    }

    /// <summary>
    /// 保存方案按钮
    /// </summary>
    public void OnClickBtnBaoCunFangAn()
    {
        string[] fs = SFB.StandaloneFileBrowser.OpenFolderPanel("选择保存的位置", string.Empty, false);
        if (fs != null && fs.Length > 0 && !string.IsNullOrEmpty(fs[0]))
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.Show();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.text.text = "正在保存中...";
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetUpFileList("一键布置婚礼类型" + ASingletonObject<CanvasSpaceOverlay>.Instance.panelChooseDesign.selectedIndex, (losfd, s,s1,s2) =>
            {
                string path1 = fs[0] + "/" + ASingletonObject<CanvasSpaceOverlay>.Instance.panelChooseDesign.selectedScene.saveFolderName;

                ASingletonObject<AddressData>.Instance.CreateDirectory(path1);

                StartCoroutine(DownBtnBaoCunFangAn(path1, losfd));
            }));
        }
    }

    /// <summary>
    /// 保存方案请求
    /// </summary>
    /// <param name="dir">保存的文件夹</param>
    /// <param name="files">要下载的文件列表</param>
    public IEnumerator DownBtnBaoCunFangAn(string dir, List<OneSyncFileData> files)
    {
#if UNITY_EDITOR
        string dir2 = dir + "/一键布置婚礼/";
#else
        string dir2 = dir + "/天机十二宫/";
#endif

        ASingletonObject<AddressData>.Instance.CreateDirectory(dir2);

        for (int j = 0; j < files.Count; j++)
        {
            yield return StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownAFile(files[j].url, dir2 + files[j].key, (ff) =>
              {
              }));

            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.allValue = files.Count;
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDownImageOrVideo.oneOKValue = j + 1;

            yield return new WaitForEndOfFrame();
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();

        OnOpenVipShow();

        btnShiGong.gameObject.SetActive(!ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.isBenDi);
    }

    // Use this for initialization
    public override void Start()
    {
        btnManYou.onClick.AddListener(OnClickBtnManYou);

        btnCeBian.onClick.AddListener(OnClickBtnCeBian);
        btnHunLiTiYan.onClick.AddListener(OnClickBtnHunLiTiYan);

        GetComponent<Button>().onClick.AddListener(OnClickButton);

        btnXiuGaiFangAn.onClick.AddListener(ShowVip);
        btnZhiNengShiJiSheji.onClick.AddListener(ShowVip);

        btnShiGong.onClick.AddListener(OnClickBtnShiGong);

        btnClose.onClick.AddListener(UnLoadScene);

        btnTu.onClick.AddListener(OnClickBtnTu);

        btnMusic.onClick.AddListener(OnClickBtnMusic);

        if (btnManYou2)
            btnManYou2.onClick.AddListener(btnManYou.onClick.Invoke);

        if (btnTiYanOk)
            btnTiYanOk.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignExperienceOver.Show);
        if (btnTiYanOk2)
            btnTiYanOk2.onClick.AddListener(btnTiYanOk.onClick.Invoke);

        if (btnBaoCunFangAn)
            btnBaoCunFangAn.onClick.AddListener(OnClickBtnBaoCunFangAn);

        if (btnChongXinTiYan)
            btnChongXinTiYan.onClick.AddListener(OnClickBtnChongXinTiYan);

        btnManYouSuDu.onClick.AddListener(OnClickBtnManYouSuDu);
    }

    /// <summary>
    /// 设置
    /// </summary>
    public void OnClickButton()
    {
        ManYouVersion2 m1 = GameObject.FindObjectOfType<ManYouVersion2>();
        OneSceneDataPlay osdp = GameObject.FindObjectOfType<OneSceneDataPlay>();
        SceneEmissionRecord ms = GameObject.FindObjectOfType<SceneEmissionRecord>();

        if (m1)
        {
            if (m1.onManYouOver != null)
            {
                m1.OnStopManYouVersion2();
                Debug.Log("取消漫游" + m1.GetType().Name);
            }
        }
        else if (osdp)
        {
            if (osdp.IsManYou)
            {
                osdp.StopManYou(() =>
                    {
                        OnManYou(true);
                    });
                Debug.Log("取消漫游" + osdp.GetType().Name);
            }
        }
        else if (ms && ms.isManYou)
        {
            ms.StopManYou(() =>
            {
                OnManYou(true);
            });
            Debug.Log("取消漫游" + ms.GetType().Name);
        }
    }

    public void OnClickBtnMusic()
    {
        if (!btnMusic.GetComponent<UIDragObjectUGUI>().isDraging)
        {
            CallAudio(IsJingYinMode());

            btnMusic.GetComponent<Image>().sprite = (IsJingYinMode()) ? texMusicOpen : texMusicClose;
        }
    }

    public void OnClickBtnTu()
    {
        if (nowDescriptionOfAProduct.images.Count == 0)
        {
            ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("\n此场景暂无图片");
            return;
        }
        //此方法是将业务界面中所有物体遁去，处理后的效果是：业务和图片界面只有关闭按钮，然后已经关闭很难再打开业务场景
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.OnShowSmallImage(() =>
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.btnClose.gameObject.SetActive(false);
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.btnClose2.gameObject.SetActive(true);

            CloseAllObjs();

            CloseClear(false);
        }, nowDescriptionOfAProduct);
    }

    /// <summary>
    /// 展示施工图纸的响应UI
    /// </summary>
    public void OnClickBtnShiGong()
    {
        if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
        {
            if (string.IsNullOrEmpty(nowDescriptionOfAProduct.loadData.yun_url))
            {
                ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("\n此场景暂无施工源文件");
                return;
            }

            if (nowDescriptionOfAProduct.loadData.loadStatus == 1)
            {
                ShowShiGongOK();
            }
            else
            {
                if (nowDescriptionOfAProduct.loadData.last_num == 0)
                {
                    ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("您本月下载次数已经用完\n请下个月再下载!");
                }
                else
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.textTiShiButtom.text = "请问本次要下载吗?";
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.OnShow(string.Format("您本月已经下载{0}次了!\n", nowDescriptionOfAProduct.loadData.useNum) +
                        string.Format("您本月还可以下载{0}次", nowDescriptionOfAProduct.loadData.last_num), () =>
                      {
                          StartCoroutine(ASingletonObject<NetProbably>.Instance.OnChaoJiVipShiGong(ASingletonObject<UserInfo>.Instance.accessToken, nowDescriptionOfAProduct.id.ToString(), () =>
                          {
                              nowDescriptionOfAProduct.loadData.loadStatus = 1;
                              ShowShiGongOK();
                          }));
                      }, null, "下载", "不下载", false);
                }
            }
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
        }
    }

    public void OnClickBtnHunLiTiYan()
    {
        OneSceneDataPlay osdp = GameObject.FindObjectOfType<OneSceneDataPlay>();

        if (osdp)
        {
            if (osdp.oneSceneData.hunLiTiYan.anims.Count == 0)
            {
                ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("\n此场景暂无灯光秀");
                return;
            }
            CeBianOut(true);
            osdp.StartHunLiTiYan();

            osdp.stopTiYanAction = () =>
            {
                OnhunLiTiYan(true);
            };
            OnhunLiTiYan(false);

            return;
        }

        ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("\n此场景暂无灯光秀");
    }

    public void OnClickBtnCeBian()
    {
        if (isCeBianOpen)
        {
            CeBianOut(true);
        }
        else
        {
            LeanTween.moveX(btnCeBian.GetComponent<RectTransform>(), -235, 0.3f);
            LeanTween.moveX(panelCeBianLan, -250, 0.3f);

            isCeBianOpen = true;

            btnCeBian.GetComponentInChildren<Text>().text = "隐藏";
        }
    }

    public void OnClickBtnManYou()
    {
        ManYouVersion2 m1 = GameObject.FindObjectOfType<ManYouVersion2>();
        OneSceneDataPlay osdp = GameObject.FindObjectOfType<OneSceneDataPlay>();
        SceneEmissionRecord ms = GameObject.FindObjectOfType<SceneEmissionRecord>();

        if (m1)
        {
            OnManYou(false);

            m1.StartManYouVersion2();

            m1.onManYouOver = () =>
            {
                OnManYou(true);
            };
        }
        else if (osdp)
        {
            if (osdp.IsHunLiTiYan)
            {
                OnhunLiTiYan(true);
                osdp.StopTiYan();
            }
            else
            {
                osdp.DoManYouStart(() =>
                    {
                        OnManYou(true);
                    });

                OnManYou(false);
            }
        }
        else if (ms)
        {
            if (ms.manYous.Count > 0)
            {
                int manYouIndex;
                if (ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.sceneDesignData.ChuangWaiQu && ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.sceneDesignData.QianDaoQu)
                {
                    manYouIndex = 0;
                }
                else if (ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.sceneDesignData.ChuangWaiQu)
                {
                    manYouIndex = 2;
                }
                else if (ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.sceneDesignData.QianDaoQu)
                {
                    manYouIndex = 3;
                }
                else
                {
                    manYouIndex = 1;
                }

                ms.DoManYou1(ms.manYous[manYouIndex], () =>
                    {
                        OnManYou(false);
                    }, () =>
                    {
                        OnManYou(true);
                    });
            }
        }
        else
        {
            ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("\n此场景暂无漫游动作");
        }
    }

    /// <summary>
    /// 静音模式 true==关   false==开
    /// </summary>
    /// <returns></returns>
    public bool IsJingYinMode()
    {
        return btnMusic.GetComponent<Image>().sprite == texMusicClose;
    }

    /// <summary>
    /// 打开施工图纸
    /// </summary>
    public void ShowShiGongOK()
    {
        string[] ss = nowDescriptionOfAProduct.loadData.yun_url.Split(',');

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFuOK.Init(nowDescriptionOfAProduct.name, ss[0], ss[1]);
    }

    /// <summary>
    /// 开关声音播放方法
    /// </summary>
    /// <param name="isOpen">true==播放   false==关闭</param>
    public void CallAudio(bool isOpen)
    {
        //此方法调取音乐播放脚本
        MediaPlayer mediaPlayer = GetComponent<MediaPlayer>();

        if (mediaPlayer)
        {
            if (isOpen)
                mediaPlayer.Play();
            else
                mediaPlayer.Pause();
        }
        else
        {
            GameObject music = GameObject.Find("音乐");

            if (music)
            {
                AudioSource audioSource = music.GetComponent<AudioSource>();

                if (audioSource)
                {
                    audioSource.playOnAwake = false;
                    if (isOpen)
                        audioSource.Play();
                    else
                        audioSource.Pause();
                }
            }
        }
    }

    /// <summary>
    /// 设置修改方案及智能展示方案的开关状态
    /// </summary>
    public void OnOpenVipShow()
    {
        bool isOpen = ASingletonObject<UserInfo>.Instance.vipType != VipType.超级VIP;

        btnXiuGaiFangAn.gameObject.SetActive(isOpen);
        btnZhiNengShiJiSheji.gameObject.SetActive(isOpen);
    }

    public void ShowVip()
    {
        if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
        {
            ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("\n请在设计软件里打开此方案");
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
        }
    }

    /// <summary>
    /// 当前加载的场景设置，控制ui按钮显示，及属性设置
    /// </summary>
    /// <param name="product"></param>
    public void OnLoadAScene(DescriptionOfAProduct product)
    {
        Show();

        SetSceneData(product);

        StartCoroutine(LoadOneScene3D((product.zan_men_bai_and == null ||product.zan_men_bai_and.Count==0)?product.file_url_android_2[0]:product.zan_men_bai_and[0]));
    }

    public void SetSceneData(DescriptionOfAProduct product)
    {
        nowDescriptionOfAProduct = product;

        btnTu.gameObject.SetActive(nowDescriptionOfAProduct.images.Count != 0);

        btnCehua.onClick.AddListener(() =>
            {
                if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
                {
                    OnDianNaoDaKai();
                }
                else
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
                }
            });

        btnBaoJia.onClick.AddListener(() =>
            {
                if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
                {
                    OnDianNaoDaKai();
                }
                else
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
                }
            });

        btnShiPin.onClick.AddListener(() =>
            {
                if (ASingletonObject<UserInfo>.Instance.vipType == VipType.超级VIP)
                {
                    var readData = btnShiPin.GetComponentInChildren<Text>().text;
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelFileList.Init(product.shipin, product.name, readData, readData);
                }
                else
                {
                    ASingletonObject<CanvasSpaceOverlay>.Instance.panelTiShiOpenVIP.Show();
                }
            });
    }

    /// <summary>
    /// 在电脑端打开
    /// </summary>
    public void OnDianNaoDaKai()
    {
        ASingletonObject<CanvasShow>.Instance.panelSelect.OnShow("\n请在电脑端打开");
    }

    /// <summary>
    /// 读取场景
    /// </summary>
    /// <param name="url"></param>
    public void SLoadOneScene3D(string url)
    {
        Show();

        StartCoroutine(LoadOneScene3D(url, false));
    }

    /// <summary>
    /// 读取一套新的场景
    /// </summary>
    public IEnumerator LoadOneScene3D(string url,bool isLoad3DShow = true)
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.ResetGaiWuPin();

        string nameURl = Path.GetFileNameWithoutExtension(url);

        //方便测试的方法 如果是素材的特殊命名且firstSceneText且IsThisGaiWuPin为空才会进来
        if (ASingletonObject<FirstSceneText>.Instance.firstSceneText && nameURl.Contains(ASingletonObject<FirstSceneText>.Instance.firstSceneText.text) &&
            ASingletonObject<FirstSceneText>.Instance.IsThisGaiWuPin(url))
        {
            yield break;
        }

        yield return new WaitUntil(() => ASingletonObject<CanvasSpaceOverlay>.Instance.IsHaveDelegate == true);
        yield return new WaitForEndOfFrame();

        /*加载场景时，当前的场景取消和帮助界面*/
        CloseClear(true);
        yield return new WaitUntil(() => ASingletonObject<CanvasSpaceOverlay>.Instance.IsHaveDelegate == true);

        yield return new WaitForEndOfFrame();

        if (isLoad3DShow)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelGaoQingTuShow.OnLoad();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelGaoQingTuShow.DowonOneSceneTex(url, ASingletonObject<UserInfo>.Instance.vipType == VipType.体验VIP);
        }
        else
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.DoFly(() =>
            {

            }, () => { });
        }

        ASingletonObject<FirstSceneText>.Instance.SetFirstSceneText(nameURl);

        bool isOK = false;

        //读取场景之前先要清空场景
        ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.CleatUpAllScene();

        System.Action slAction = () =>
                {
                    isOK = true;
                };

        yield return ASingletonObject<CanvasSpaceOverlay>.Instance.StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownAFile(url, ASingletonObject<DownFileManager>.Instance.savePath + '/' + ASingletonObject<CheckSrollRect>.Instance.Scene_Chai_Res + '/' + Path.GetFileNameWithoutExtension(url), (ff) =>
          {
              ASingletonObject<CanvasSpaceCamera>.Instance.panelLoad3DShow2.sliLoad.value = ff;
          }));
        nowSceneAssetBundle = AssetBundle.LoadFromFile(ASingletonObject<DownFileManager>.Instance.savePath + '/' + ASingletonObject<CheckSrollRect>.Instance.Scene_Chai_Res + '/' + Path.GetFileNameWithoutExtension(url));
        nowScenePath = nowSceneAssetBundle.GetAllScenePaths()[0];
        SceneManager.LoadSceneAsync(nowScenePath, LoadSceneMode.Additive).completed += (o) => slAction();

        while (!isOK)
        {
            yield return null;

            if (Input.GetKeyUp(KeyCode.F1))
            {
                isOK = true;
            }
        }
        LoadMusic();
    }

    /// <summary>
    /// 播放音乐的方法
    /// </summary>
    public void LoadMusic()
    {
        if (nowDescriptionOfAProduct.mp3_url != null && nowDescriptionOfAProduct.mp3_url.Count > 0 && !string.IsNullOrEmpty(nowDescriptionOfAProduct.mp3_url[0]))
        {
            string localPath = ASingletonObject<DownFileManager>.Instance.savePath + '/' + Path.GetFileNameWithoutExtension(nowDescriptionOfAProduct.mp3_url[0]);

            MediaPlayer mediaPlayer = gameObject.AddComponent<MediaPlayer>();
            mediaPlayer.m_Loop = true;

            if (File.Exists(localPath))
            {
                mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, localPath, true);
            }
            else
            {
                mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, nowDescriptionOfAProduct.mp3_url[0], true);

                StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownAFile(nowDescriptionOfAProduct.mp3_url[0], localPath));
            }
        }
    }

    /// <summary>
    /// 漫游开关
    /// </summary>
    /// <param name="isIn"></param>
    public void OnManYou(bool isIn)
    {
        if (isCeBianOpen)
        {
            CeBianOut(true);
        }

        OnhunLiTiYan(isIn);

        StartCoroutine(ActiveSome(() =>
        {
            if (isDesignScene)
            {
                onExperienceDesignShow.SetActive(isIn);
            }
            else
            {
                btnManYou.gameObject.SetActive(isIn);
            }
        }));

        if (isIn && isDesignScene)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelDesignExperienceOver.Show();
        }

        btnManYouSuDu.gameObject.SetActive(!isIn);

        if (isIn)
        {
            Time.timeScale = 1;
            textManYouSuDu.text = "1X";
            textManYouSuDu.gameObject.SetActive(false);
        }
    }

    public IEnumerator ActiveSome(Action action)
    {
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();

        action();
    }

    /// <summary>
    /// 灯光展示的方法
    /// </summary>
    /// <param name="isIn"></param>
    public void OnhunLiTiYan(bool isIn)
    {
        StartCoroutine(ActiveSome(() =>
        {
            if (!isDesignScene)
                btnClose.gameObject.SetActive(isIn);

            if (!isIn)
            {
                if (btnMusic.gameObject.activeSelf)
                    btnMusic.gameObject.SetActive(isIn);
                else
                    isBtnMusicClose = true;
            }
            else
            {
                if (!isBtnMusicClose)
                    btnMusic.gameObject.SetActive(isIn);
            }

            if (!isIn)
            {
                if (btnCeBian.gameObject.activeSelf)
                    btnCeBian.gameObject.SetActive(isIn);
                else
                    isBtnCeBianClose = true;
            }
            else
            {
                if (!isBtnCeBianClose)
                    btnCeBian.gameObject.SetActive(isIn);
            }

            Transform leftJoystick = transform.Find("LeftJoystick");

            if (leftJoystick)
                leftJoystick.gameObject.SetActive(isIn);

            Transform rightJoystick = transform.Find("RightJoystick");

            if (rightJoystick)
                rightJoystick.gameObject.SetActive(isIn);
        }));

        btnManYou.GetComponentInChildren<Text>().text = (isIn) ? "漫游" : "停止";
    }

    /// <summary>
    /// 设置侧边栏是否打开
    /// </summary>
    /// <param name="isDo">true==设置成打开   false==设置成关闭</param>
    public void CeBianOut(bool isDo = true)
    {
        if (isDo)
        {
            LeanTween.moveX(btnCeBian.GetComponent<RectTransform>(), -5, 0.3f);
            LeanTween.moveX(panelCeBianLan, 0, 0.3f);
        }
        else
        {
            btnCeBian.GetComponent<RectTransform>().anchoredPosition = new Vector2(-5, btnCeBian.GetComponent<RectTransform>().anchoredPosition.y);
            panelCeBianLan.anchoredPosition = new Vector2(0, panelCeBianLan.anchoredPosition.y);
        }

        btnCeBian.GetComponentInChildren<Text>().text = "更多功能";

        isCeBianOpen = false;
    }

    /// <summary>
    /// 退出按钮
    /// </summary>
    /// <param name="b"></param>
    public void CloseClear(bool b)
    {
        btnClose.gameObject.SetActive(b);
        btnMusic.gameObject.SetActive(b);
        btnManYou.gameObject.SetActive(b);
        btnCeBian.gameObject.SetActive(b);
        panelCeBianLan.gameObject.SetActive(b);
    }

    /// <summary>
    /// 加载好图
    /// </summary>
    /// <param name="img"></param>
    public void SetShow3D(Texture img = null)
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.transform.localScale =
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.transform.localScale =
                Vector3.zero;

        ASingletonObject<CanvasSpaceCamera>.Instance.panelLoad3DShow.img._defaultTexture = img;
    }

    /// <summary>
    /// 关闭物体，一键隐藏
    /// </summary>
    public void CloseAllObjs()
    {
        if (!string.IsNullOrEmpty(nowScenePath))
        {
            Scene scene = SceneManager.GetSceneByPath(nowScenePath);

            GameObject[] gos = scene.GetRootGameObjects();
            for (int i = 0; i < gos.Length; i++)
            {
                if (gos[i].activeSelf)
                {
                    if (!gos[i].GetComponentInChildren<AudioSource>() && !gos[i].GetComponentInChildren<Camera>())
                    {
                        closeOrOpenAllObjs.Add(gos[i]);
                        gos[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 启动上面被关闭的物体
    /// </summary>
    public void OpenAllObjs()
    {
        for (int i = 0; i < closeOrOpenAllObjs.Count; i++)
        {
            closeOrOpenAllObjs[i].SetActive(true);
        }
        closeOrOpenAllObjs.Clear();
    }

    /// <summary>
    /// 卸载场景
    /// </summary>
    public void UnLoadScene()
    {
        if (!string.IsNullOrEmpty(nowScenePath))
        {
            SceneManager.UnloadSceneAsync(nowScenePath);
        }
        if (nowSceneAssetBundle)
        {
            nowSceneAssetBundle.Unload(true);
        }
        CeBianOut(false);

        ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.gameObject.SetActive(true);

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.transform.localScale =
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.GetComponent<UIDragObjectUGUI>() ? (new Vector3(0.9f, 0.9f, 0.9f)) : (Vector3.one);
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.transform.localScale = Vector3.one;

        nowScenePath = null;

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelZhiFuOK.Hide();

        ASingletonObject<ParticleHua>.Instance.Show();

        transform.localScale = Vector3.zero;

        closeOrOpenAllObjs.Clear();

        isBtnCeBianClose = isBtnMusicClose = false;

        btnCeBian.gameObject.SetActive(true);
        btnMusic.gameObject.SetActive(true);

        btnClose.gameObject.SetActive(true);

        btnManYou.gameObject.SetActive(true);

        if (onExperienceDesignShow)
            onExperienceDesignShow.SetActive(false);

        btnMusic.GetComponent<Image>().sprite = texMusicOpen;

        btnCehua.onClick.RemoveAllListeners();
        btnBaoJia.onClick.RemoveAllListeners();
        btnShiPin.onClick.RemoveAllListeners();

        MediaPlayer mediaPlayer = GetComponent<MediaPlayer>();
        if (mediaPlayer)
            Destroy(mediaPlayer);

        if (ASingletonObject<GameManager>.Instance)
            ASingletonObject<GameManager>.Instance.CleanMemory(2);

        Hide();

        ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();

        isDesignScene = false;
        ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.position = new Vector3(0, 0, -10);
        ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.rotation = Quaternion.identity;
        ASingletonObject<CanvasSpaceOverlay>.Instance.openScene.mCamera.transform.localScale = Vector3.one;
        OnePointerEnterTiShi.CloseAll();
    }
}
