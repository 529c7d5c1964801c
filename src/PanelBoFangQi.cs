/*
 * Drives a video player panel built on an AVPro MediaPlayer. ShowVideo stores the play mode,
 * reparents or scales the panel to match it, and opens the video. It opens a saved local copy
 * first, then the given path, and otherwise a URL, which it also starts downloading to the save
 * path. OnEventsMedia reacts to player events: it fills the duration text, swaps the play button
 * texture, picks the scale mode on the first frame and starts SetTimeSlider, which keeps the
 * progress slider and time text in step. Update shows the controls on mouse input and hides them
 * after xiaoShiMaxTime seconds without input. OnDisable stops and closes the video and resets
 * texts, mode and drag components so the next ShowVideo starts from a known state.
 */
using RenderHeads.Media.AVProVideo;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 播放器面板
/// </summary>
public class PanelBoFangQi : APanelUniversal
{
    public MediaPlayer media;
    public Button btnPlay;                 // 播放按钮
    public Text textStartTime;             // 开始时间
    public Slider sliderJinDu;             // 进度控制
    public Text textEndTime;               // 值结束时间
    public Button btnYinLiang;             // 音量按钮 
    public Button btnQuanPing;             // 全屏
    public GameObject panelSetYinLiang;
    public Slider sliderYinLiang;
    public Texture texPlay;                // 播放图片
    public Texture texPause;               // 暂停图片
    public GameObject cGButtom;            // 按钮
    public GameObject shuiYin;             // 水印
    public RectTransform boFangQi;         // 播放器
    public float xiaoShiMaxTime;           // 消失时间
    /// <summary>
    /// Countdown in seconds. It is reset to xiaoShiMaxTime on input or when a windowed mode opens,
    /// and Update decreases it only while isCanXiaoShi is true.
    /// </summary>
    private float xiaoShiTime;             // 可以消失时间
    private bool isCanXiaoShi;             // 是否可以消失
    /// <summary>
    /// ExitQuanPing reads x and y as the size of boFangQi and z as its y anchored position.
    /// </summary>
    private Vector3 quanPingQieHuan;       // 全屏切换
    public PlayVideoMode nowPlayVideoMode; // 视頻播放模式
    /// <summary>
    /// OnDisable invokes this callback at most once and then clears it.
    /// </summary>
    private System.Action actionDoSomeThing; // 当退出全屏，进行一些操作
    public GameObject objTextVideoName; // 视频名称
    public Outline playOutline; // 视频描边
    public Button btnKongBaiChu; // 点击空白处
    public Button btnClose2;
    public GameObject objIsLoading;
    public override void OnEnable ()
    {
        base.OnEnable ();
        // Runs on every enable. The close buttons follow whatever nowPlayVideoMode holds at that
        // moment.
        ShowKongZhiQi ();
        // 每次设置水印样式
        ASingletonObject<ShuiYinStyleManager>.Instance.SetShuiYinStyle (shuiYin.GetComponentInChildren<Image> (), shuiYin.GetComponentInChildren<Text> ());
        // The watermark text is copied from panelMain.panelMainTitle.textGongSiXinXi each time the
        // panel opens.
        shuiYin.GetComponentInChildren<Text> ().text = ASingletonObject<CanvasSpaceOverlay>.Instance.panelMain.panelMainTitle.textGongSiXinXi.text;
        // CallAudio(false) here and CallAudio(true) in Hide bracket the time this panel is shown.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.CallAudio (false); // 静音关闭
    }

    /// <summary> 更新控制器显示的方法 </summary>
    public void Update ()
    {
        // Only positive axis values count, so moving the mouse only left or down does not restart
        // the countdown.
        if (SimpleInput.GetMouseButton (0) || SimpleInput.GetAxis ("Mouse X") > 0 || SimpleInput.GetAxis ("Mouse Y") > 0) {
            ShowKongZhiQi ();
            isCanXiaoShi = true;
            xiaoShiTime = xiaoShiMaxTime;

        }
        // Example: with xiaoShiMaxTime 3, the controls hide about 3 seconds after the last input.
        // The play button always hides, but in 播放了解VIP mode the bottom bar, close buttons and
        // volume panel stay visible.
        if (isCanXiaoShi) {
            xiaoShiTime -= Time.deltaTime;
            if (xiaoShiTime <= 0) {
                btnPlay.gameObject.SetActive (false);
                if (nowPlayVideoMode != PlayVideoMode.播放了解VIP) {
                    cGButtom.SetActive (false);
                    btnClose.gameObject.SetActive (false);
                    btnClose2.gameObject.SetActive (false);
                    panelSetYinLiang.SetActive (false);
                }
                isCanXiaoShi = false;
            }
        }
    }

