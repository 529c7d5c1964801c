/*
 * While this component exists, it overrides the shared sky lights under UIManager. A brightness of
 * zero hides them; any other value sets every child Light's intensity to it. OnDestroy reactivates
 * the lights and resets each intensity to 1.
 */
using UnityEngine;
using XLua;

[Hotfix]
public class SkyLightSet : MonoBehaviour {

    public float liangDu = 1;

    private void Start() {
        if (liangDu == 0) {
            UIManager.Self.SkyLights.SetActive(false);
        } else {
            Light[] allLight = UIManager.Self.SkyLights.GetComponentsInChildren<Light>();
            for (int i = 0; i < allLight.Length; i++) {
                allLight[i].intensity = liangDu;
            }
        }
    }

    private void OnDestroy() {
        // Skips restoring when the sky-light object is missing or already destroyed.
        if (UIManager.Self.SkyLights) {
            UIManager.Self.SkyLights.SetActive(true);
            Light[] allLight = UIManager.Self.SkyLights.GetComponentsInChildren<Light>();
            for (int i = 0; i < allLight.Length; i++) {
                allLight[i].intensity = 1;
            }
        }
    }
}
