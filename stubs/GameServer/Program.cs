// The stand-in game server's start (see GameServer.cs): dotnet run --project stubs/GameServer -- [port]
// Without a port on the command line it takes the GAME_SERVER_PORT environment variable, else 7001.
using System;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        public const int DefaultPort = 7001;

        static int Main(string[] args)
        {
            int port = DefaultPort;
            string text = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(text) && !int.TryParse(text, out port))
            {
                Console.Error.WriteLine("usage: GameServer [port]");
                return 2;
            }
            var server = new StandInGameServer(port);
            server.Start();
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}
