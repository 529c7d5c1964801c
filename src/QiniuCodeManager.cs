// 存储服务器查询：文件是否存在、取图片
using System;
using System.Collections;
using CodeQiniu;
using UnityEngine;

namespace QiniuCode
{
	public static class QiniuCodeManager
	{
		public static bool IsFileExits(string key)
		{
			// Downloads the whole file and blocks until it is done. Any error, not only a missing
			// file, gives false.
			return string.IsNullOrEmpty(CodeQiniuManager.Fetch(CodeQiniuManager.host + key).error);
		}

		/// <summary> 取图片（相对路径在存储服务器上），取到后回调 </summary>
		public static void StartGetPicFromHttp(Action<Texture> action, string picPath)
		{
			// Runs on the NetProbably object, so the fetch stops if that object is deactivated or
			// destroyed.
			ASingletonObject<NetProbably>.Instance.StartCoroutine(GetPic(action, ASingletonObject<AddressData>.Instance.GetUrl(picPath)));
		}

		static IEnumerator GetPic(Action<Texture> action, string url)
		{
			WWW www = new WWW(url);
			yield return www;
			// On error the callback is never called.
			if (string.IsNullOrEmpty(www.error)) action(www.texture);
		}
	}
}
