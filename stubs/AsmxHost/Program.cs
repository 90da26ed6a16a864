// Stand-in for a web server (IIS): command line of AsmxServer.
using System;
using System.Threading;

namespace AsmxHost
{
	static class Program
	{
		/// <summary>
		/// AsmxHost.exe folder prefix: serves the folder on the prefix (e.g. http://127.0.0.1:8080/) until killed.
		/// </summary>
		static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.Error.WriteLine("usage: AsmxHost.exe <application folder> <prefix, e.g. http://127.0.0.1:8080/>");
				return 2;
			}
			using (var server = AsmxServer.Start(args[0], args[1]))
			{
				Console.WriteLine("Serving " + server.ApplicationFolder + " on " + server.Prefix);
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
