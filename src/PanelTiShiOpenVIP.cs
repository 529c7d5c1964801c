/*
 * A prompt whose look button opens panelVIP, runs the caller's action and then hides. OnDisable
 * clears action, so each showing runs it at most once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelTiShiOpenVIP : APanelUniversal
{
    public Button btnLook;

    public Action action;

    public override void Start()
    {
        // btnLook may be left unassigned, and then no listener is added.
        if (this.btnLook)
        {
            this.btnLook.onClick.AddListener(this.OnClickBtnLook);
        }
    }

    public void OnClickBtnLook()
    {
        ASingletonObject<CanvasSpaceOverlay>.Instance.panelVIP.Show();
        if (this.action != null)
        {
            this.action();
        }
        this.Hide();
    }

    public void OnDisable()
    {
        this.action = null;
    }
}
