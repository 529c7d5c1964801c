/*
 * Offers the options shown when the design experience ends. On enable it fetches a cover image by
 * key and downloads it into imgShiPinFengMian. The buttons play an introduction video, open the
 * VIP contact panel, or return to the showcase and hide the panel. The second introduction button
 * forwards to the first.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class PanelDesignExperienceOver : APanelUniversal
{
    public Button btnQuanGongNeng;
    public Button btnQuanGongNeng2;
    public Button btnZhengShiBan;
    public Button btnFanHuiZhanShi;
    public RenderHeads.Media.AVProVideo.DisplayUGUI imgShiPinFengMian;
    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("体验设计了解全功能介绍封面", (ogadb) =>
        {
            StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(imgShiPinFengMian,ogadb.data.url));
        }));
    }
    public override void Start()
    {
        base.Start();
        btnQuanGongNeng.onClick.AddListener(() =>
        {
            // The wait panel stays up until the request's callback has started the player, and the
            // callback then hides it.
            ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("视频加载中，请稍后......");
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("体验设计了解全功能介绍", (ogadb) =>
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.ShowVideo(PlayVideoMode.播放了解VIP, ogadb.data.url);
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();  
            }));
        });
        btnZhengShiBan.onClick.AddListener(ASingletonObject<CanvasSpaceOverlay>.Instance.panelLianXiOpenVIP.Show);
        btnFanHuiZhanShi.onClick.AddListener(() =>
        {
            // The Unity object check treats a missing or destroyed DesignSceneManager as false; in
            // that case panelLiCheng is closed by simulating a click on its close button.
            if (ASingletonObject<DesignSceneManager>.Instance)
            {
                ASingletonObject<DesignSceneManager>.Instance.ToMain(false);
            }
            else 
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.btnClose.onClick.Invoke();
            }
            Hide();
        });
        // Invoke forwards to whatever listeners btnQuanGongNeng holds at click time, so both
        // buttons stay in step.
        btnQuanGongNeng2.onClick.AddListener(btnQuanGongNeng.onClick.Invoke);
    }
    public void OnDisable()
    {
        // Dropping the downloaded texture on disable makes the next OnEnable start from the
        // display's empty state.
        imgShiPinFengMian._defaultTexture = null;
    }
}
