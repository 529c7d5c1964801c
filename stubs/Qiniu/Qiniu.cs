// Stand-in for the Qiniu C# SDK (old Qiniu.IO API): upload tokens signed as the SDK signs them; UploadFile sends the file by HTTP PUT to the file host files.example/<key>, reached through the backend stand-in (UNITY_STANDIN_BACKEND).
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace Qiniu.Http
{
	public class HttpResult
	{
		public int Code;
		public string Text;

		public override string ToString() { return string.Format("code:{0}\ntext:{1}", Code, Text); }
	}
}

namespace Qiniu.Util
{
	public class Mac
	{
		public string AccessKey;
		public byte[] SecretKey;

		public Mac(string accessKey, string secretKey)
		{
			AccessKey = accessKey;
			SecretKey = Encoding.UTF8.GetBytes(secretKey);
		}
	}

	public static class Auth
	{
		static string UrlSafeBase64(byte[] data) { return Convert.ToBase64String(data).Replace('+', '-').Replace('/', '_'); }

		/// <summary> AccessKey:UrlSafeBase64(HMAC-SHA1(SecretKey, encodedPolicy)):encodedPolicy. </summary>
		public static string CreateUploadToken(Mac mac, string jsonBody)
		{
			string encoded = UrlSafeBase64(Encoding.UTF8.GetBytes(jsonBody));
			using (HMACSHA1 hmac = new HMACSHA1(mac.SecretKey))
			{
				return mac.AccessKey + ":" + UrlSafeBase64(hmac.ComputeHash(Encoding.UTF8.GetBytes(encoded))) + ":" + encoded;
			}
		}
	}
}

namespace Qiniu.IO.Model
{
	public class PutPolicy
	{
		public string Scope;
		public int Deadline;

		public void SetExpires(int expireInSeconds) { Deadline = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() + expireInSeconds; }

		public string ToJsonString() { return JsonMapper.ToJson(new { scope = Scope, deadline = Deadline }); }
	}
}

namespace Qiniu.IO
{
	using Qiniu.Http;

	public class UploadManager
	{
		const string FileHost = "files.example";
		static readonly HttpClient client = new HttpClient();

		public UploadManager(long putThreshold = 1048576, bool uploadFromCDN = false) { }

		/// <summary> Sends the file; the result is the host's answer ({"hash":...,"key":...}), code 200 on success. </summary>
		public HttpResult UploadFile(string localFile, string saveKey, string token)
		{
			string backend = Environment.GetEnvironmentVariable("UNITY_STANDIN_BACKEND");
			if (string.IsNullOrEmpty(backend)) return new HttpResult { Code = -1, Text = "UNITY_STANDIN_BACKEND is not set" };
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, backend.TrimEnd('/') + "/" + saveKey) { Content = new ByteArrayContent(File.ReadAllBytes(localFile)) };
				request.Headers.Host = FileHost;
				request.Headers.TryAddWithoutValidation("Authorization", "UpToken " + token);
				using (HttpResponseMessage response = client.Send(request))
				{
					return new HttpResult { Code = (int)response.StatusCode, Text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd() };
				}
			}
			catch (Exception e)
			{
				return new HttpResult { Code = -1, Text = e.Message };
			}
		}
	}
}

namespace Qiniu.RS
{
}

namespace Qiniu.RPC
{
}
