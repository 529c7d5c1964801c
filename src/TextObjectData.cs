using UnityEngine;

/// <summary> 立体文字的属性：竖排、字体序号、厚度；文字内容就是物体名 </summary>
public class TextObjectData : MonoBehaviour
{
    public bool IsVertical;
    public int fontIndex;
    public float extrudeDepth = 0.5f;
}