    #region /********** 事件 **********/

    /// <summary> 全屏 </summary>
    public void OnClickBtnQuanPing ()
    {
        // 播放视频 toggles by moving the panel between the overlay canvas root and boFangQiJia. The
        // other two modes toggle the scale of the first child between 1 and 0.8.
        switch (nowPlayVideoMode) {

            // 视频播放
            case PlayVideoMode.播放视频:
                if (transform.parent == ASingletonObject<CanvasSpaceOverlay>.Instance.transform) {
                    SetParent (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.panelVideo3.boFangQiJia);
                }else {
                    SetParent (ASingletonObject<CanvasSpaceOverlay>.Instance.transform);
                }
                break;

            // 播放了解更多
            case PlayVideoMode.播放了解VIP:
            case PlayVideoMode.播放相关视频:
                // Any scale other than one, including the 0.8 that ShowVideo sets, goes back to
                // one on the next click.
                if (transform.GetChild(0).localScale == Vector3.one) {
                    SetScale (new Vector3 (0.8f, 0.8f, 0.8f));
                }else {
                    SetScale (Vector3.one);
                }
                break;
            default:
                Debug.LogError (nowPlayVideoMode + "!!!!!!!");
                break;
        }
    }

    public void OnClickBtnPlay ()
    {
        // Does nothing until the player can play. The button texture shows the action the next
        // click will perform: texPlay while paused, texPause while playing.
        if (media.Control.CanPlay ())
        {
            if (media.Control.IsPlaying ()) {
                media.Pause ();
                btnPlay.GetComponent<DisplayUGUI> ()._defaultTexture = texPlay;
            } else {
                media.Play ();
                btnPlay.GetComponent<DisplayUGUI> ()._defaultTexture = texPause;
            }
        }
    }

