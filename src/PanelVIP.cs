using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 因为vip的内容还没有录制好，这个是临时的，暂时作为播放视频的用途！
/// </summary>
public class PanelVIP : APanelUniversal
{
    public Button btnOpenVip;
    public Button btnShenQing;
    public Text textContent;
    public Button btnPlay;

    public Button TextDianWoBoFang;

    public override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetAItem("了解VIP", OnLiaoJieVIP));
    }
    public override void Start()
    {
        base.Start();
        btnOpenVip.onClick.AddListener(CanvasShow.Instance.panelLianXiKeFu.Show);
        btnShenQing.onClick.AddListener(CanvasShow.Instance.panelLianXiKeFu.Show);
    }

    public void OnLiaoJieVIP(OnGetAItemDataBack o)
    {
        textContent.text = o.data.title.Replace('-', '\n');
        void Play()
        {
            CanvasSpaceOverlay.Instance.panelBoFangQi.ShowVideo(PlayVideoMode.播放了解VIP, o.data.url, true);
        }
        btnPlay.onClick.AddListener(Play);
        TextDianWoBoFang.onClick.AddListener(Play);
    }

    public override void Hide()
    {
        if (CanvasSpaceOverlay.Instance.panelKanTu3.panelVideo3.gameObject.activeSelf && CanvasSpaceOverlay.Instance.panelKanTu3.nowItem)
        {
            CanvasSpaceOverlay.Instance.panelKanTu3.nowItem.GetComponent<Button>().onClick.Invoke();
        }
        base.Hide();
    }

    public void OnDisable()
    {
        btnPlay.onClick.RemoveAllListeners();
        TextDianWoBoFang.onClick.RemoveAllListeners();
    }


}
