// 存储服务器文件工具：文件哈希、同步取文件、字节存盘
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

namespace CodeQiniu
{
	public static class CodeQiniuManager
	{
		public const string host = "https://storage.example/";

		/// <summary> 本地文件的哈希（SHA1 小写十六进制，同存储服务器上传时给的 hash） </summary>
		public static string GetFileHashLocal(string path)
		{
			return Hash(File.ReadAllBytes(path));
		}

		/// <summary> 存储服务器上 key 文件的哈希，取不到为 null </summary>
		public static string GetFileHash(string bucket, string key)
		{
			WWW www = Fetch(host + key);
			// A failed fetch gives null, never the hash of an error reply.
			return string.IsNullOrEmpty(www.error) ? Hash(www.bytes) : null;
		}

		public static void StartSaveCDNFileFromByte(string root, string folder, string fileName, byte[] bytes)
		{
			FileUtilsTable.WriteAllBytes(Path.Combine(root, folder, fileName), bytes);
		}

		/// <summary> 经 WWW 同步取一个地址，取完才返回 </summary>
		public static WWW Fetch(string url)
		{
			WWW www = new WWW(url);
			while (!www.isDone) Thread.Sleep(1);
			return www;
		}

		static string Hash(byte[] bytes)
		{
			// SHA-1 of the whole content as lowercase hex: always 40 characters.
			return Convert.ToHexString(SHA1.HashData(bytes)).ToLowerInvariant();
		}
	}
}
