/*
 * Serializable style with a font string and a double bgTouMingDu value.
 */
using System;
using UnityEngine;

[Serializable]
public struct ShuiYinStyle    //样式
{
    public string font;
    public double bgTouMingDu;
}
