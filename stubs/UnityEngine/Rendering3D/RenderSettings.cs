// Stand-ins for UnityEngine's RenderSettings, QualitySettings, SystemInfo and the UnityEngine.Rendering enums (engine stand-in): settings keep what is set, from Unity's new-scene defaults.
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
	public enum AmbientMode { Skybox = 0, Trilight = 1, Flat = 3, Custom = 4 }
	public enum DefaultReflectionMode { Skybox, Custom }
}

namespace UnityEngine
{
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
		public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
		public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
		public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
		/// <summary> Unity's ambientLight is the same colour as ambientSkyColor. </summary>
		public static Color ambientLight { get { return ambientSkyColor; } set { ambientSkyColor = value; } }
		public static float ambientIntensity { get; set; } = 1f;
		public static SphericalHarmonicsL2 ambientProbe { get; set; }
		public static Material skybox { get; set; } = new Material(Shader.Find("Skybox/Procedural")) { name = "Default-Skybox" };
		public static Light sun { get; set; }
		public static float haloStrength { get; set; } = 0.5f;
		public static float flareStrength { get; set; } = 1f;
		public static float flareFadeSpeed { get; set; } = 3f;
		public static int reflectionBounces { get; set; } = 1;
		public static float reflectionIntensity { get; set; } = 1f;
		public static DefaultReflectionMode defaultReflectionMode { get; set; } = DefaultReflectionMode.Skybox;
		public static int defaultReflectionResolution { get; set; } = 128;
		public static Cubemap customReflection { get; set; }
	}

	public static class QualitySettings
	{
		/// <summary> No renderer here takes a quality level. </summary>
		public static void SetQualityLevel(int index) { }
	}

	public static class SystemInfo
	{
		/// <summary> No graphics device is used here, which Unity names "Null Device". </summary>
		public static string graphicsDeviceName { get { return "Null Device"; } }
	}
}
