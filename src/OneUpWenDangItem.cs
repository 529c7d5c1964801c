/*
 * Removes one document entry from panelLocalChanPin after a confirm dialog, then destroys the
 * entry's object and refreshes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneUpWenDangItem : ShowHideObject
{
    public Text textText;
    public Button btnDelete;
    public string url;

    public void Start()
    {
        btnDelete.onClick.AddListener(()  =>
        {
            ASingletonObject<CanvasSpaceOverlay>.Instance.panelSelectDown.OnShow("确定要删除吗？", () =>
            {
                // The panel is told about the removal while this reference is still live; Destroy
                // only takes effect at the end of the frame.
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.OnDeleteOneUpWenDangItem(this);
                Destroy(gameObject);
                ASingletonObject<CanvasSpaceOverlay>.Instance.panelLocalChanPin.RefreshTheInterface();
            });
        });
    }
}
