using System;
using UnityEngine;

/// <summary>
/// 文件类型  object类型  url
/// </summary>
public class OneGameObject
{
    /// <summary>
    /// Shared base so image and video entries both carry a scene object.
    /// </summary>
    public GameObject objImage;
}

/// <summary>
/// 在线的图片，视频资源的产品
/// </summary>
[Serializable]
public class OneImageOrVideoUrl : OneGameObject
{
    public string url;
    public string fileUrl;
    public string xmlUrl;
}
