using UnityEngine;

/// <summary> 场景资源的目录名 </summary>
public class CheckSrollRect : ASingletonObject<CheckSrollRect>
{
    /// <summary>
    /// A public field, so the value set in the Inspector overrides this default.
    /// </summary>
    public string Scene_Chai_Res = "Scene_Chai_Res";
}
