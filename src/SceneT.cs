/*
 * Enum of four members numbered 0 to 3, so a default value is BlackScene.
 */
using UnityEngine;

public enum SceneT
{
    BlackScene,
    ShiNeiScene,
    HuWaiScene,
    ZiDingYi
}
