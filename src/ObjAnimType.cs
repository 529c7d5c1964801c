/*
 * Enum of four animation kinds numbered 1 to 4, so a default value of 0 matches no member.
 */
using UnityEngine;

public enum ObjAnimType
{
    移动=1,
    旋转=2,
    缩放=3,
    颜色=4,
    
}
