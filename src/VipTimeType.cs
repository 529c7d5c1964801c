/*
 * None is -1, so the two members after it take 0 and 1, and a default value is the first of them.
 */
using UnityEngine;

public enum VipTimeType
{
    None=-1,
    月会员,
    年会员
}
