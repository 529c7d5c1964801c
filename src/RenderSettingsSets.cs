/*
 * Components that each override one global RenderSettings value while they exist and put the
 * previous value back when they are destroyed. Every class follows the same three steps: Start
 * copies the live setting into a private old field and then writes the public inspector field into
 * RenderSettings, OnDestroy writes the old field back, and JiLu copies the live setting into the
 * public field. Components that touch the same setting share it, so they must be destroyed in the
 * reverse order of their Start calls to end on the scene's first value.
 */
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// DisallowMultipleComponent keeps a second copy off the same GameObject; a second copy would save
/// the first one's applied colour as its old value.
/// </summary>
[DisallowMultipleComponent]
public class AmbientGroundColorSet : ShowHideObject
{
    /// <summary>
    /// Holds the scene value from just before Start, and is only meaningful after Start has run.
    /// </summary>
    private Color oldAmbientGroundColor;

    public Color ambientGroundColor;
    
    private void Start()
    {
        // The save must come before the write, otherwise the value saved would be this component's
        // own colour and OnDestroy would restore nothing.
        this.oldAmbientGroundColor = RenderSettings.ambientGroundColor;
        RenderSettings.ambientGroundColor = this.ambientGroundColor;
    }

    private void OnDestroy()
    {
        // Writes whatever the old field holds; if Start never ran, that is the field's initial
        // value rather than a captured scene value.
        RenderSettings.ambientGroundColor = this.oldAmbientGroundColor;
    }

    /// <summary>
    /// Editor context-menu action that pulls the current RenderSettings value into the inspector
    /// field, so a look tuned by hand in the Lighting settings can be stored on this component.
    /// </summary>
    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.ambientGroundColor = RenderSettings.ambientGroundColor;
    }
}

[DisallowMultipleComponent]
public class AmbientIntensitySet : ShowHideObject
{
    /// <summary>
    /// Starts at 0, so an OnDestroy without a prior Start would set ambient intensity to 0.
    /// </summary>
    private float oldAmbientIntensity = 0;

    public float ambientIntensity = 0;
    // Use this for initialization
    private void Start()
    {
        // Example: scene intensity 1, field 0.4; Start saves 1 and applies 0.4, and OnDestroy
        // later sets 1 again.
        this.oldAmbientIntensity = RenderSettings.ambientIntensity;
        RenderSettings.ambientIntensity = this.ambientIntensity;
    }

    private void OnDestroy()
    {
        RenderSettings.ambientIntensity = this.oldAmbientIntensity;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.ambientIntensity = RenderSettings.ambientIntensity;
    }
}

[DisallowMultipleComponent]
public class AmbientLightSet : ShowHideObject
{
    private Color oldAmbientLight;

    public Color ambientLight;

    private void Start()
    {
        // Same save-then-apply order as the other classes; the colour is a struct, so the saved
        // value stays unchanged when RenderSettings.ambientLight changes later.
        this.oldAmbientLight = RenderSettings.ambientLight;
        RenderSettings.ambientLight = this.ambientLight;
    }

    private void OnDestroy()
    {
        RenderSettings.ambientLight = this.oldAmbientLight;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.ambientLight = RenderSettings.ambientLight;
    }
}

[DisallowMultipleComponent]
public class AmbientModeSet : ShowHideObject
{
    /// <summary>
    /// default is the enum member with value 0, which is what gets applied if the inspector field
    /// is never set.
    /// </summary>
    private AmbientMode oldAmbientMode = default;

    public AmbientMode ambientMode = default;
    
    private void Start()
    {
        // The mode is swapped alone; the ambient colours or probe it relies on are left to other
        // components.
        this.oldAmbientMode = RenderSettings.ambientMode;
        RenderSettings.ambientMode = this.ambientMode;
    }

    private void OnDestroy()
    {
        RenderSettings.ambientMode = this.oldAmbientMode;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.ambientMode = RenderSettings.ambientMode;
    }
}

[DisallowMultipleComponent]
public class AmbientProbeSet : ShowHideObject
{
    /// <summary>
    /// SphericalHarmonicsL2 is a struct, so this field keeps its own copy of the coefficients
    /// rather than a link to the live probe.
    /// </summary>
    private SphericalHarmonicsL2 oldAmbientProbe = default;
    
