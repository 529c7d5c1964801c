// Stand-in for the TextureOps plugin: SaveImage writes the texture as JPEG for a .jpg/.jpeg path, else as PNG.
using System;
using System.IO;
using UnityEngine;

public static class TextureOps
{
	public static bool SaveImage(Texture2D sourceTex, string imagePath)
	{
		bool jpg = imagePath.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || imagePath.EndsWith(".jpeg", StringComparison.OrdinalIgnoreCase);
		File.WriteAllBytes(imagePath, jpg ? sourceTex.EncodeToJPG() : sourceTex.EncodeToPNG());
		return true;
	}
}
