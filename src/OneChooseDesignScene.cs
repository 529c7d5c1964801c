/*
 * Serializable selection of scene parts: a type name, one name string per part, a save folder
 * name, and a parallel set of SmallKey strings for most parts.
 */
using System;
using UnityEngine;

[Serializable]
public struct OneChooseDesignScene{
    public string typeName;
    public string wuTaiName;
    public string tiTaiName;
    public string beiJingName;
    public string beiJingHuaName;
    public string luYinName;
    public string luYinHuaName;
    public string zhuoYiName;
    public string zhuoHuaName;
    public string jiaoJieQuName;
    public string diaoDingName;
    public string ceMianDengGuangName;
    public string wuTaiDengGuangName;

    public string saveFolderName;

    public string wuTaiSmallKey;//静态数据小图key
    /// <summary>
    /// tTaiSmallKey is the key for tiTaiName. The zhuoYi, jiaoJieQu and diaoDing names have no
    /// SmallKey field, so there are nine keys for twelve part names.
    /// </summary>
    public string tTaiSmallKey;
    public string beiJingSmallKey;
    public string beiJingHuaSmallKey;
    public string luYinSmallKey;
    public string luYinHuaSmallKey;
    public string zhuoHuaSmallKey;
    public string ceMianDengGuangSmallKey;
    public string wuTaiDengGuangSmallKey;
    
}
