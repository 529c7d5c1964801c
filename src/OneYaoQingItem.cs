/*
 * Holds the references one list row needs; the row has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneYaoQingItem : ShowHideObject
{
    public GameObject buttom;

    [Header("公司名称")]
    public Text textGongSiMingCheng;
    [Header("加入时间")]
    public Text textJiaRuShiJian;
    [Header("是否通过")]
    public Text textIsTongGuo;
    [Header("是否核销")]
    public Text textIsHeXiao;
}
