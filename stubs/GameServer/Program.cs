// Stand-in for the game's account and game server: `dotnet run --project stubs/GameServer -- 8765`
// listens on 127.0.0.1 at the given port (8765 when none is given) until it is stopped; the account
// ids given after the port sign in as GMs.
using System;
using System.Threading;

namespace GameServer
{
	internal static class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
			using var server = new StandInServer(port, args.Length > 1 ? args[1..] : new string[0]);
			server.Start();
			Console.WriteLine("Stand-in server listening on http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
