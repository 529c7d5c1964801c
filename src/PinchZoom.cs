/*
 * Empty MonoBehaviour marked for xLua hotfix, with no fields or logic.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class PinchZoom : MonoBehaviour {
}
