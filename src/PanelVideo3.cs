using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 视频播放器
/// </summary>
public class PanelVideo3 : APanelUniversalOnEnable
{
    public Transform boFangQiJia;
    public RectTransform recBg;

    public override void OnEnable()
    {
        base.OnEnable();
        CanvasSpaceOverlay.Instance.panelKanTu3.btnGengDuoGongNeng.transform.SetAsLastSibling();
        CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }

    public void Start()
    {
        GetComponent<Button>().onClick.AddListener(CanvasSpaceOverlay.Instance.panelKanTu3.OnClickBtnKongBaiChu);
        SetDeviceModelStyle();
    }

    /// <summary>
    /// 设置设备型号的适配样式
    /// </summary>
    public void SetDeviceModelStyle()
    {
        switch (ASingletonObject<DeviceModel>.Instance.deviceModelType)
        {
            case DeviceModelType.Default:
                break;
            case DeviceModelType.IPhoneX:
            case DeviceModelType.IPhoneXsMax:
                CanvasSpaceOverlay.Instance.panelBoFangQi.objTextVideoName.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.108f);
                recBg.anchorMin = new Vector2(0, 0.108f);
                CanvasSpaceOverlay.Instance.panelBoFangQi.objTextVideoName.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 18);
                break;
            default:
                break;
        }

    }

    public void ShowVideo(DescriptionOfAProduct doap)
    {
        CanvasSpaceOverlay.Instance.panelKanTu3.nowDescriptionOfAProduct = doap;
        CanvasSpaceOverlay.Instance.panelKanTu3.SetShowBtnXiangGuan(doap.images != null && doap.images.Count > 0);
        CanvasSpaceOverlay.Instance.panelKanTu3.btnXiangGuan.GetComponent<Text>().text = "相关图片";

        CanvasSpaceOverlay.Instance.panelKanTu3.SetShouCang();
        if (doap.video.Count>0)
        {
            ShowVideo(doap.name, doap.video[0]);
        }
        else
            CanvasShow.Instance.panelTiShi.TiShi(string.Format("无此视频：id：{0}",doap.id));
    }

    public void ShowVideo(string name, string video) 
    {
        Show();
        CanvasSpaceOverlay.Instance.panelBoFangQi.objTextVideoName.GetComponentInChildren<Text>().text=name;
        CanvasSpaceOverlay.Instance.panelBoFangQi.ShowVideo(PlayVideoMode.播放视频, video, false);
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnDisable()
    {
        CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
        CanvasSpaceOverlay.Instance.panelBoFangQi.Hide();
    }

}
