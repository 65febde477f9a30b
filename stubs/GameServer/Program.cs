// The stand-in game server's start (see GameServer.cs):
//   dotnet run --project stubs/GameServer -- [port | data folder]
// Without a port it listens on the port of the client's setting <data folder>/Resources/server.json
// (data folder: Assets), the address the game connects to.
using System;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string arg = args.Length > 0 ? args[0] : "Assets";
            if (!int.TryParse(arg, out int port))
            {
                string setting = Path.Combine(arg, "Resources", "server.json");
                if (!File.Exists(setting))
                {
                    Console.Error.WriteLine($"usage: GameServer [port | data folder]; no setting at {Path.GetFullPath(setting)}");
                    return 2;
                }
                using (var json = JsonDocument.Parse(File.ReadAllText(setting)))
                    port = json.RootElement.GetProperty("port").GetInt32();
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
