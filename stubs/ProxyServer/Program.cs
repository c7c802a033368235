// Start of the stand-in for the Answers proxy server: ProxyServer.exe [port] (default 8411).
using System;
using System.Threading;

namespace ProxyServerStub
{
	public class Program
	{
		public static void Main(string[] args)
		{
			int nPort = args.Length > 0 ? int.Parse(args[0]) : 8411;

			AnswersServer server = new AnswersServer(nPort);
			server.Log = Console.Out;
			server.Start();
			Console.WriteLine("Answers proxy server stand-in listening on {0}", server.Address);

			Thread.Sleep(Timeout.Infinite);
		}
	}
}
