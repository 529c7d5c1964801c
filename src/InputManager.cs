using UnityEngine;

//******************* 文件名：InputManager.cs *******************//
//******************* 最后更新：2020.4.16 *******************//
//******************* 备  注：输入管理 *******************//

/// <summary>
/// 输入管理
/// </summary>
public class InputManager : ASingletonObject<InputManager>
{
}
