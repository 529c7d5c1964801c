// Stand-in for UnityEngine's WebCamTexture and WebCamDevice (engine stand-in): the camera's picture is the image file named by UNITY_STANDIN_CAMERA.
using System;
using System.IO;

namespace UnityEngine
{
	public struct WebCamDevice
	{
		public string name { get; internal set; }
	}

	public class WebCamTexture : Texture
	{
		Texture2D frame;
		public WebCamTexture(int requestedWidth, int requestedHeight) { width = height = 16; }
		/// <summary>
		/// Always one device here; Unity lists the machine's actual cameras.
		/// </summary>
		public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "Camera" } }; } }
		public string deviceName { get; set; }
		public bool isPlaying { get; private set; }
		public void Play()
		{
			string file = Environment.GetEnvironmentVariable("UNITY_STANDIN_CAMERA");
			if (!string.IsNullOrEmpty(file) && File.Exists(file))
			{
				frame = new Texture2D(2, 2);
				frame.LoadImage(File.ReadAllBytes(file));
				width = frame.width;
				height = frame.height;
			}
			isPlaying = true;
		}
		public void Stop() { isPlaying = false; }
		public Color32[] GetPixels32() { return frame != null ? frame.GetPixels32() : new Color32[width * height]; }
	}
}
