/*
 * Deactivates its own object on the first Update after it is enabled.
 */
using UnityEngine;

public class UIFollowLine : MonoBehaviour
{
    private void Update()
    {
        gameObject.SetActive(false);
    }
}
