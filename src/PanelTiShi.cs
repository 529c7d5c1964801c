/*
 * Shows a message prompt with an optional extra button and an optional extra close action. Each
 * enable and each disable refreshes swipe page turning on panelKanTu2 and panelKanTu3. OnDisable
 * strips the listeners from both buttons, so every TiShi call starts with a close button that only
 * hides the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PanelTiShi : APanelUniversal
{
    public Text tishi;

    public Button btnDoSomeThing;

    public override void OnEnable()
    {
        base.OnEnable();
        this.SetSlideLeftAndRightToTurnPages();
    }

    public void SetSlideLeftAndRightToTurnPages()
    {
        // The instance is checked through Unity's object truth test, so the call is skipped while
        // no CanvasSpaceOverlay exists.
        if (ASingletonObject<CanvasSpaceOverlay>.Instance)
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.SetSlideLeftAndRightToTurnPages();
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu3.SetSlideLeftAndRightToTurnPages();
        }
    }

    public override void Start()
    {
        base.Start();
        base.transform.GetChild(0).localScale = Vector3.one * 1.3f;
    }

    public void TiShi(string msg, string doSomeThing = null, UnityAction action = null, UnityAction actionOk = null, bool raycastTarget = true)
    {
        this.tishi.text = msg;
        if (!string.IsNullOrEmpty(doSomeThing))
        {
            this.btnDoSomeThing.GetComponent<Text>().text = doSomeThing;
            // Listeners added here and below pile up until OnDisable clears them.
            this.btnDoSomeThing.onClick.AddListener(action);
        }
        if (actionOk != null)
        {
            this.btnClose.onClick.AddListener(actionOk);
        }
        // With false, the panel's own graphic stops catching clicks, so they pass through to the
        // UI behind it.
        base.GetComponent<Graphic>().raycastTarget = raycastTarget;
        this.Show();
    }

    public void OnDisable()
    {
        this.btnDoSomeThing.onClick.RemoveAllListeners();
        this.btnClose.onClick.RemoveAllListeners();
        // RemoveAllListeners also dropped Hide, so it is added back to keep close working.
        this.btnClose.onClick.AddListener(this.Hide);
        this.tishi.text = (this.btnDoSomeThing.GetComponent<Text>().text = string.Empty);
        this.SetSlideLeftAndRightToTurnPages();
    }
}
