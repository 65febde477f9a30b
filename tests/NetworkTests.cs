using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using GameServer;
using Network;
using UnityEngine;
using Xunit;

/// <summary>The stand-in game server on a free loopback port (Connection.Port is a short: at most 32767).</summary>
static class LoopbackServer
{
    /// <summary>
    /// Log = log.Enqueue gathers the server's log lines in a concurrent queue, because the socket
    /// threads write to it while the test thread reads it.
    /// </summary>
    public static StandInGameServer Start(ConcurrentQueue<string> log)
    {
        var random = new System.Random();
        // The loop has no bound of its own. Attempts 0 to 19 swallow a SocketException from a
        // taken port and try another port. The exception from attempt 20 fails the filter and
        // escapes, so there are 21 tries in all.
        for (int attempt = 0; ; attempt++)
        {
            // Next(20000, 32000) yields 20000 to 31999, which stays under 32767, so the tests'
            // (short) casts of the port never go negative.
            var server = new StandInGameServer(random.Next(20000, 32000)) { Log = log.Enqueue };
            try
            {
                server.Start();
                return server;
            }
            catch (SocketException) when (attempt < 20)
            {
            }
        }
    }

    /// <summary>A plain listener on a free loopback port that fits a short.</summary>
    public static TcpListener Listen()
    {
        var random = new System.Random();
        for (int attempt = 0; ; attempt++)
        {
            // Uses the same port range and the same 21-try rule as Start, with a listener that
            // takes no part in the game protocol.
            var listener = new TcpListener(IPAddress.Loopback, random.Next(20000, 32000));
            try
            {
                listener.Start();
                return listener;
            }
            catch (SocketException) when (attempt < 20)
            {
            }
        }
    }

    /// <summary>Runs frames (letting the socket threads work between them) until done() or a frame limit; on a
    /// loaded machine the frames go on for up to 10 s of real time, so that slow threads get their turn.</summary>
    public static bool Frames(Func<bool> done, int max = 300)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // The loop only stops when both limits are used up: at least max frames and at least 10 s.
        // A wait that never succeeds therefore always costs at least 10 s.
        for (int i = 0; i < max || clock.Elapsed.TotalSeconds < 10; i++)
        {
            // Done is checked before each frame, so a condition that is already true returns
            // without stepping.
            if (done()) return true;
            // The sleep lets the socket threads receive. The step at 1/30 s then runs a frame, and
            // callbacks are dispatched in that frame on the calling thread.
            Thread.Sleep(5);
            Engine.Step(1f / 30f);
        }
        // One last check after the final frame, so a result that arrived during that frame still
        // counts.
        return done();
    }

    /// <summary>Runs the given number of frames, letting the socket threads work between them.</summary>
    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Thread.Sleep(5);
            Engine.Step(1f / 30f);
        }
    }
}

/// <summary>
/// Tests that share a collection run one after another, which keeps them from stepping the shared
/// engine at the same time.
/// </summary>
[Collection("Engine")]
public class NetworkTests
{
    const ushort Echo = 77;

    [Fact]
    public void ConnectsLogsInAndDispatchesRepliesAndPushesOnTheMainThread()
    {
        Play.Start();
        // The test thread's id. It is compared later with the threads that ran every callback.
        int main = Thread.CurrentThread.ManagedThreadId;
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        var chat = ChatConnection.Instance();
        try
        {
            var states = new List<NetWorkState>();
            var threads = new List<int>();
            chat.onStateChanged = s => { states.Add(s); threads.Add(Thread.CurrentThread.ManagedThreadId); };
            chat.Initialize("127.0.0.1", (short)server.Port, 1);
            // ConnectAsync returns an enumerator. Frames keeps stepping until MoveNext reports
            // that it has finished.
            var connecting = chat.ConnectAsync();
            Assert.True(LoopbackServer.Frames(() => !connecting.MoveNext()));
            Assert.True(chat.isConnected());
            // The CONNECTED state is reported through a callback, so it can arrive a frame after
            // isConnected is already true.
            Assert.True(LoopbackServer.Frames(() => states.Contains(NetWorkState.CONNECTED)));

            // The token check's reply goes to the request's one-shot handler, not to a registered one.
            Pack login = null, registered = null;
            // A registered handler for the same code as the request. It stays unset because the
            // reply goes to the one-shot handler.
            chat.Regist(1001, p => registered = p);
            var req = new Login.CheckingTokenReq { Account = "1111", Token = "123", PlatformId = Login.PlatformIdType.Email };
            Assert.True(chat.Request(1001, req.ToByteArray(), p => { login = p; threads.Add(Thread.CurrentThread.ManagedThreadId); }));
            Assert.True(LoopbackServer.Frames(() => login != null));
            Assert.Null(registered);
            Assert.Equal(1001, login.CmdCode);
            Assert.Equal(0, login.RetCode);
            Assert.Contains(log, l => l.Contains("login account=1111 platform=Email"));

            // A frame round trip: payload and command code come back through the Transporter.
            var received = new List<Pack>();
            chat.Regist(Echo, p => received.Add(p));
            // Three bytes go out and come back unchanged as received[0].
            Assert.True(chat.Post(Echo, new byte[] { 1, 2, 3 }));
            Assert.True(LoopbackServer.Frames(() => received.Count == 1));
            // A push from the server with an empty body and return code 5 shows that RetCode is
            // carried separately from the payload.
            server.Push(Echo, new byte[0], 5);
            Assert.True(LoopbackServer.Frames(() => received.Count == 2));
            Assert.Equal(new byte[] { 1, 2, 3 }, received[0].Packet);
            Assert.Empty(received[1].Packet);
            Assert.Equal(5, received[1].RetCode);
            // Every state callback and the login reply ran on the test thread.
            Assert.All(threads, t => Assert.Equal(main, t));
        }
        finally
        {
            ChatConnection.ResetInstance();
            server.Stop();
        }
    }

