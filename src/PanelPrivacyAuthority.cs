/*
 * Shows the privacy agreement with clickable links in its TextMeshPro text and an exit button.
 * Hiding the panel writes PlayerPrefsKey to PlayerPrefs, recording that the panel was dismissed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// PanelPrivacyAuthority 同意隐私协议的面板
/// </summary>
public class PanelPrivacyAuthority : APanelUniversal
{
    public const string PlayerPrefsKey = "PanelPrivacyAuthority";

    /// <summary>
    /// 内容文字
    /// </summary>
    public TextMeshProUGUI content;
    /// <summary>
    /// cam
    /// </summary>
    public Camera cam;
    /// <summary>
    /// btnExit
    /// </summary>
    public Button btnExit;

    /// <summary>
    /// 开始函数
    /// </summary>
    public override void Start()
    {
        base.Start();
        content.AddTriggersListener(EventTriggerType.PointerClick, (BaseEventData b) =>
        {
            // Finds the link under the pointer as seen by cam; -1 means the click missed every
            // link.
            int linkTaggedTextIndex = TMP_TextUtilities.FindIntersectingLink(content, Input.mousePosition, cam);
            if (linkTaggedTextIndex != -1)
            {
                TMP_LinkInfo linkInfo = content.textInfo.linkInfo[linkTaggedTextIndex];
                // Link IDs open the user agreement or privacy policy documents in the browser; any
                // other ID is logged as an error.
                switch (linkInfo.GetLinkID())
                {
                    case "用户协议":
                        Application.OpenURL("http://portal.example/%E7%94%A8%E6%88%B7%E5%8D%8F%E8%AE%AE.txt");
                        break;
                    case "隐私政策":
                        Application.OpenURL("http://portal.example/%E9%9A%90%E7%A7%81%E6%94%BF%E7%AD%96.txt");
                        break;
                    default:
                        Debug.LogError(linkInfo.GetLinkID() + "!!!");
                        break;
                }
            }
        });
        // Exit calls RealQuit rather than the Quit used by the title bar's confirm dialog.
        btnExit.onClick.AddListener(ASingletonObject<GameManager>.Instance.RealQuit);
    }

    public override void Hide()
    {
        // Saved before base.Hide, so the key is written whenever this panel is hidden, including
        // when code hides it.
        PlayerPrefs.SetString(PlayerPrefsKey, PlayerPrefsKey);
        base.Hide();
    }
}
