// 数据解析：应答 data 数组转列表、字符串 MD5
using System.Collections.Generic;
using System.Text;
using LitJson;

namespace ZaltaDor.DataFile
{
	public static class Analysis
	{
		/// <summary> 应答 {code,msg,data:[...]} 的 data 数组逐项转成 T </summary>
		public static List<T> GetPropList<T>(string json)
		{
			return JsonMapper.ToObject<List<T>>(JsonMapper.ToObject(json)["data"].ToJson());
		}
	}

	public static class MD5
	{
		/// <summary> UTF-8 字符串的 MD5，32 位小写十六进制 </summary>
		public static string GetStringValueMD5(string value)
		{
			return System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(value))).ToLowerInvariant();
		}
	}
}
