/*
 * Enum with None at -1 and one member at 2, so a default value of 0 matches neither.
 */
using UnityEngine;

public enum OnPanelOpenVipOpwnType
{
    None=-1,
    CiShuMaiNian=2,
}
