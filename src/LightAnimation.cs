/*
 * Defines the light animation choices, None plus eight numbered presets, and stores the one
 * selected for this object.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 打光设计总控
/// </summary>
public class LightAnimation : ShowHideObject {

    public enum LightAnim 
    {
        None = 0,
        _Animation0 = 1,
        _Animation1 = 2,
        _Animation2 = 3,
        _Animation3 = 4,
        _Animation4 = 5,
        _Animation5 = 6,
        _Animation6 = 7,
        _Animation7 = 8
    }

    public LightAnim lightAni = LightAnim.None;

}
