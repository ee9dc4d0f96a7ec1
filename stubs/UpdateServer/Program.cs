// Stand-in for the product's update web server (see UpdateWebServer): serves a folder of setups.
// UpdateServer.exe <setups folder> [--url http://127.0.0.1:5090/] [--rate bytes per second]
using System;
using System.Threading;

namespace UpdateServer
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length == 0 || args.Length % 2 == 0)
			{
				Console.Error.WriteLine("usage: UpdateServer.exe <setups folder> [--url http://127.0.0.1:5090/] [--rate bytes per second]");
				return 2;
			}
			string url = "http://127.0.0.1:5090/";
			int rate = 0;
			for (int i = 1; i < args.Length; i += 2)
			{
				if (args[i] == "--url")
					url = args[i + 1];
				else if (args[i] == "--rate")
					rate = int.Parse(args[i + 1]);
			}
			var server = new UpdateWebServer(args[0], url, rate);
			server.Start();
			Console.WriteLine($"Serving the setups in {args[0]} on {url}");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
