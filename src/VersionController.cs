// 版本控制：设计场景本地资源目录与缓存版本号
using UnityEngine;

public class VersionController : ASingletonObject<VersionController>
{
	/// <summary> 缓存版本号，改动后 WWW.LoadFromCacheOrDownload 重新下载 </summary>
	public int version = 1;

	public string persistentDataPath
	{
		get { return Application.persistentDataPath; }
	}
}
