// Stand-in for ZXing.Net's Unity binding (zxing.unity.dll, not served by NuGet): a BarcodeReader that decodes Unity
// Color32 pixels, handing the work to the ZXing.Net package.
using UnityEngine;

namespace ZXing
{
	public class BarcodeReader : BarcodeReaderGeneric
	{
		/// <summary> Unity's pixels run from the bottom row up; ZXing reads from the top. </summary>
		public Result Decode(Color32[] colors, int width, int height)
		{
			byte[] rgb = new byte[width * height * 3];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++)
				{
					Color32 c = colors[(height - 1 - y) * width + x];
					int i = (y * width + x) * 3;
					rgb[i] = c.r; rgb[i + 1] = c.g; rgb[i + 2] = c.b;
				}
			return Decode(new RGBLuminanceSource(rgb, width, height, RGBLuminanceSource.BitmapFormat.RGB24));
		}
	}
}