    [Fact]
    public void FramesSplitAndCoalescedAcrossReadsAreReassembled()
    {
        Play.Start();
        var listener = LoopbackServer.Listen();
        var chat = ChatConnection.Instance();
        try
        {
            var packets = new List<byte[]>();
            // The handler is registered before the connection exists and still receives the
            // frames.
            chat.Regist(Echo, p => packets.Add(p.Packet));
            chat.Initialize("127.0.0.1", (short)((IPEndPoint)listener.LocalEndpoint).Port, 1);
            chat.Connect();
            var accepted = listener.AcceptTcpClientAsync();
            Assert.True(LoopbackServer.Frames(() => accepted.IsCompleted && chat.isConnected()));
            var stream = accepted.Result.GetStream();

            byte[] a = StandInGameServer.Frame(Echo, 0, new byte[] { 10 });
            byte[] b = StandInGameServer.Frame(Echo, 0, new byte[] { 20, 21 });
            byte[] c = StandInGameServer.Frame(Echo, 0, new byte[300]);
            // Frames a and b go out in one write, so a single read can hold both frames and the
            // reader has to split them.
            var both = new byte[a.Length + b.Length];
            a.CopyTo(both, 0);
            b.CopyTo(both, a.Length);
            stream.Write(both, 0, both.Length);
            // The third frame arrives in pieces: two bytes of its length, the rest of its head, its body.
            foreach (var (from, count) in new[] { (0, 2), (2, 11), (13, c.Length - 13) })
            {
                stream.Write(c, from, count);
                stream.Flush();
                // The 30 ms pause between pieces makes it likely that each piece lands in its own
                // read.
                Thread.Sleep(30);
            }
            Assert.True(LoopbackServer.Frames(() => packets.Count == 3));
            Assert.Equal(new byte[] { 10 }, packets[0]);
            Assert.Equal(new byte[] { 20, 21 }, packets[1]);
            // Only the length of the 300-byte body is checked, which is enough to show that the
            // pieces were rejoined.
            Assert.Equal(300, packets[2].Length);
            accepted.Result.Close();
        }
        finally
        {
            ChatConnection.ResetInstance();
            listener.Stop();
        }
    }

    [Fact]
    public void TryPostIsQueuedUntilResendCacheMessages()
    {
        Play.Start();
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        var chat = ChatConnection.Instance();
        try
        {
            var received = new List<Pack>();
            chat.Regist(Echo, p => received.Add(p));
            chat.Initialize("127.0.0.1", (short)server.Port, 1);
            // Not connected: the message waits and the connection starts by itself.
            chat.TryPost(Echo, new byte[] { 9 });
            // CacheContainMessage shows that the post was queued instead of being sent.
            Assert.True(chat.CacheContainMessage(Echo));
            // ClientCount confirms that the server accepted the connection TryPost started.
            Assert.True(LoopbackServer.Frames(() => chat.isConnected() && server.ClientCount == 1));
            // Connected but not yet verified: still waiting.
            chat.TryPost(Echo, new byte[] { 8 });
            // Ten frames pass with nothing delivered, showing that a connection alone does not
            // release the queue.
            LoopbackServer.Run(10);
            Assert.Empty(received);

            // The queue is sent in the order it was filled: 9, then 8.
            chat.ResendCacheMessages();
            Assert.True(LoopbackServer.Frames(() => received.Count == 2));
            // Resending empties the cache.
            Assert.False(chat.CacheContainMessage(Echo));
            Assert.Equal(new byte[] { 9 }, received[0].Packet);
            Assert.Equal(new byte[] { 8 }, received[1].Packet);
        }
        finally
        {
            ChatConnection.ResetInstance();
            server.Stop();
        }
    }

