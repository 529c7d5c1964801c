/*
 * Promotes the PC version. On each enable it fetches a cover image item and downloads it into the
 * video background, and on disable it clears that texture. Its buttons open the customer contact
 * panel or play an intro video.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

/// <summary>
/// PanelPCExperience 
/// </summary>
public class PanelPCExperience : APanelUniversal
{
    /// <summary>
    /// 索耀PC
    /// </summary>
    public Button btnSuoYaoPC;
    /// <summary>
    /// 介绍视频
    /// </summary>
    public Button btnJieShao;
    /// <summary>
    /// 介绍视频2
    /// </summary>
    public Button btnJieShao2;
    /// <summary>
    /// videoBG
    /// </summary>
    public DisplayUGUI videoBG;

    /// <summary>
    /// 按钮刚开始被激活时先第一次更新一下
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        //获取视频封面
        StartCoroutine
            (
            ASingletonObject<NetProbably>.Instance.GetAItem
            (
                "体验极速设计婚礼请到电脑端体验视频封面",
                (OnGetAItemDataBack ogadb) =>
                {
                    StartCoroutine(ASingletonObject<DownFileManager>.Instance.DownloadImage(videoBG, ogadb.data.url));
                }
            )
            );
    }

    /// <summary>
    /// 开始函数
    /// </summary>
    public override void Start()
    {
        base.Start();
        btnSuoYaoPC.onClick.AddListener(() =>
        {
            ASingletonObject<CanvasShow>.Instance.panelLianXiKeFu.Show();
            // Hides this panel once the contact panel is open.
            Hide();
        });
        btnJieShao.onClick.AddListener(() =>
        {
            // The wait panel stays up until the video item's URL arrives and playback starts.
            ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("视频加载中，请稍后......");
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("手机急速设计介绍视频",(OnGetAItemDataBack o)=> 
            {
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelBoFangQi.ShowVideo(PlayVideoMode.播放了解VIP,o.data.url,true);
                ASingletonObject<CanvasShow>.Instance.panelWait.Hide();
            }));
        });
        // The second intro button replays the first one's listeners, so both behave the same.
        btnJieShao2.onClick.AddListener(btnJieShao.onClick.Invoke);
    }

    public void OnDisable()
    {
        // Drops the downloaded cover; OnEnable fetches it again the next time the panel is shown.
        videoBG._defaultTexture = null;
    }
}
