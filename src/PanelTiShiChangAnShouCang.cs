/*
 * A tip panel whose Show is skipped while a "OneTongZhi(Clone)" object exists. Otherwise it is
 * shown after two frames and placed at child 1 of panelKanTu2's AScrollToInsPrefabItem. Pressing
 * close records the key in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PanelTiShiChangAnShouCang : APanelUniversal
{
    public override void OnEnable()
    {
        base.OnEnable();
        // A loop count of -1 repeats endlessly. Each pass scales doTra to 1 over two seconds,
        // starting from the 1.4 that OnDisable sets.
        LeanTween.scale(this.doTra, Vector3.one, 2f).setLoopCount(-1);
    }

    public override void Start()
    {
        base.Start();
        this.btnClose.onClick.AddListener(this.OnClickBtnClose);
    }

    public override void Show()
    {
        if (!GameObject.Find("OneTongZhi(Clone)"))
        {
            // The coroutine runs on GameManager, because this panel's object can still be inactive
            // at this point.
            ASingletonObject<GameManager>.Instance.StartCoroutine(this.SelectPosTo());
        }
    }

    public void OnClickBtnClose()
    {
        // Stores the key as its own value, marking that close was pressed.
        PlayerPrefs.SetString(PanelTiShiChangAnShouCang.key, PanelTiShiChangAnShouCang.key);
    }

    public IEnumerator SelectPosTo()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        base.Show();
        // The position is copied only after the two frame waits and after base.Show.
        base.transform.GetChild(0).position = ASingletonObject<CanvasSpaceOverlay>.Instance.panelKanTu2.AScrollToInsPrefabItem.GetChild(1).position;
    }

    public void OnDisable()
    {
        LeanTween.cancel(this.doTra);
        this.doTra.localScale = Vector3.one * 1.4f;
    }

    public const string key = "PanelTiShiChangAnShouCang";

    public RectTransform doTra;
}
