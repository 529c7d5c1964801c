/*
 * Component exposing a public deviceModelType field; its Start method does nothing.
 */
using UnityEngine;

public class DeviceModel : ASingletonObject<DeviceModel>
{
    public DeviceModelType deviceModelType;

    public void Start()
    {

    }
}
