/*
 * Enum with None at 0, followed by three members that take 1, 2 and 3.
 */
using UnityEngine;

public enum PlayVideoMode
{
    None=0,
    播放视频,
    播放了解VIP,
    播放相关视频
}
