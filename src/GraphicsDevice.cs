/*
 * Sets the public type field to Discrete when the component starts, as a singleton other code can
 * read.
 */
using UnityEngine;

//******************* 文件名：GraphicsDevice.cs *******************//
//******************* 最后更新：2020.3.20 *******************//
//******************* 备  注：显卡信息 *******************//

/// <summary>
/// 显卡信息
/// </summary>
public class GraphicsDevice : ASingletonObject<GraphicsDevice>
{
    public GraphicsDeviceType type;

    public void Start()
    {
        type = GraphicsDeviceType.Discrete;
    }
}
