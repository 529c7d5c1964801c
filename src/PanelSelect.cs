/*
 * Yes/no prompt. OnShow stores both callbacks, sets the text and optional labels, and shows the
 * panel. Either button runs its callback if one is set, then hides the panel. OnDisable restores
 * the defaults, so each OnShow starts from an empty prompt with 是/否 labels and both buttons
 * visible.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PanelSelect : APanelUniversalOnEnable
{

    // 响应事件
    public UnityAction yes, no;

    // 响应签
    public Button btnYes, btnNo;

    // 提示信息
    public Text textTiShi;

    public void Start()
    {
        // The first child is enlarged to 1.3 once, in Start, not on every show.
        transform.GetChild(0).localScale = Vector3.one * 1.3f;
        btnYes.onClick.AddListener(OnYes);
        btnNo.onClick.AddListener(OnNo);
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="title">显示文本</param>
    /// <param name="yes">是的时候相应</param>
    /// <param name="no">不是的时候响应</param>
    /// <param name="yesText">是的时候按钮文本</param>
    /// <param name="noText">不是的时候按钮文本</param>
    public void OnShow(string title, UnityAction yes = null, UnityAction no = null, string yesText = null, string noText = null, bool showOne = false)
    {
        this.textTiShi.text = title;
        this.yes = yes;
        this.no = no;
        // A null or empty label keeps the current text, which after a hide is the default restored
        // in OnDisable.
        if (!string.IsNullOrEmpty(yesText))
        {
            btnYes.GetComponentInChildren<Text>().text = yesText;
        }
        if (!string.IsNullOrEmpty(noText))
        {
            btnNo.GetComponentInChildren<Text>().text = noText;
        }
        // When showOne is true, only the Yes button is left. OnDisable makes No visible again.
        btnNo.gameObject.SetActive(!showOne);
        Show();
    }

    // 按下不的响应
    public void OnNo()
    {
        if (no != null)
            no();
        Hide();
    }

    // 按下是的响应
    public void OnYes()
    {
        if (yes != null)
            yes();
        Hide();
    }

    // 初始化
    public virtual void OnDisable()
    {
        this.textTiShi.text = string.Empty;
        this.yes = this.no = null;
        btnNo.gameObject.SetActive(true);
         btnYes.GetComponentInChildren<Text>().text = "是";
         btnNo.GetComponentInChildren<Text>().text = "否";
        
    }
}
