/*
 * Shows a contact panel built from a network request keyed by the user's channel. When enabled, it
 * calls SetSlideLeftAndRightToTurnPages on two viewer panels of the overlay canvas and, if a
 * channel is set, starts a coroutine whose callback shows the panel, sets the phone number and
 * downloads the image into img. On disable, it stops coroutines, makes the same two viewer calls,
 * restores the loading texture and resets the title.
 */
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.UI;
public class PanelLianXiKeFu : APanelUniversal
{
    /// <summary>
    /// 渠道二维码
    /// </summary>
    public DisplayUGUI img;
    /// <summary>
    /// 电话号码
    /// </summary>
    public Text textPhone;
   
    /// <summary>
    /// 名字文本
    /// </summary>
    public Text textTitle;

    public override void OnEnable()
    {
        base.OnEnable();
        if (CanvasSpaceOverlay.Instance)
        {
            CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
            CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
        }
        // With no channel, no request is made, so Show is never reached from here.
        if (!string.IsNullOrEmpty(UserInfo.Instance.userData.channel))
        {
            StartCoroutine(NetProbably.Instance.GetQuDaoErWeiMa(UserInfo.Instance.userData.channel, OnGetQuDaoErWeiMa));
        }
    }

    public void OnGetQuDaoErWeiMa(OnGetQuDaoErWeiMaDataBack d)
    {
        // The download runs as a coroutine on this component, so it ends if the panel is disabled
        // first.
        Show();
        SetTextPhone(d.data.phone);
        if (img)
        {
            StartCoroutine(DownFileManager.Instance.DownloadImage(img, d.data.image, true, null));
        }
    }
    /// <summary>
    /// A null or empty value leaves the previous text; PanelLianXiOpenVIP overrides this to prefix
    /// and trim the number.
    /// </summary>
    public virtual void SetTextPhone(string v)
    {
        if (!string.IsNullOrEmpty(v))
        {
            textPhone.text = v;
        }
    }
    public virtual void OnDisable()
    {
        // This cancels a pending request, so a late callback cannot show the panel after it has
        // closed.
        StopAllCoroutines();
        if (CanvasSpaceOverlay.Instance)
        {
            CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
            CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
        }
        if (img && CanvasShow.Instance)
        {
            // The placeholder is set back to the loading texture until a new image arrives.
            img._defaultTexture = CanvasShow.Instance.texLoad;
        }
        if (textTitle)
        {
            textTitle.text = "您的专属客服：";
        }
    }
}
