/*
 * Forces the mouse cursor visible on every GUI event while this component is enabled.
 */
using UnityEngine;

public class ColorPanel : MonoBehaviour {

    private void OnGUI()
    {
        Cursor.visible = true;
    }
}
