// Stands in for the game server, which is not part of this repository; README, "Stand-ins".
// It speaks the frame format of src/Network (Transporter.cs) on the
// loopback address and answers what the client needs to go on: the token check (command 1001),
// the ping (GameCmd.CMDCODE.CMD_CODE_PING) and, for any other command, the request's own payload
// on the same command code. It keeps every connection open until the client or Stop() closes it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;

namespace GameServer
{
    public class StandInGameServer
    {
        /// <summary>Command code of the login token check (TestNetwork.cs sends it).</summary>
        public const ushort CheckingTokenCmd = 1001;
        /// <summary>Client header: pktLen u32, ver, pktSrc, isCrypt, connId i32, cmdCode u16.</summary>
        public const int ClientHeaderLength = 13;

        readonly TcpListener listener;
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly CancellationTokenSource stop = new CancellationTokenSource();
        Task acceptLoop;

        /// <summary>Milliseconds added to this machine's clock for the server time the ping reply carries.</summary>
        public long ClockOffsetMs;

        /// <summary>Where log lines go (the console by default).</summary>
        public Action<string> Log = line => Console.WriteLine(line);

        public StandInGameServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>The port listened on (the one the system chose when 0 was given).</summary>
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public int ClientCount { get { lock (clients) return clients.Count; } }

        public void Start()
        {
            listener.Start();
            Log($"[GameServer] listening on 127.0.0.1:{Port}");
            // Its work runs on the thread pool, whatever context the caller (a game's main thread) has.
            acceptLoop = Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            stop.Cancel();
            listener.Stop();
            CloseClients();
        }

        /// <summary>Closes every client connection and keeps listening.</summary>
        public void CloseClients()
        {
            lock (clients)
            {
                foreach (var c in clients) c.Close();
                clients.Clear();
            }
        }

        /// <summary>Sends a message of the server's own accord to every connected client.</summary>
        public void Push(ushort cmd, byte[] payload, ushort retcode = 0)
        {
            TcpClient[] all;
            lock (clients) all = clients.ToArray();
            foreach (var c in all) Send(c, cmd, retcode, payload);
        }

        async Task AcceptLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                lock (clients) clients.Add(client);
                Log($"[GameServer] client connected from {client.Client.RemoteEndPoint}");
                _ = Serve(client);
            }
        }

        async Task Serve(TcpClient client)
        {
            var stream = client.GetStream();
            var head = new byte[ClientHeaderLength];
            try
            {
                while (!stop.IsCancellationRequested)
                {
                    if (!await ReadExactly(stream, head).ConfigureAwait(false)) break;
                    uint length = BitConverter.ToUInt32(head, 0);
                    ushort cmd = BitConverter.ToUInt16(head, 11);
                    if (length > 1 << 20) throw new InvalidDataException("frame too long: " + length);
                    var payload = new byte[length];
                    if (!await ReadExactly(stream, payload).ConfigureAwait(false)) break;
                    Answer(client, cmd, payload);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidDataException || e is InvalidProtocolBufferException)
            {
                Log("[GameServer] " + e.Message);
            }
            lock (clients) clients.Remove(client);
            client.Close();
            Log("[GameServer] client gone");
        }

        void Answer(TcpClient client, ushort cmd, byte[] payload)
        {
            if (cmd == CheckingTokenCmd)
            {
                var req = Login.CheckingTokenReq.Parser.ParseFrom(payload);
                Log($"[GameServer] login account={req.Account} platform={req.PlatformId}");
                Send(client, cmd, 0, new Login.CheckingTokenRes().ToByteArray());
            }
            else if (cmd == (ushort)GameCmd.CMDCODE.CMD_CODE_PING)
            {
                var ping = Heartbeat.ping_req.Parser.ParseFrom(payload);
                var pong = new Heartbeat.ping_res
                {
                    ClientTimestamp = ping.ClientTimestamp,
                    ServerMsec = DateTimeOffset.Now.ToUnixTimeMilliseconds() + ClockOffsetMs,
                };
                Log($"[GameServer] ping {ping.ClientTimestamp} -> server time {pong.ServerMsec}");
                Send(client, cmd, 0, pong.ToByteArray());
            }
            else
            {
                Log($"[GameServer] cmd {cmd}: {payload.Length} bytes echoed");
                Send(client, cmd, 0, payload);
            }
        }

        /// <summary>
        /// Server header: pktLen u32 = payload + 2, ver, pktSrc, isCrypt, connId i32, cmdCode u16,
        /// retcode u16, then the payload. Little-endian, as the client reads it.
        /// </summary>
        public static byte[] Frame(ushort cmd, ushort retcode, byte[] payload)
        {
            var frame = new byte[15 + payload.Length];
            BitConverter.TryWriteBytes(new Span<byte>(frame, 0, 4), (uint)(payload.Length + 2));
            BitConverter.TryWriteBytes(new Span<byte>(frame, 11, 2), cmd);
            BitConverter.TryWriteBytes(new Span<byte>(frame, 13, 2), retcode);
            Array.Copy(payload, 0, frame, 15, payload.Length);
            return frame;
        }

        void Send(TcpClient client, ushort cmd, ushort retcode, byte[] payload)
        {
            var frame = Frame(cmd, retcode, payload);
            try
            {
                lock (client) client.GetStream().Write(frame, 0, frame.Length);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                Log("[GameServer] send failed: " + e.Message);
            }
        }

        static async Task<bool> ReadExactly(NetworkStream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = await stream.ReadAsync(buffer, read, buffer.Length - read).ConfigureAwait(false);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }
    }
}
