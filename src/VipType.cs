using UnityEngine;

//新增 由Vip1 VipTime 合并成
public enum VipType
{
    None=-1,
    普通会员,
    超级VIP,
    普通VIP,
    体验VIP
}
