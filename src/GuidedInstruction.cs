/*
 * Activates step1 when the component starts, whatever its saved active state.
 */
using UnityEngine;

public class GuidedInstruction : MonoBehaviour {

    public GameObject step1;

    public void Start()
    {
        step1.SetActive(true);
    }
}
