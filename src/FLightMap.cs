/*
 * Data-only component holding a turn number, a light name and a flag.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class FLightMap : MonoBehaviour {
    public int turn;
    public string lightname;
    public bool IsZiDingYiGuang = false;
}
