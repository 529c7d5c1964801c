/*
 * On wake, switches to the portrait layout through DiversionRate if any loaded scene is named
 * StartMobileVertical. Shows the privacy panel whenever its PlayerPrefs key is absent, and
 * restores landscape when destroyed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CanvasStart : ASingletonObject<CanvasStart>
{
    public PanelLogin panelLogin;
    public PanelZhuCe panelZhuCe;
    public PanelZhaoHui panelZhaoHui;
    public PanelPrivacyAuthority panelPrivacyAuthority;

    public void Awake()
    {
        for (int index = 0; index < SceneManager.sceneCount; index++)
        {
            Scene scene = SceneManager.GetSceneAt(index);
            if (scene.name == "StartMobileVertical")
            {
                DiversionRate.Instance.OnSetShuPing();
                break;
            }
        }
    }

    public void Start()
    {
        if (!PlayerPrefs.HasKey("PanelPrivacyAuthority"))
        {
            this.panelPrivacyAuthority.Show();
        }
    }

    public void OnDestroy()
    {
        // DiversionRate may already be gone during shutdown, so landscape is restored only while
        // it still exists.
        if (!DiversionRate.Instance) return;
        DiversionRate.Instance.OnSetHengPing();
    }
}
