/*
 * None is -1, so the three members after it take 0, 1 and 2, and a default value is the first of
 * them, not None.
 */
using UnityEngine;

public enum Vip1Type
{
    None=-1,
    普通会员,
    超级VIP,
    免费VIP
}
