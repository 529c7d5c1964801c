// Stand-in for AVPro Video's DisplayUGUI as this project extends it (a uGUI graphic that also opens and plays through its MediaPlayer).
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace RenderHeads.Media.AVProVideo
{
	public class DisplayUGUI : MaskableGraphic
	{
		public MediaPlayer _mediaPlayer;
		public Texture _defaultTexture;
		public ScaleMode _scaleMode = ScaleMode.ScaleToFit;
		public RawImage m_Image;
		public bool AudioMuted { get; set; }

		/// <summary> No frame is decoded, so what shows is the default texture, or white when there is none. </summary>
		public override Texture mainTexture { get { return _defaultTexture != null ? _defaultTexture : base.mainTexture; } }
		public Texture CurrentTexture { get { return mainTexture; } set { _defaultTexture = value; } }

		/// <summary> The player it shows, the object's own MediaPlayer (added when it has none) unless one was assigned. </summary>
		MediaPlayer Player { get { return _mediaPlayer != null ? _mediaPlayer : (_mediaPlayer = GetComponent<MediaPlayer>() ?? gameObject.AddComponent<MediaPlayer>()); } }
		/// <summary> Opens in the player; a picture (the covers and image sets the project shows here) is also fetched into the default texture. </summary>
		public void OpenVideoFromFile(MediaPlayer.FileLocation location, string path, bool autoPlay)
		{
			Player.OpenVideoFromFile(location, path, autoPlay);
			if (!Regex.IsMatch(path ?? "", @"\.(mp4|mov|m4v|avi|wmv|mkv|webm)$", RegexOptions.IgnoreCase)) picture = new WWW(path);
		}
		void Update()
		{
			if (picture == null || !picture.isDone) return;
			if (picture.error == null) _defaultTexture = picture.texture;
			picture = null;
		}
		WWW picture;
		public void Play() { Player.Play(); }
		public void CloseVideo() { if (_mediaPlayer != null) _mediaPlayer.CloseVideo(); }
	}
}
