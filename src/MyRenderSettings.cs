/*
 * Serializable snapshot of scene lighting values whose fields take the names of Unity's
 * RenderSettings properties: default reflection, sun light, skybox, flare and halo strengths,
 * reflection bounces and intensity, ambient probe, colors and mode, and fog. It lets one scene's
 * setup be held and passed around as a single value.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

[Serializable]
public struct MyRenderSettings
{
    public int defaultReflectionResolution;
    public DefaultReflectionMode defaultReflectionMode;
    /// <summary>
    /// sun, skybox and customReflection refer to Unity objects, while the other fields are values
    /// held in the struct itself.
    /// </summary>
    public Light sun;
    public Material skybox;
    public float flareFadeSpeed;
    public float flareStrength;
    public float haloStrength;
    public int reflectionBounces;
    public float reflectionIntensity;
    /// <summary>
    /// SphericalHarmonicsL2 is a struct, so assigning this field copies the probe coefficients
    /// rather than sharing them.
    /// </summary>
    public SphericalHarmonicsL2 ambientProbe;
    public Cubemap customReflection;
    public float ambientIntensity;
    public Color ambientGroundColor;
    public Color ambientEquatorColor;
    public Color ambientSkyColor;
    public AmbientMode ambientMode;
    public float fogEndDistance;
    public float fogStartDistance;
    public float fogDensity;
    public Color fogColor;
    public FogMode fogMode;
    public bool fog;
    /// <summary>
    /// Global ambient color of the scene
    /// </summary>
    public Color ambientLight;
    public float ambientSkyboxAmount;

}
