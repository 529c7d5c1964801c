/*
 * Shares the file paths handed to Init through NativeShare. The two app buttons aim the share at
 * one app's package, and OnClickBtnQiTa uses the general share sheet. For the app buttons, a
 * single file is shared directly. With more files, panelSelectImg lets the user pick a limited
 * number: one picked file goes back through NativeShare, and several go to
 * Interaction.ShareImages. If the target package is not found, a prompt is shown instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[XLua.Hotfix]
public class PanelShare : APanelUniversal
{
    public List<string> shares;
    public Button btnWechat;
    public Button btnQQ;
    public Button btnQiTa;
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();

        // The general share button is hidden at start, even though its listener is still
        // registered below.
        btnQiTa.gameObject.SetActive(false);

        btnWechat.onClick.AddListener(OnClickBtnWechat);
        btnQQ.onClick.AddListener(OnClickBtnQQ);
        btnQiTa.onClick.AddListener(OnClickBtnQiTa);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(List<string> shas)
    {
        Show();
        // The list itself is stored rather than copied, so later changes the caller makes to it
        // are seen by the share buttons.
        shares = shas;
    }

    /// <summary>
    /// 点击其他分享按钮
    /// </summary>
    public void OnClickBtnQiTa()
    {
        NativeShare nativeShare = new NativeShare();
        for (int i = 0; i < shares.Count; i++)
        {
            nativeShare.AddFile(shares[i]);
        }
        nativeShare.Share();
    }

    /// <summary>
    /// 点击qq分享按钮
    /// </summary>
    public void OnClickBtnQQ()
    {
        if (NativeShare.TargetExists("com.tencent.mobileqq"))
        {
            if (shares.Count == 1)
            {
                NativeShare nativeShare = new NativeShare();
                nativeShare.AddTarget("com.tencent.mobileqq");
                nativeShare.AddFile(shares[0]);
                nativeShare.Share();
            }
            else
            {
                // Several files go through the picker, capped at three here: five files allow
                // three picks and two files allow two. One picked file is shared straight to the
                // package, and more go to ShareImages tagged "qq".
                CanvasSpaceOverlay.Instance.panelSelectImg.Init(shares, shares.Count < 3 ? shares.Count : 3, (List<string> ls) =>
                {
                    if (ls.Count == 1)
                    {
                        NativeShare nativeShare = new NativeShare();
                        nativeShare.AddTarget("com.tencent.mobileqq");
                        nativeShare.AddFile(ls[0]);
                        nativeShare.Share();
                    }
                    else
                    {
                        Interaction.Instance.ShareImages(ls.ToArray(), "qq");
                    }
                });
            }
        }
        else
        {
            CanvasShow.Instance.panelTiShi.TiShi("您没有安装QQ");
        }
    }

    /// <summary>
    /// 点击微信分享按钮
    /// </summary>
    public void OnClickBtnWechat()
    {
        if (NativeShare.TargetExists("com.tencent.mm"))
        {
            if (shares.Count == 1)
            {
                NativeShare nativeShare = new NativeShare();
                nativeShare.AddTarget("com.tencent.mm");
                nativeShare.AddFile(shares[0]);
                nativeShare.Share();
            }
            else
            {
                // Same flow as OnClickBtnQQ, but capped at nine picks and tagged "wechat".
                CanvasSpaceOverlay.Instance.panelSelectImg.Init(shares, shares.Count < 9 ? shares.Count : 9, (List<string> ls) =>
                {
                    if (ls.Count == 1)
                    {
                        NativeShare nativeShare = new NativeShare();
                        nativeShare.AddTarget("com.tencent.mm");
                        nativeShare.AddFile(ls[0]);
                        nativeShare.Share();
                    }
                    else
                    {
                        Interaction.Instance.ShareImages(ls.ToArray(), "wechat");
                    }
                });
            }
        }
        else
        {
            CanvasShow.Instance.panelTiShi.TiShi("您没有安装微信");
        }
    }
}
