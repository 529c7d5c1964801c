using UnityEngine.SceneManagement;
using UnityEngine;

/// <summary>
/// 体验户设计升级收费会员功能功能提示面板
/// </summary>
public class PanelDesignVIPFunctionPrompt : APanelUniversal
{

}