    public SphericalHarmonicsL2 ambientProbe = default;
    
    private void Start()
    {
        // The whole probe is replaced at once, with no blending between old and new.
        this.oldAmbientProbe = RenderSettings.ambientProbe;
        RenderSettings.ambientProbe = this.ambientProbe;
    }

    private void OnDestroy()
    {
        RenderSettings.ambientProbe = this.oldAmbientProbe;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.ambientProbe = RenderSettings.ambientProbe;
    }
}

[DisallowMultipleComponent]
public class AmbientSkyColorSet : ShowHideObject
{
    private Color oldAmbientSkyColor;

    public Color ambientSkyColor;

    private void Start()
    {
        // Saves and applies only the sky colour; the equator and ground colours are handled by
        // their own components.
        this.oldAmbientSkyColor = RenderSettings.ambientSkyColor;
        RenderSettings.ambientSkyColor = this.ambientSkyColor;
    }

    private void OnDestroy()
    {
        RenderSettings.ambientSkyColor = this.oldAmbientSkyColor;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.ambientSkyColor = RenderSettings.ambientSkyColor;
    }
}

[DisallowMultipleComponent]
public class AmbientSkyboxAmountSet : ShowHideObject
{
    private float oldAmbientSkyboxAmount = 0;

    public float ambientSkyboxAmount = 0;

    public void Start()
    {
        // Saves RenderSettings.ambientIntensity and writes ambientSkyboxAmount into that same
        // setting, so it shares its saved and restored value with AmbientIntensitySet.
        this.oldAmbientSkyboxAmount = RenderSettings.ambientIntensity;
        RenderSettings.ambientIntensity = this.ambientSkyboxAmount;
    }

    public void OnDestroy()
    {
        // The restore targets ambientIntensity as well, matching what Start saved.
        RenderSettings.ambientIntensity = this.oldAmbientSkyboxAmount;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.ambientSkyboxAmount = RenderSettings.ambientIntensity;
    }
}

[DisallowMultipleComponent]
public class CustomReflectionSet : ShowHideObject
{
    /// <summary>
    /// A Cubemap is an object reference, so the saved value is the same asset that was set before,
    /// and may be null.
    /// </summary>
    private Cubemap oldCustomReflection = default;

    public Cubemap customReflection = default;
    private void Start()
    {
        // A null customReflection field is written as is; the code does not check it.
        this.oldCustomReflection = RenderSettings.customReflection;
        RenderSettings.customReflection = this.customReflection;
    }

    private void OnDestroy()
    {
        RenderSettings.customReflection = this.oldCustomReflection;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.customReflection = RenderSettings.customReflection;
    }
}

[DisallowMultipleComponent]
public class DefaultReflectionModeSet : ShowHideObject
{
    private DefaultReflectionMode oldDefaultReflectionMode = default;

    public DefaultReflectionMode defaultReflectionMode = default;
    
    private void Start()
    {
        // Example: if the scene used one mode and this field holds another, Start saves the first
        // and applies the second until OnDestroy.
        this.oldDefaultReflectionMode = RenderSettings.defaultReflectionMode;
        RenderSettings.defaultReflectionMode = this.defaultReflectionMode;
    }

    private void OnDestroy()
    {
        RenderSettings.defaultReflectionMode = this.oldDefaultReflectionMode;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.defaultReflectionMode = RenderSettings.defaultReflectionMode;
    }
}

[DisallowMultipleComponent]
public class DefaultReflectionResolutionSet : ShowHideObject
{
    private int oldDefaultReflectionResolution;

    public int defaultReflectionResolution;
    
    private void Start()
    {
        // The resolution is passed through unchecked, so any int in the field reaches
        // RenderSettings.
        this.oldDefaultReflectionResolution = RenderSettings.defaultReflectionResolution;
        RenderSettings.defaultReflectionResolution = this.defaultReflectionResolution;
    }

    private void OnDestroy()
    {
        RenderSettings.defaultReflectionResolution = this.oldDefaultReflectionResolution;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.defaultReflectionResolution = RenderSettings.defaultReflectionResolution;
    }
}

