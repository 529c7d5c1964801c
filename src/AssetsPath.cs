// 资源包本地路径：资源相对路径对应的本地缓存文件（所在目录随之建好）
using UnityEngine;

namespace ToUpLoad.AssetBundle
{
	public class AssetsPath : ASingletonObject<AssetsPath>
	{
		public string Path(string path)
		{
			string p = System.IO.Path.Combine(Application.persistentDataPath, path);
			// Creates the parent folder, so the caller can write to the path straight away.
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(p));
			return p;
		}
	}
}
