// 地址数据：本地资源目录与存储服务器地址
using System.IO;
using UnityEngine;

public class AddressData : ASingletonObject<AddressData>
{
	/// <summary> 本地资源根目录 </summary>
	public string streamingAssetsPath
	{
		get { return Application.streamingAssetsPath; }
	}

	/// <summary> 服务器相对路径（如 /key）转为存储服务器上的完整地址，完整地址原样返回 </summary>
	public string GetUrl(string path)
	{
		// Null, empty and full URLs come back unchanged; "/a/b" becomes the host plus "a/b".
		return string.IsNullOrEmpty(path) || path.Contains("://") ? path : "http://storage.example/" + path.TrimStart('/');
	}

	public void CreateDirectory(string path)
	{
		Directory.CreateDirectory(path);
	}
}
