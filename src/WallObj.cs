using UnityEngine;

/// <summary> 投射了图片的墙：按图片大小重算贴图平铺 </summary>
public class WallObj : MonoBehaviour
{
    /// <summary> 贴图平铺 = 图片缩放 × size </summary>
    public void ReSetUV(float size, Vector3 scale)
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        if (mr)
        {
            mr.material.SetTextureScale("_MainTex", new Vector2(scale.x * size, scale.y * size));
        }
    }
}
