/*
 * Serializable snapshot of one scene object. It holds the transform and names, the mesh type and
 * group transform, and material settings kept as lists. It also holds light, media, table and
 * picture settings and an ItemAttributesOpenXml record. Dictionary data is stored as separate key
 * and value lists, so the object can be saved as a single serializable value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class OpenData
{

    public Vector3 pos;
    public Vector3 scale;
    public Quaternion rotation;
    public string name;
    public string meshName;
    /// <summary>
    /// 立体文字的文字
    /// </summary>
    public string text;
    public string iconName;

    public ObjectData.MeshType type;
    public string groupname;
    public Vector3 groupposition;
    public Quaternion grouprotation;
    public Vector3 grouplocalscale;
    public int group;
    /// <summary>
    /// isOpen, isYaoTou and isColorRange are floats, not bools, despite their flag-like names.
    /// </summary>
    public float isOpen;
    public List<string> texNames;
    public List<int> materialModes;
    public List<float> Offset_x;
    public List<float> Offset_y;
    public List<float> Scale_x;
    public List<float> Scale_y;

    /// <summary>
    /// Each Key list pairs with its Value list by index, so entries must be added and removed in
    /// both lists together and kept the same length.
    /// </summary>
    public List<string> dict_ColorKey;       //RGB颜色
    public List<Color> dict_ColorValue;     //RGB颜色

    public List<string> dic_EmiColorKey;     //RGB发光颜色
    public List<Color> dic_EmiColorValue;   //RGB发光颜色

    public List<string> dict_MetallicKey;
    public List<float> dict_MetallicValue;
    public List<string> dict_SmoothnessKey;
    public List<float> dict_SmoothnessValue;

    public List<string> dict_ColorObjName;
    public string movieFile;
    public string picPath;
    public int isLightType;
    public int isLightPattern;
    public float isYaoTou;
    public float isColorRange;
    public string LightAnimationTurn;
    public bool isLuanXuDengGuang;
    public float intensity;
    public float spotAngle;
    public float range;
    public float emissionP;
    public int dgdState;
    public string tableFloowr;
    public string chairFlower;
    public int picType;
    public int que;

    public ItemAttributesOpenXml itemAttributesOpenXml;
}
