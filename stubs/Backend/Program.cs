// Stand-in backend's entry point: runs the server on 127.0.0.1 until the process is killed.
using System;
using System.Threading;

namespace Backend
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = 0;
			string dataFile = null, filesDir = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[i + 1]); break;
					case "--data": dataFile = args[i + 1]; break;
					case "--files": filesDir = args[i + 1]; break;
				}
			}
			Server s = Server.Start(port, dataFile, filesDir);
			Console.WriteLine($"[backend] listening on 127.0.0.1:{s.Port}, files in {s.FilesDir}");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