    public void OnEventsMedia (MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et) {
            case MediaPlayerEvent.EventType.MetaDataReady: {
                // Duration is divided by 1000 and then rounded to whole seconds. Example: 125400
                // ms gives 125.4, then 125, then "02:05".
                string time = ToFenMiao (Mathf.RoundToInt (mp.Info.GetDurationMs () / 1000));
                textEndTime.text = time;
                Debug.Log (string.Format ("视频长度：{0}", time));
            }
            break;
            // 读取开始
            case MediaPlayerEvent.EventType.ReadyToPlay:
                break;
            // 音频播放中
            case MediaPlayerEvent.EventType.Started: {
                    btnPlay.GetComponent<DisplayUGUI> ()._defaultTexture = texPause;
                    // Each Started event starts another SetTimeSlider loop alongside any already
                    // running.
                    StartCoroutine (SetTimeSlider ());
                }
                break;
            case MediaPlayerEvent.EventType.FirstFrameReady: {
                    // 播放了解VIP always fits the whole frame. In other modes, landscape or square
                    // video is cropped to fill and portrait video is fitted, so 1080x1920 gives
                    // ScaleToFit.
                    mp.GetComponent<DisplayUGUI> ()._scaleMode = nowPlayVideoMode == PlayVideoMode.播放了解VIP ? ScaleMode.ScaleToFit : (mp.Info.GetVideoWidth () >= mp.Info.GetVideoHeight () ? ScaleMode.ScaleAndCrop : ScaleMode.ScaleToFit);
                    objIsLoading.SetActive (false);
                }
                break;
            // 播放结束
            case MediaPlayerEvent.EventType.FinishedPlaying: {
                    btnPlay.GetComponent<DisplayUGUI> ()._defaultTexture = texPlay;
                    // Rewinds to the start and shows the controls again, so the next play click
                    // restarts the video.
                    media.Rewind (true);
                    ShowKongZhiQi ();
                }
                break;
            case MediaPlayerEvent.EventType.Closing:
                break;
            // 播放出错
            case MediaPlayerEvent.EventType.Error: {

                }
                break;
            // 开始找，这是一个搜索事件。
            case MediaPlayerEvent.EventType.StartedSeeking: {

                }
                break;
            case MediaPlayerEvent.EventType.FinishedSeeking: {

                }
                break;
            // 开始缓冲
            case MediaPlayerEvent.EventType.StartedBuffering: {

                }
                break;
            // 完成缓冲事件
            case MediaPlayerEvent.EventType.FinishedBuffering: {
                    
                }
                break;

            case MediaPlayerEvent.EventType.PlaylistItemChanged: {

                }
                break;
            case MediaPlayerEvent.EventType.PlaylistFinished: {

                }
                break;
            // 播放暂停
            case MediaPlayerEvent.EventType.Stalled: {

                }
                break;

            case MediaPlayerEvent.EventType.Unstalled: {

                }
                break;
            case MediaPlayerEvent.EventType.ResolutionChanged: {

                }
                break;
            default:
                break;
        }
    }

    /// <summary> 显示视频面板 </summary>
    public void ShowVideo (PlayVideoMode mode, string video, bool isAutoPlay = true)
    {
        // Stored first because Update, ShowKongZhiQi and OnEventsMedia all branch on this mode.
        nowPlayVideoMode = mode;
        switch (nowPlayVideoMode) {

            // 播放视频
            case PlayVideoMode.播放视频:
                // Embedded mode: the panel sits inside boFangQiJia with no outline, no close
                // buttons and no raycast on its own image.
                SetParent (ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.panelVideo3.boFangQiJia);
                shuiYin.SetActive (true);
                playOutline.enabled = false;
                GetComponent<Image> ().raycastTarget = false;
                btnClose.gameObject.SetActive (false);
                btnClose2.gameObject.SetActive (false);
                objTextVideoName.SetActive (true);
                (media.transform as RectTransform).anchorMin = Vector2.zero;
                break;

            // 播放了解MORE
            case PlayVideoMode.播放了解VIP:
                //切换模式
                SetScale (new Vector3 (0.8f, 0.8f, 0.8f));
                shuiYin.SetActive (false);
                playOutline.enabled = true;
                GetComponent<Image> ().raycastTarget = true;
                btnClose.gameObject.SetActive (true);
                btnClose2.gameObject.SetActive (true);
                xiaoShiTime = xiaoShiMaxTime;
                isCanXiaoShi = true;
                AddDrag ();
                (media.transform as RectTransform).anchorMin = new Vector2 (0f, 0.076f);
                break;

            // 播放相关视频
            case PlayVideoMode.播放相关视频:
                //切换模式
                SetScale (new Vector3 (0.8f, 0.8f, 0.8f));
                shuiYin.SetActive (true);
                playOutline.enabled = true;
                GetComponent<Image> ().raycastTarget = true;
                btnClose.gameObject.SetActive (true);
                btnClose2.gameObject.SetActive (true);
                xiaoShiTime = xiaoShiMaxTime;
                isCanXiaoShi = true;
                AddDrag ();
                (media.transform as RectTransform).anchorMin = Vector2.zero;
                break;
            default:
                Debug.LogError (string.Format ("{0}!!!!!!", nowPlayVideoMode));
                break;
        }
        // Calls the base OnEnable directly, not this class's override, after the mode-specific
        // setup.
        Show ();
        base.OnEnable ();
        // Example: for "a/b/clip.mp4" the saved copy is looked up as savePath + "/clip". If
        // neither it nor the given path exists, the video streams from the AddressData URL while
        // DownAFile writes to that same saved path, so later calls find the local copy.
        string videoName = Path.GetFileNameWithoutExtension (video);
        string filePath = ASingletonObject<DownFileManager>.Instance.savePath + '/' + videoName;
        if (File.Exists (filePath)) {
            media.OpenVideoFromFile (MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, filePath, isAutoPlay);
        }else if (File.Exists (video)) {
            media.OpenVideoFromFile (MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, video, isAutoPlay);
        }else {
            string url = ASingletonObject<AddressData>.Instance.GetUrl (video);
            media.OpenVideoFromFile (MediaPlayer.FileLocation.AbsolutePathOrURL, url, isAutoPlay);
            StartCoroutine (ASingletonObject<DownFileManager>.Instance.DownAFile (url, ASingletonObject<DownFileManager>.Instance.savePath + '/' + Path.GetFileNameWithoutExtension (video)));
        }

    }

    /// <summary> 设置播放器大小 </summary>
    public void SetScale (Vector3 v3)
    {
        // Only the first child is scaled, so the panel's own rect keeps its size.
        // OnClickBtnQuanPing checks this same child.
        transform.GetChild (0).localScale = v3;
    }

    /// <summary> 切换父类 </summary>
    public void SetParent (Transform t)
    {
        transform.SetParent (t);
        // Zero offsets put the rect edges on its anchors, so with stretched anchors the panel
        // fills its new parent.
        GetComponent<RectTransform> ().offsetMin = Vector2.zero;
        GetComponent<RectTransform> ().offsetMax = Vector2.zero;
    }

    /// <summary> 退出全屏 </summary>
    public void ExitQuanPing ()
    {
        //小屏
        boFangQi.anchoredPosition = new Vector2 (0, quanPingQieHuan.z);
        boFangQi.sizeDelta = new Vector2 (quanPingQieHuan.x, quanPingQieHuan.y);
    }

    public void AddDrag ()
    {
    }

    public string ToFenMiao (int m)
    {
        // m is in seconds. Example: 125 gives "02:05". Minutes are not capped, so 3600 gives
        // "60:00".
        return string.Format ("{0:00}:{1:00}", m / 60, m % 60);
    }

    public IEnumerator SetTimeSlider ()
    {
        // One WaitForFixedUpdate is reused, so the loop updates once per physics step. Clamp keeps
        // the ratio inside the slider's 0 to 1 range.
        var wait = new WaitForFixedUpdate ();
        while (true) {
            float now = media.Control.GetCurrentTimeMs ();
            float all = media.Info.GetDurationMs ();
            float value = Mathf.Clamp ((now / all), 0, 1);
            sliderJinDu.value = value;
            textStartTime.text = ToFenMiao (Mathf.RoundToInt (media.Control.GetCurrentTimeMs () / 1000));
            yield return wait;
        }
    }

    public void ShowKongZhiQi ()
    {
        btnPlay.gameObject.SetActive (true);
        cGButtom.SetActive (true);
        // The close buttons are shown only in the two windowed modes.
        var b = nowPlayVideoMode == PlayVideoMode.播放了解VIP || nowPlayVideoMode == PlayVideoMode.播放相关视频;
        btnClose.gameObject.SetActive (b);
        btnClose2.gameObject.SetActive (b);
    }

    public void SetVideoJinDu (BaseEventData b)
    {
        if (media.Control.CanPlay ()) {
            // The slider value is a fraction of the duration. Example: 0.5 of 120000 ms seeks to
            // 60000 ms.
            media.Control.Seek (sliderJinDu.value * media.Info.GetDurationMs ());
        }
    }

    public override void Hide ()
    {
        // Audio is called back on before the base hide runs.
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelLiCheng.CallAudio (true); // 重新静音
        base.Hide ();
    }

    public void OnDisable ()
    {
        // Resets the panel so that a later ShowVideo starts from a closed player, zeroed time
        // texts, unit scale and the loading indicator shown.
        media.Stop ();
        media.CloseVideo ();
        textEndTime.text = textStartTime.text = "00:00";
        transform.GetChild(0).localScale = Vector3.one;
        sliderJinDu.value = 0;
        isCanXiaoShi = false;
        objTextVideoName.GetComponentInChildren<Text> ().text = string.Empty;
        objIsLoading.SetActive (true);
        objTextVideoName.SetActive (false);
        //按钮恢复
        btnPlay.GetComponent<DisplayUGUI>()._defaultTexture = texPlay;
        // Full screen is detected only by a width of exactly 1920. Only then is the saved size
        // restored.
        if (boFangQi.sizeDelta.x == 1920) {
            ExitQuanPing ();
        }
        if (actionDoSomeThing != null) {
            actionDoSomeThing ();
            actionDoSomeThing = null;
        }
        // Mode returns to None and the scale mode to ScaleAndCrop until the next video sets them
        // again.
        media.GetComponent<DisplayUGUI> ()._scaleMode = ScaleMode.ScaleAndCrop;
        nowPlayVideoMode = PlayVideoMode.None;
        // Removes UIDragObjectUGUI and WindowDragTilt from playOutline when present.
        var drag = playOutline.GetComponent<UIDragObjectUGUI> ();
        if (drag)
        {
            Destroy (drag);
        }
        var win = playOutline.GetComponent<WindowDragTilt> ();
        if (win)
        {
            Destroy (win);
        }
        panelSetYinLiang.SetActive (false);
    }

#endregion
}
