/*
 * Singleton exposing a background object and two 3D load panels; its Awake hides the
 * ButtomParticle singleton.
 */
using UnityEngine;
using UnityEngine.UI;
using XLua;

public class CanvasSpaceCamera : ASingletonObject<CanvasSpaceCamera>
{
    public GameObject imgBg;

    public PanelLoad3DShow panelLoad3DShow;
    public PanelLoad3DShow2 panelLoad3DShow2;

    public void Awake()
    {
        ButtomParticle.Instance.Hide();
    }
}
