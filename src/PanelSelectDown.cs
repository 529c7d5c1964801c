/*
 * Download prompt built on PanelSelect, with a bottom text and an optional third button. It calls
 * SetSlideLeftAndRightToTurnPages on panelKanTu2 and panelKanTu3 both on enable and on disable. On
 * disable it also clears both texts, sets the labels to 下载/不下载 and hides btn3.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSelectDown : PanelSelect {

    //底部显示的文字
    public Text textTiShiButtom;

    //第三个按钮
    public Button btn3;

    public override void OnEnable()
    {
        CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }

    public void SetBtn3(string t,UnityEngine.Events.UnityAction action)
    {
        btn3.gameObject.SetActive(true);
        btn3.GetComponentInChildren<Text>().text = t;
        // Listeners pile up across SetBtn3 calls until OnDisable removes them all.
        btn3.onClick.AddListener(action);
    }

    /// <summary>
    /// scrollView可以左右滑动
    /// </summary>
    // 初始化
    public override void OnDisable()
    {
        this.yes = this.no = null;
        this.textTiShi.text = textTiShiButtom.text = string.Empty;
        btnYes.GetComponentInChildren<Text>().text = "下载";
        btnNo.GetComponentInChildren<Text>().text = "不下载";
        btn3.onClick.RemoveAllListeners();
        btn3.gameObject.SetActive(false);

        CanvasSpaceOverlay.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
        CanvasSpaceOverlay.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
    }

    public PanelSelectDown(){
	}
}
