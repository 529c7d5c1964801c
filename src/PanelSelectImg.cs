/*
 * Lets the user pick up to selectMaxCount images from a list of paths, shown as toggles in a grid.
 * Init creates one toggle per path, starts each image download, and wires the toggles, select-all
 * and OK to one selected list captured by the closures. OK hands that list to the caller.
 * Disabling destroys the toggles and drops the button listeners, so the next Init starts fresh.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectImg : APanelUniversal
{
    // 网格布局
    public GridLayoutGroup gridLayoutGroup;

    // 需要选择的图片
    public GameObject oneSelectImg;

    // 确定按钮
    public Button btnOK;

    // 全选
    public Button btnQuanXuan;

    // 已经选择的数量
    public TextMeshProUGUI textSelectCount;

    /// <summary>
    /// OnEnable
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        SetGridLayoutGroup();
    }

    /// <summary>
    /// 设置横竖屏单元格的大小
    /// </summary>
    public void SetGridLayoutGroup()
    {
        // Either landscape orientation uses 6 columns, portrait 4.
        int celCount = Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight ? 6 : 4;
        // Every operand is an int, so the size is truncated. A 1920-wide landscape screen gives
        // (1920 - 65 - 50) / 6 = 300, and a 1080-wide portrait one gives (1080 - 65 - 30) / 4 =
        // 246.
        gridLayoutGroup.cellSize = Vector2.one * ((Screen.width - 65 - 10 * (celCount - 1)) / celCount);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="strs">图片路径</param>
    /// <param name="selectMaxCount">最多可以选择图片张数</param>
    /// <param name="actionSelectOver">选择完成回调</param>
    public void Init(List<string> strs, int selectMaxCount, Action<List<string>> actionSelectOver)
    {
        Show();

        // 全选按钮
        btnQuanXuan.gameObject.SetActive(strs.Count <= selectMaxCount);
        // 已经选择的图片名称
        List<string> selected = new List<string>();
        // 加载图片
        for (int i = 0; i < strs.Count; i++)
        {
            GameObject obj = Instantiate(oneSelectImg, gridLayoutGroup.transform);
            obj.name = strs[i];
            obj.GetComponent<Toggle>().onValueChanged.AddListener((bool isOn) =>
            {
                if (isOn)
                {
                    // Over the limit, the toggle is switched back off, which re-enters this
                    // listener with isOn false. When paths are distinct, Remove finds nothing
                    // there and only the label is refreshed.
                    if (selected.Count >= selectMaxCount)
                    {
                        CanvasShow.Instance.panelTiShi.TiShi("您最多只能选择" + selectMaxCount + "张图片");
                        obj.GetComponent<Toggle>().isOn = false;
                    }
                    else
                    {
                        selected.Add(obj.name);
                    }
                }
                else
                {
                    selected.Remove(obj.name);
                }
                textSelectCount.text = "完成(" + selected.Count + '/' + selectMaxCount + ')';
            });
            StartCoroutine(DownFileManager.Instance.DownloadImage(obj.GetComponentInChildren<RenderHeads.Media.AVProVideo.DisplayUGUI>(), strs[i]));
        }
        textSelectCount.text = "完成(" + selected.Count + '/' + selectMaxCount + ')';

        // 全选按钮
        btnQuanXuan.onClick.AddListener(() =>
        {
            // Turning every toggle off first empties selected, so the turn-ons that follow are not
            // rejected by the limit. The toggles come back in hierarchy order, which is the order
            // of strs.
            Toggle[] toggles = gridLayoutGroup.GetComponentsInChildren<Toggle>();
            for (int i = 0; i < toggles.Length; i++)
            {
                toggles[i].isOn = false;
            }
            for (int i = 0; i < toggles.Length; i++)
            {
                if (i < selectMaxCount)
                {
                    toggles[i].isOn = true;
                }
            }
        });

        // 确认按钮
        btnOK.onClick.AddListener(() =>
        {
            if (selected.Count == 0)
            {
                CanvasShow.Instance.panelTiShi.TiShi("您没有选择图片");
            }
            else
            {
                string strsSelectAssets = string.Empty;
                for (int i = 0; i < selected.Count; i++)
                {
                    strsSelectAssets += (selected[i] + '\n');
                }
                Debug.Log(strsSelectAssets);
                if (actionSelectOver != null)
                {
                    // The callback gets the same list the toggles keep editing, not a copy.
                    actionSelectOver(selected);
                }
            }
        });
    }

    // 关闭销毁全部图片对象
    public void OnDisable()
    {
        gridLayoutGroup.transform.DestroyChinds();
        textSelectCount.text = string.Empty;
        // Init adds new listeners on every call. Removing them here keeps an earlier call's
        // closures from firing.
        btnOK.onClick.RemoveAllListeners();
        btnQuanXuan.onClick.RemoveAllListeners();
    }
}
