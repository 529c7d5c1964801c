/*
 * Static Self points at the last instance to run Awake, exposing two inspector references.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class ShowLine : MonoBehaviour
{
    public static ShowLine Self;
    public UILeft uileft;
    public GameObject lock_left;
    public void Awake()
    {
        Self = this;
    }
}
