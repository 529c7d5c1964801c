using UnityEngine;

/// <summary> 投射图片的位置：标明模型上用哪一种图片预制体 </summary>
public class SetPicSpace : MonoBehaviour
{
    /// <summary>
    /// Unity stores enum fields by number, so new values go at the end to keep saved scenes right.
    /// </summary>
    public enum PicType
    {
        bcWall,
        Roat,
        RoatDaoJu,
        DaoJu,
        Flow,
        RoatFlow,
    }

    public PicType picType;
}
