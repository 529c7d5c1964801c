// Stand-in for UnityEngine.Networking's UnityWebRequest and download handlers (engine stand-in): real HTTP through HttpClient, only the members src/ calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	/// <summary>
	/// Redirects are never followed here, whereas Unity's requests follow them by default.
	/// </summary>
	public class UnityWebRequest : IDisposable
	{
		// No proxy, no redirects, no cookie jar: nothing but the address chosen below is ever called.
		static readonly HttpClient client = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false, UseCookies = false });
		readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		internal readonly string url, method;
		internal byte[] uploadData;
		internal string uploadType;
		internal Dictionary<string, string> responseHeaders;

		internal UnityWebRequest(string url, string method)
		{
			this.url = url != null && Path.IsPathRooted(url) ? "file://" + url : url;
			this.method = method;
		}
		public DownloadHandler downloadHandler { get; internal set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get { return responseCode >= 400; } }
		public bool isDone { get { return done; } }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandler() }; }
		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			return new UnityWebRequest(uri, "POST") { downloadHandler = new DownloadHandler(), uploadData = formData.data, uploadType = formData.headers["Content-Type"] };
		}
		public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }
		public void Dispose() { cancel.Cancel(); }
		internal static string StatusText(long code) { return new HttpResponseMessage((HttpStatusCode)code).ReasonPhrase; }

		/// <summary>
		/// Nothing stops a second send here; Unity throws InvalidOperationException when a request
		/// is sent twice.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			Interlocked.Increment(ref HttpStandIn.Pending);
			Task.Run(Run);
			return new UnityWebRequestAsyncOperation { doneWhen = () => done };
		}
		async Task Run()
		{
			try
			{
				error = await Fetch();
				if (error == null && responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + StatusText(responseCode);
			}
			catch (Exception)
			{
				error = cancel.IsCancellationRequested ? "Request aborted" : "Cannot connect to destination host";
			}
			isNetworkError = error != null && responseCode < 400;
			done = true;
			Interlocked.Decrement(ref HttpStandIn.Pending);
		}
		// UNITY_STANDIN_BACKEND receives every host ending in ".example" (the original host goes in the Host header); only loopback is called.
		async Task<string> Fetch()
		{
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u)) return "Malformed URL";
			if (u.IsFile) return downloadHandler.Receive(await File.ReadAllBytesAsync(u.LocalPath, cancel.Token));
			if (u.Scheme != "http" && u.Scheme != "https") return "Unsupported Protocol";
			string backend = Environment.GetEnvironmentVariable("UNITY_STANDIN_BACKEND");
			Uri target = backend != null && u.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase) ? new Uri(backend.TrimEnd('/') + u.PathAndQuery) : u;
			if (!target.IsLoopback) return "Cannot resolve destination host";
			HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), target);
			request.Headers.Host = u.Authority;
			if (uploadData != null) request.Content = new ByteArrayContent(uploadData);
			if (uploadData != null && uploadType != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadType);
			foreach (KeyValuePair<string, string> h in requestHeaders)
				if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
				{
					request.Content.Headers.Remove(h.Key);
					request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
			{
				byte[] body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
				responseCode = (long)response.StatusCode;
				responseHeaders = response.Headers.Concat(response.Content.Headers).ToDictionary(h => h.Key, h => string.Join(", ", h.Value));
				string failed = downloadHandler.Receive(body);
				return responseCode < 400 ? failed : null;
			}
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class DownloadHandler
	{
		byte[] bytes = new byte[0];
		internal DownloadHandler() { }
		public virtual byte[] data { get { return bytes; } }
		public virtual string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary> Takes the reply body; returns an error text when the handler cannot use it. </summary>
		internal virtual string Receive(byte[] body) { bytes = body; return null; }
	}

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		Dictionary<string, byte[]> entries;
		AssetBundle bundle;
		public override byte[] data { get { throw new NotSupportedException("Raw data access is not supported for asset bundles"); } }
		public override string text { get { throw new NotSupportedException("String access is not supported for asset bundles"); } }
		public AssetBundle assetBundle { get { return bundle ?? (bundle = entries == null ? null : new AssetBundle(entries)); } }
		internal override string Receive(byte[] body)
		{
			entries = AssetBundle.ReadZip(body);
			return entries == null ? "Failed to decompress data for the AssetBundle" : null;
		}
		public static AssetBundle GetContent(UnityWebRequest www) { return ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle; }
	}

	public static class UnityWebRequestAssetBundle
	{
		public static UnityWebRequest GetAssetBundle(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle() }; }
	}
}
