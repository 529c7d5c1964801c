// Stand-in for UnityEngine.Rendering's SphericalHarmonicsL2 (engine stand-in): a plain value that src/ only copies.
namespace UnityEngine.Rendering
{
	public struct SphericalHarmonicsL2
	{
	}
}