    [Fact]
    public void ChatHeartbeatPingsTheServerAndKeepsTheRepliesFromListeners()
    {
        Play.Start();
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        var chat = ChatConnection.Instance();
        try
        {
            var seen = new List<Pack>();
            // A listener on the ping code. It must stay empty, because ping replies are kept from
            // registered listeners.
            chat.Regist((ushort)GameCmd.CMDCODE.CMD_CODE_PING, p => seen.Add(p));
            chat.Initialize("127.0.0.1", (short)server.Port, 1);
            chat.Connect();
            Assert.True(LoopbackServer.Frames(() => chat.isConnected()));
            chat.StartSyncTime(1f);
            // Pings are counted from the server's log, since the client's listener never sees
            // them.
            Assert.True(LoopbackServer.Frames(() => CountPings(log) >= 2, 200));
            LoopbackServer.Run(5);
            Assert.Empty(seen);
        }
        finally
        {
            chat.Unschdule();
            ChatConnection.ResetInstance();
            server.Stop();
        }
    }

    /// <summary>
    /// Counts the server log lines that record a ping.
    /// </summary>
    static int CountPings(ConcurrentQueue<string> log)
    {
        int n = 0;
        foreach (var line in log) if (line.Contains("] ping ")) n++;
        return n;
    }

    [Fact]
    public void ReportsErrorWhenNothingListensAndDisconnectedWhenTheServerCloses()
    {
        Play.Start();
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        int port = server.Port;
        var chat = ChatConnection.Instance();
        try
        {
            var states = new List<NetWorkState>();
            chat.onStateChanged = s => states.Add(s);
            chat.Initialize("127.0.0.1", (short)port, 1);
            chat.Connect();
            Assert.True(LoopbackServer.Frames(() => states.Contains(NetWorkState.CONNECTED)));

            // When the server drops the client, a DISCONNECTED callback fires, GetState reads
            // CLOSED and Post returns false.
            server.CloseClients();
            Assert.True(LoopbackServer.Frames(() => states.Contains(NetWorkState.DISCONNECTED)));
            Assert.False(chat.isConnected());
            Assert.Equal(NetWorkState.CLOSED, chat.GetState());
            Assert.False(chat.Post(Echo, new byte[1]));

            // With nothing listening on the port, the next Connect reports ERROR and fills
            // LastError.
            server.Stop();
            states.Clear();
            chat.Connect();
            Assert.True(LoopbackServer.Frames(() => states.Contains(NetWorkState.ERROR)));
            Assert.False(string.IsNullOrEmpty(chat.LastError));
        }
        finally
        {
            ChatConnection.ResetInstance();
            server.Stop();
        }
    }

    [Fact]
    public void TimeSchedulerRepeatsDelaysAndRemoves()
    {
        Play.Start();
        var limited = new List<float>();
        var delayed = new List<float>();
        int endless = 0;
        // Interval 1 with count 3 fires at 1, 2 and 3 s of unscaled time, then stops. Count 0
        // repeats without end.
        var three = TimeScheduler.Schedule((n, dt) => limited.Add(Time.unscaledTime), 1f, 3);
        var forever = TimeScheduler.Schedule((n, dt) => endless++, 0.5f, 0);
        var once = TimeScheduler.Schedule((n, dt) => delayed.Add(Time.unscaledTime), 100f, 1);
        // Delay 2 with DelayCall moves the first call of the 100 s schedule to 2 s. Its count of 1
        // keeps it to that one call.
        once.Delay = 2;
        once.DelayCall = true;
        try
        {
            // Twenty steps of 0.25 s make 5 s. That gives the 0.5 s schedule 5 / 0.5 = 10 calls.
            for (int i = 0; i < 20; i++) Engine.Step(0.25f);
            Assert.Equal(new[] { 1f, 2f, 3f }, limited);
            Assert.Equal(new[] { 2f }, delayed);
            Assert.Equal(10, endless);

            TimeScheduler.RemoveSchedule(forever);
            // Removing null is expected to do nothing.
            TimeScheduler.RemoveSchedule(null);
            // Two more seconds: the removed schedule stays at 10, and the three-call schedule,
            // already used up, stays at 3.
            for (int i = 0; i < 8; i++) Engine.Step(0.25f);
            Assert.Equal(10, endless);
            Assert.Equal(3, limited.Count);
        }
        finally
        {
            // Removes the endless schedule even if an assertion failed first. When the test passes
            // it is removed twice, which must be tolerated.
            TimeScheduler.RemoveSchedule(forever);
        }
    }
}