[DisallowMultipleComponent]
public class FlareFadeSpeedSet : ShowHideObject
{
    private float oldFlareFadeSpeed = 0;

    public float flareFadeSpeed = 0;

    private void Start()
    {
        // Same save-then-apply pattern for the lens flare fade speed.
        this.oldFlareFadeSpeed = RenderSettings.flareFadeSpeed;
        RenderSettings.flareFadeSpeed = this.flareFadeSpeed;
    }

    private void OnDestroy()
    {
        RenderSettings.flareFadeSpeed = this.oldFlareFadeSpeed;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.flareFadeSpeed = RenderSettings.flareFadeSpeed;
    }
}

[DisallowMultipleComponent]
public class FlareStrengthSet : ShowHideObject
{
    private float oldFlareStrength = 0;

    public float flareStrength = 0;

    private void Start()
    {
        // Same save-then-apply pattern for the flare strength; 0 is applied if the field is left
        // at its initial value.
        this.oldFlareStrength = RenderSettings.flareStrength;
        RenderSettings.flareStrength = this.flareStrength;
    }

    private void OnDestroy()
    {
        RenderSettings.flareStrength = this.oldFlareStrength;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.flareStrength = RenderSettings.flareStrength;
    }
}

[DisallowMultipleComponent]
public class FogColorSet : ShowHideObject
{
    private Color oldFogColor;

    public Color fogColor;

    private void Start()
    {
        // Saves the live fog colour before writing this component's colour.
        this.oldFogColor = RenderSettings.fogColor;
        RenderSettings.fogColor = this.fogColor;
    }

    private void OnDestroy()
    {
        RenderSettings.fogColor = this.oldFogColor;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.fogColor = RenderSettings.fogColor;
    }
}

[DisallowMultipleComponent]
public class FogDensitySet : ShowHideObject
{
    private float oldFogDensity = 0;

    public float fogDensity = 0;

    private void Start()
    {
        // Example: scene density 0.01, field 0.05; Start saves 0.01 and applies 0.05, and
        // OnDestroy restores 0.01.
        this.oldFogDensity = RenderSettings.fogDensity;
        RenderSettings.fogDensity = this.fogDensity;
    }

    private void OnDestroy()
    {
        RenderSettings.fogDensity = this.oldFogDensity;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.fogDensity = RenderSettings.fogDensity;
    }
}

[DisallowMultipleComponent]
public class FogEndDistanceSet : ShowHideObject
{
    private float oldFogEndDistance = 0;

    public float fogEndDistance = 0;

    private void Start()
    {
        // Only the end distance is changed; the fog start distance is left untouched.
        this.oldFogEndDistance = RenderSettings.fogEndDistance;
        RenderSettings.fogEndDistance = this.fogEndDistance;
    }

    private void OnDestroy()
    {
        RenderSettings.fogEndDistance = this.oldFogEndDistance;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.fogEndDistance = RenderSettings.fogEndDistance;
    }
}

[DisallowMultipleComponent]
public class FogModeSet : ShowHideObject
{
    private FogMode oldFogMode = default;

    public FogMode fogMode = default;

    private void Start()
    {
        // Changing the mode does not turn fog on; that is the bool handled by FogSet.
        this.oldFogMode = RenderSettings.fogMode;
        RenderSettings.fogMode = this.fogMode;
    }

    private void OnDestroy()
    {
        RenderSettings.fogMode = this.oldFogMode;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        this.fogMode = RenderSettings.fogMode;
    }
}

[DisallowMultipleComponent]
public class FogSet : ShowHideObject
{
    /// <summary>
    /// Starts false, so an OnDestroy without a prior Start would turn fog off.
    /// </summary>
    private bool oldFog = false;

    public bool fog = false;

    private void Start()
    {
        this.oldFog = RenderSettings.fog;
        RenderSettings.fog = this.fog;
    }

    private void OnDestroy()
    {
        // Restoring false here turns scene fog off even if another component turned it on after
        // this one's Start.
        RenderSettings.fog = this.oldFog;
    }

    [ContextMenu("记录一下")]
    public void JiLu()
    {
        // Copies the live on/off state into the field, so the inspector reflects what the scene
        // currently shows.
        this.fog = RenderSettings.fog;
    }
}
