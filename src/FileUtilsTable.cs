// 文件工具：写文件时补建目录
using System.IO;

public static class FileUtilsTable
{
	public static void WriteAllBytes(string path, byte[] bytes)
	{
		// Creating the folder first keeps WriteAllBytes from failing on a missing directory. An
		// existing file is overwritten.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, bytes);
	}
}
