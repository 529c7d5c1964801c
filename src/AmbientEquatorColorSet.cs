/*
 * Applies its configured ambient equator colour to the scene at Start and restores the prior
 * colour on destroy; the context-menu method copies the scene's current colour into the field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[DisallowMultipleComponent]
public class AmbientEquatorColorSet : ShowHideObject
{
    private Color oldAmbientEquatorColor;
    public Color ambientEquatorColor;

    public void Start()
    {
        oldAmbientEquatorColor = RenderSettings.ambientEquatorColor;
        RenderSettings.ambientEquatorColor = ambientEquatorColor;
    }
    private void OnDestroy()
    {
        RenderSettings.ambientEquatorColor = oldAmbientEquatorColor;
    }
    [ContextMenu("记录一下")]
    public void JiLu()
    {
        ambientEquatorColor = RenderSettings.ambientEquatorColor;
    }
}
