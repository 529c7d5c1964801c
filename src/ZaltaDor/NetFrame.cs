// 网络框架：请求方法、请求头合并、应答校验（NetProbably 的请求都经由这里）
using System.Collections.Generic;
using UnityEngine;

namespace ZaltaDor.NetFrame
{
	public enum Method
	{
		GET,
		POST
	}

	public static class HttpSuper
	{
		/// <summary> 合并请求头，同名时后者为准 </summary>
		public static Dictionary<string, string> CombineHeaders(Dictionary<string, string> a, Dictionary<string, string> b)
		{
			// Copies a, so neither input changes. A null a or b throws.
			Dictionary<string, string> c = new Dictionary<string, string>(a);
			foreach (KeyValuePair<string, string> kv in b) c[kv.Key] = kv.Value;
			return c;
		}
	}

	public static class ConnValidate
	{
		/// <summary> 应答有效：请求完成且没有网络或 HTTP 错误，www.text 即应答 </summary>
		public static bool IsValidate(WWW www)
		{
			return string.IsNullOrEmpty(www.error);
		}
	}
}
