/*
 * Declares inspector-set scene data: a flag, groups of game objects each paired with a string,
 * path entries built from focus, start and end transforms, timed lists of those groups, and tween
 * settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class OneSceneData : ShowHideObject
{
    [Header("现在是明场？")]
    public bool isMingChang;
    [Header("明场暗场配置")] 
    public List<MingAnPeiZhii> mapzz;
    [Header("漫游")] 
    public ManYou manYous;
    [Header("婚礼体验")] 
    public HunLiTiYan hunLiTiYan;
    [Header("一些贴图")]
    public List<Texture> texs;
}


/// <summary>
/// Serializable lets Unity save these nested plain classes and edit them inline, for example in the
/// lists on OneSceneData.
/// </summary>
[System.Serializable]
public class MingAnPeiZhii
{
    public List<GameObject> objs;
    public string value;
}

[System.Serializable]
public class MyEventWithTimee
{
    public float time;
    public List<MingAnPeiZhii> ess;
}



[System.Serializable]
public class ManYou
{
    [Header("漫游开始干点啥")]
    public List<MingAnPeiZhii> manYouStart;
    [Header("漫游")]
    public List<OneMainYou> manYous;
    [Header("漫游结束干点啥")]
    public List<MingAnPeiZhii> manYouEnd;
}

[System.Serializable]
public class OneMainYou
{
    [Header("是围绕着转吗？")]
    public bool isRound;
    [Header("顺时针旋转")]
    public bool isZhengRound;
    [Header("物体焦点")]
    public Transform focus;
    [Header("起始点")]
    public Transform qiShiDian;
    [Header("终点")]
    public Transform zhongDian;
}


[System.Serializable]
public class OneMyAnim
{
    public ObjAnimType animType;
    public List<GameObject> objs;
    public float startTime, endTime;
    public string endValve;
    public LeanTweenType leanType;
    /// <summary>
    /// Being a byte, this index stays within 0 to 255.
    /// </summary>
    public byte matIndex;
}
