// Stand-in for the FlyingText3D asset: text objects get a mesh named after their text (no glyph geometry) and the default material.
using UnityEngine;

public class FlyingText : MonoBehaviour
{
	public static int defaultFont;
	public static Material defaultMaterial;
	public static float defaultDepth = 0.25f;
	public static bool verticalLayout;

	public static GameObject GetObject(string text)
	{
		GameObject go = new GameObject("3D Text");
		go.AddComponent<MeshFilter>().mesh = new Mesh { name = text };
		go.AddComponent<MeshRenderer>().material = defaultMaterial;
		return go;
	}

	public static void UpdateObject(GameObject go, string text) { go.GetComponent<MeshFilter>().mesh = new Mesh { name = text }; }
}
