/*
 * Declares two enums: device model kinds, and graphics device kinds with None first.
 */
using UnityEngine;

public enum DeviceModelType
{
Default,
IPhoneX,
IPhoneXsMax
}


public enum GraphicsDeviceType
{
None,Integrated,Discrete
}
