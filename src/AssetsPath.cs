// 资源包本地路径：资源相对路径对应的本地缓存文件
using UnityEngine;

namespace ToUpLoad.AssetBundle
{
	public class AssetsPath : ASingletonObject<AssetsPath>
	{
		public string Path(string path)
		{
			return System.IO.Path.Combine(Application.persistentDataPath, path);
		}
	}
}
