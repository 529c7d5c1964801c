/*
 * Groups inspector-set data for a lighting setup: shape objects, scene lights, panel points, two
 * flags, an animation choice and two text fields.
 */
using UnityEngine;

public class LightControl : ShowHideObject {
    public GameObject[] lightShape;
    /// <summary>
    /// 实际打光的灯
    /// </summary>
    public Light[] light1;
    /// <summary>
    /// 控制面板上灯的位置点
    /// </summary>
    public GameObject[] jiazi;
    public bool bool_YaoTou;
    public bool ifRandom;
    public LightAnimation.LightAnim LightAnimationTurn;
    public string lightType;
    public string lightPattern;
}
