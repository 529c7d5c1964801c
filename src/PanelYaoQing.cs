using UnityEngine;
using UnityEngine.UI;

/// <summary> 邀请有礼：邀请海报、邀请名单 </summary>
public class PanelYaoQing : APanelUniversal
{
    public Button btnHaiBao;
    public Button btnMingDan;

    public override void Start()
    {
        // The base Start hooks up the close button; without this call the close button does
        // nothing.
        base.Start();
        btnHaiBao.onClick.AddListener(OnClickBtnHaiBao);
        btnMingDan.onClick.AddListener(OnClickBtnMingDan);
    }

    public void OnClickBtnHaiBao()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelYaoQingHaiBao.Show();
    }

    public void OnClickBtnMingDan()
    {
        StartCoroutine(ASingletonObject<NetProbably>.Instance.MyYaoQingMingDan(ASingletonObject<UserInfo>.Instance.accessToken, o =>
        {
            // Shows the list panel, then fills it with the reply.
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelYaoQingMingDan.Show();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelYaoQingMingDan.Init(o);
        }));
    }
}
