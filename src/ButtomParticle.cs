using UnityEngine;

/// <summary> 登录界面的底部粒子背景；显示隐藏来自 ASingletonObject </summary>
public class ButtomParticle : ASingletonObject<ButtomParticle>
{
}
