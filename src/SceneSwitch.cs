/*
 * Switches the skybox to a black material, then restores the default material two seconds later
 * using LeanTween.
 */
using UnityEngine;

public class SceneSwitch : ASingletonObject<SceneSwitch>
{
    public Material matBlackSkyBox;
    public Material defaultSkyBox;

    public void OnSceneSwitchChangeSkyBox()
    {
        RenderSettings.skybox = matBlackSkyBox;

        LeanTween.delayedCall(2f, () => { RenderSettings.skybox = defaultSkyBox; });
    }
}
