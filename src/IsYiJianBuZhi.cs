/*
 * Marker component that only stores a YiJianBuZhiType value.
 */
using UnityEngine;

public class IsYiJianBuZhi : MonoBehaviour
{
    public YiJianBuZhiType type;
}
