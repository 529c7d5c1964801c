/*
 * Sets UIRight.Self.state to false whenever this component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelJiaZai : MonoBehaviour
{
    private void OnDisable()
    {
        UIRight.Self.state = false;
    }
}
