// Stand-in for UnityEngine's WWW and WWWForm (engine stand-in): WWW wraps a UnityWebRequest as Unity's does; only the members src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		UnityWebRequest uwr;
		AssetBundle bundle;
		Dictionary<string, string> headersRead;

		public WWW(string url) : this(UnityWebRequest.Get(url)) { }
		public WWW(string url, WWWForm form) : this(UnityWebRequest.Post(url, form)) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
			: this(WithHeaders(new UnityWebRequest(url, postData == null ? "GET" : "POST") { uploadData = postData, uploadType = "application/x-www-form-urlencoded", downloadHandler = new DownloadHandler() }, headers)) { }
		WWW(UnityWebRequest request) { uwr = request; uwr.SendWebRequest(); }
		static UnityWebRequest WithHeaders(UnityWebRequest request, Dictionary<string, string> headers)
		{
			foreach (KeyValuePair<string, string> h in headers) request.SetRequestHeader(h.Key, h.Value);
			return request;
		}
		/// <summary> As Unity's: UTF-8, a space as '+', null stays null. </summary>
		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		/// <summary> No cache is kept here: the bundle is fetched each time. </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(UnityWebRequestAssetBundle.GetAssetBundle(url)); }

		public bool isDone { get { return uwr.isDone; } }
		public override bool keepWaiting { get { return uwr != null && !uwr.isDone; } }
		/// <summary>
		/// Progress is only 0 until done and 1 after, unlike Unity, which reports the fraction
		/// downloaded.
		/// </summary>
		public float progress { get { return uwr.isDone ? 1f : 0f; } }
		/// <summary>
		/// Stays 0 until the request is done, unlike Unity, which counts the bytes as they arrive.
		/// </summary>
		public int bytesDownloaded { get { return uwr.isDone && !(uwr.downloadHandler is DownloadHandlerAssetBundle) ? uwr.downloadHandler.data.Length : 0; } }
		public string error
		{
			get
			{
				if (!uwr.isDone) return null;
				if (uwr.isNetworkError) return uwr.error;
				return uwr.responseCode >= 400 ? uwr.responseCode + " " + UnityWebRequest.StatusText(uwr.responseCode) : null;
			}
		}
		public Dictionary<string, string> responseHeaders
		{
			get
			{
				if (!isDone) return new Dictionary<string, string>();
				if (headersRead == null)
					headersRead = uwr.responseHeaders == null ? new Dictionary<string, string>()
						: new Dictionary<string, string>(uwr.responseHeaders) { ["STATUS"] = "HTTP/1.1 " + uwr.responseCode + " " + UnityWebRequest.StatusText(uwr.responseCode) };
				return headersRead;
			}
		}
		public byte[] bytes { get { return !WaitUntilDoneIfPossible() || uwr.isNetworkError ? new byte[0] : uwr.downloadHandler.data; } }
		public string text { get { return !WaitUntilDoneIfPossible() || uwr.isNetworkError ? "" : uwr.downloadHandler.text; } }
		public Texture2D texture
		{
			get
			{
				if (!WaitUntilDoneIfPossible()) return new Texture2D(2, 2);
				if (uwr.isNetworkError) return null;
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(uwr.downloadHandler.data);
				return t;
			}
		}
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && WaitUntilDoneIfPossible() && !uwr.isNetworkError)
					bundle = uwr.downloadHandler is DownloadHandlerAssetBundle h ? h.assetBundle : AssetBundle.LoadFromMemory(bytes);
				return bundle;
			}
		}
		public void Dispose() { uwr?.Dispose(); uwr = null; }

		// As Unity: a local file is waited for; a download read before it is done logs an error and gives nothing.
		bool WaitUntilDoneIfPossible()
		{
			if (uwr.isDone) return true;
			if (uwr.url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				SpinWait.SpinUntil(() => uwr.isDone);
				return true;
			}
			Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.\nYou need to yield the download or wait until isDone returns true.");
			return false;
		}
	}

	public class WWWForm
	{
		readonly List<(byte[] name, byte[] value)> fields = new List<(byte[], byte[])>();
		public void AddField(string fieldName, string value) { fields.Add((Encoding.UTF8.GetBytes(fieldName), Encoding.UTF8.GetBytes(value))); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" }; } }
		/// <summary> The fields url-encoded as name=value pairs joined by '&amp;'. </summary>
		public byte[] data
		{
			get
			{
				IEnumerable<byte[]> pairs = fields.Select(f => Encode(f.name).Concat(new[] { (byte)'=' }).Concat(Encode(f.value)).ToArray());
				return pairs.SelectMany((p, i) => i == 0 ? p : new[] { (byte)'&' }.Concat(p)).ToArray();
			}
		}
		static byte[] Encode(byte[] b) { return WebUtility.UrlEncodeToBytes(b, 0, b.Length); }
	}
}
