/*
 * Collects a feedback message and sends it, with the user id, through the network singleton,
 * showing panelOK when the request's callback runs. Hiding brings the personal-centre panel back
 * in and slides this panel out to the right; the base Hide runs only once the tween completes.
 */
using UnityEngine;
using UnityEngine.UI;
using RenderHeads.Media.AVProVideo;

public class PanelYiJianFanKui : APanelUniversal
{
    public Button btnOk;
    public InputField input;

    public GameObject panelOK;

    public override void Start()
    {
        base.Start();

        btnOk.onClick.AddListener(this.OnClickBtnOk);

    }

    public void OnClickBtnOk()
    {
        string msg = input.text.Trim();
        // Whitespace-only input is rejected too, because the text is trimmed before this check.
        if (string.IsNullOrEmpty(msg))
        {
            ASingletonObject<CanvasShow>.Instance.panelTiShi.TiShi("输入的内容为空");
            return;
        }

        StartCoroutine(ASingletonObject<NetProbably>.Instance.YiJianFanKui(ASingletonObject<UserInfo>.Instance.userId, msg, () =>
        {
            panelOK.SetActive(true);

        }));
    }

    public void MoveOut()
    {

        LeanTween.moveX(GetComponent<RectTransform>(), 721.0f, 0.5f).setOnComplete(base.Hide);
    }

    public override  void Hide()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelSettingGeRenZhongXin.panelGeRenZhongXin.MoveIn();
        this.MoveOut();
    }

    public void OnDisable()
    {
        input.text = string.Empty;

    }


}
