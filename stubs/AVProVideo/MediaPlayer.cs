// Stand-in for AVPro Video's MediaPlayer (RenderHeads.Media.AVProVideo): no decoding; opening records the file, playing advances the clock, events fire as AVPro fires them.
using System.IO;
using UnityEngine;
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
	public enum ErrorCode { None, LoadFailed, DecodeFailed }

	public class MediaPlayerEvent : UnityEventBase
	{
		public enum EventType { MetaDataReady, ReadyToPlay, Started, FirstFrameReady, FinishedPlaying, Closing, Error, Stalled, Unstalled, ResolutionChanged, StartedSeeking, FinishedSeeking, StartedBuffering, FinishedBuffering, PlaylistItemChanged, PlaylistFinished }
		public void AddListener(UnityAction<MediaPlayer, EventType, ErrorCode> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<MediaPlayer, EventType, ErrorCode> call) { listeners.Remove(call); }
		public void Invoke(MediaPlayer mp, EventType et, ErrorCode errorCode) { foreach (UnityAction<MediaPlayer, EventType, ErrorCode> a in listeners.ToArray()) a(mp, et, errorCode); }
	}

	public interface IMediaControl
	{
		bool CanPlay();
		bool IsPlaying();
		void Seek(float timeMs);
		float GetCurrentTimeMs();
	}

	public interface IMediaInfo
	{
		float GetDurationMs();
		int GetVideoWidth();
		int GetVideoHeight();
	}

	public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo
	{
		public enum FileLocation { AbsolutePathOrURL = 0, RelativeToStreamingAssetsFolder = 2 }

		/// <summary> Without decoding, a file's length and frame size are unknown: every video counts as 10 s of 1920x1080. </summary>
		const float NominalDurationMs = 10000f;
		const int NominalWidth = 1920, NominalHeight = 1080;

		public FileLocation m_VideoLocation = FileLocation.RelativeToStreamingAssetsFolder;
		public string m_VideoPath;
		public bool m_AutoStart = true;
		public bool m_Loop;
		MediaPlayerEvent m_events;
		bool opening, ready, playing, started;
		float timeMs;

		public IMediaControl Control { get { return this; } }
		public IMediaInfo Info { get { return this; } }
		public MediaPlayerEvent Events { get { return m_events ?? (m_events = new MediaPlayerEvent()); } }

		void Fire(MediaPlayerEvent.EventType et, ErrorCode code = ErrorCode.None) { m_events?.Invoke(this, et, code); }

		public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay = true)
		{
			CloseVideo();
			m_VideoLocation = location;
			m_VideoPath = path;
			m_AutoStart = autoPlay;
			opening = true;
			return true;
		}

		public void CloseVideo()
		{
			if (opening || ready) Fire(MediaPlayerEvent.EventType.Closing);
			opening = ready = playing = started = false;
			timeMs = 0f;
		}

		/// <summary> Before the video is ready, a play request waits for it, as AVPro queues it. </summary>
		public void Play()
		{
			if (!ready) { m_AutoStart = true; return; }
			playing = true;
			if (started) return;
			started = true;
			Fire(MediaPlayerEvent.EventType.Started);
			Fire(MediaPlayerEvent.EventType.FirstFrameReady);
		}
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
		public void Rewind(bool pause)
		{
			if (pause) Pause();
			timeMs = 0f;
		}

		void Update()
		{
			if (opening)
			{
				// A local file that is not there fails to load; a URL is not fetched, so it always opens.
				opening = false;
				string full = m_VideoLocation == FileLocation.RelativeToStreamingAssetsFolder ? Path.Combine(Application.streamingAssetsPath, m_VideoPath) : m_VideoPath;
				if (!full.Contains("://") && !File.Exists(full)) { Fire(MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed); return; }
				ready = true;
				Fire(MediaPlayerEvent.EventType.MetaDataReady);
				Fire(MediaPlayerEvent.EventType.ReadyToPlay);
				if (m_AutoStart) Play();
				return;
			}
			if (!playing) return;
			timeMs += Time.deltaTime * 1000f;
			if (timeMs < NominalDurationMs) return;
			if (m_Loop) { timeMs %= NominalDurationMs; return; }
			timeMs = NominalDurationMs;
			playing = false;
			Fire(MediaPlayerEvent.EventType.FinishedPlaying);
		}

		bool IMediaControl.CanPlay() { return ready; }
		bool IMediaControl.IsPlaying() { return playing; }
		void IMediaControl.Seek(float ms) { if (ready) timeMs = Mathf.Clamp(ms, 0f, NominalDurationMs); }
		float IMediaControl.GetCurrentTimeMs() { return timeMs; }
		float IMediaInfo.GetDurationMs() { return ready ? NominalDurationMs : 0f; }
		int IMediaInfo.GetVideoWidth() { return ready ? NominalWidth : 0; }
		int IMediaInfo.GetVideoHeight() { return ready ? NominalHeight : 0; }
	}
}
