// The jobs that go through GameConnection: login and heartbeat with the server clock, TestNetwork,
// CalendarSch, TimeCounter and the disconnect on quit.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Google.Protobuf;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The xUnit collection runs these tests one at a time alongside any other "Engine" test, which
/// matters because they share the engine session and the single GameConnection.Instance.
/// </summary>
[Collection("Engine")]
public class NetworkGameTests
{
    /// <summary>
    /// Logs in against the loopback server and checks three things: the queued post is replayed, at
    /// least two heartbeats go out, and the clock values settle.
    /// </summary>
    [Fact]
    public void GameConnectionLogsInAndItsHeartbeatSetsTheServerClock()
    {
        Play.Start();
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        // The loopback server reports its clock 60000 ms behind the local one. The test therefore
        // expects ServerTimeDelta near +60000, and the ±1000 window absorbs the loopback delay.
        server.ClockOffsetMs = -60000;
        var game = GameConnection.Instance();
        try
        {
            game.Initialize("127.0.0.1", (short)server.Port, 1);
            // ConnectAsync hands back an enumerator. Frames keeps stepping until MoveNext returns
            // false, which means the connect routine has finished.
            var connecting = game.ConnectAsync();
            Assert.True(LoopbackServer.Frames(() => !connecting.MoveNext()));
            // As the game does after the token check: replay what waited for it and start the heartbeat.
            game.TryPost(77, new byte[] { 1 });
            // The handler below runs only when the reply to command 1001 arrives. The replay and
            // StartSyncTime therefore begin strictly after the login, so "cmd 77" can only reach
            // the server after it.
            bool loggedIn = false;
            var req = new Login.CheckingTokenReq { Account = "1111", Token = "123", PlatformId = Login.PlatformIdType.Email };
            Assert.True(game.Request(1001, req.ToByteArray(), p =>
            {
                loggedIn = true;
                game.ResendCacheMessages();
                game.StartSyncTime(1f);
            }));
            // The second argument gives Frames a larger bound of 200 than its default. Two logged
            // "] ping " lines need more than one heartbeat interval to appear.
            Assert.True(LoopbackServer.Frames(() => loggedIn && Count(log, "] ping ") >= 2, 200));
            Assert.Contains(log, l => l.Contains("cmd 77"));
            // The server runs a minute behind: the local clock is ahead by that much, less the one-way delay.
            Assert.InRange(game.ServerTimeDelta, 60000 - 1000, 60000 + 1000);
            Assert.InRange(game.NetDelay, 0, 1000);
            // This is the expected server time, the local Unix milliseconds minus the minute. For
            // example, a local 1,000,000 gives 940,000, and GetServerMillSeconds must land within
            // a second of it.
            long serverNow = DateTimeOffset.Now.ToUnixTimeMilliseconds() - 60000;
            Assert.InRange(game.GetServerMillSeconds(), serverNow - 1000, serverNow + 1000);
        }
        finally
        {
            // Dropping the singleton lets the next test build a fresh GameConnection instead of
            // inheriting this socket and its handlers.
            GameConnection.ResetInstance();
            server.Stop();
        }
    }

    /// <summary>
    /// Enumerating a ConcurrentQueue walks a snapshot, so lines the server thread appends during
    /// the loop are not counted in this pass.
    /// </summary>
    static int Count(ConcurrentQueue<string> log, string part)
    {
        int n = 0;
        foreach (var line in log) if (line.Contains(part)) n++;
        return n;
    }

    [Fact]
    public void TestNetworkConnectsAndLogsInOnClick()
    {
        // Play.Start returns the session's data folder. The prefab description is written beneath
        // it so Resources.Load can find it.
        string data = Play.Start();
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        var lines = new List<string>();
        Application.LogCallback onLog = (text, stack, type) => lines.Add(text);
        Application.logMessageReceived += onLog;
        try
        {
            // The scene's settings, as the inspector holds them: the server's address and the button.
            Directory.CreateDirectory(Path.Combine(data, "Resources"));
            // The JSON sets TestNetwork's ip and port fields to the loopback server and links
            // btn_Network to the child named Button.
            File.WriteAllText(Path.Combine(data, "Resources", "TestNetwork.prefab"),
                "{\"name\":\"TestNetwork\",\"components\":[{\"type\":\"TestNetwork\",\"fields\":{\"ip\":\"127.0.0.1\",\"port\":" + server.Port +
                ",\"btn_Network\":{\"ref\":\"Button\",\"type\":\"UnityEngine.UI.Button\"}}}],\"children\":[{\"name\":\"Button\",\"components\":[{\"type\":\"UnityEngine.UI.Button\"}]}]}");
            var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("TestNetwork"));
            // One frame is stepped before the click so the new component has run a frame before
            // onClick fires.
            Engine.Step();
            go.GetComponentInChildren<Button>().onClick.Invoke();
            // What TestNetwork adds: the click connects, and the token check's reply is logged with its code.
            Assert.True(LoopbackServer.Frames(() => lines.Contains("[TestNetwork] recive pack:1001 ret:0")));
        }
        finally
        {
            // Unsubscribing keeps later tests from adding engine log lines to this list.
            Application.logMessageReceived -= onLog;
            GameConnection.ResetInstance();
            server.Stop();
        }
    }

    // A request whose reply did not come within its timeout is sent again with a new handler: the late reply
    // goes to the new handler.
    [Fact]
    public void ARequestSentAgainAfterItsTimeoutGetsTheReply()
    {
        Play.Start();
        // Listen returns a bare TcpListener rather than the answering server. The test writes the
        // reply bytes itself, so it decides when the reply arrives.
        var listener = LoopbackServer.Listen();
        var game = GameConnection.Instance();
        try
        {
            game.Initialize("127.0.0.1", (short)((System.Net.IPEndPoint)listener.LocalEndpoint).Port, 1);
            game.Connect();
            var accepted = listener.AcceptTcpClientAsync();
            Assert.True(LoopbackServer.Frames(() => accepted.IsCompleted && game.isConnected()));
            string got = null;
            // The last argument sets a 50 ms timeout. The 100 ms sleep that follows makes sure
            // this first request has expired before the same command is sent again.
            Assert.True(game.Request(77, new byte[] { 1 }, p => got = "first", null, 50));
            Thread.Sleep(100);
            Assert.True(game.Request(77, new byte[] { 1 }, p => got = "second", null, 50));
            // The frame carries command 77 with code 0. It goes straight onto the accepted socket,
            // after both requests were sent.
            byte[] reply = GameServer.StandInGameServer.Frame(77, 0, new byte[] { 1 });
            accepted.Result.GetStream().Write(reply, 0, reply.Length);
            Assert.True(LoopbackServer.Frames(() => got != null));
            Assert.Equal("second", got);
            accepted.Result.Close();
        }
        finally
        {
            GameConnection.ResetInstance();
            listener.Stop();
        }
    }

    // A message posted before the login is replayed after it even when a request of the same command waits
    // with it. A replayed request whose owner was destroyed meanwhile is sent, but its handler stays silent.
    [Fact]
    public void APostQueuedBeforeTheLoginIsSentBesideARequestOfTheSameCommand()
    {
        Play.Start();
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        var game = GameConnection.Instance();
        try
        {
            game.Initialize("127.0.0.1", (short)server.Port, 1);
            Pack reply = null, late = null;
            // The owner is destroyed before the connection exists. Destroy takes effect only at
            // the end of a frame, so Run(1) steps one frame to finish it while the request for 78
            // is still queued.
            var owner = new GameObject("Owner");
            game.TryRequest(78, new byte[] { 3 }, p => late = p, owner);
            UnityEngine.Object.Destroy(owner);
            LoopbackServer.Run(1);
            game.TryRequest(77, new byte[] { 1 }, p => reply = p);
            game.TryPost(77, new byte[] { 2 });
            // No Connect call precedes this wait; the test expects the connection to come up after
            // the queued Try calls.
            Assert.True(LoopbackServer.Frames(() => game.isConnected()));
            game.ResendCacheMessages();
            // Two "cmd 77" lines show the request and the post both went out rather than one
            // replacing the other.
            Assert.True(LoopbackServer.Frames(() => reply != null && Count(log, "cmd 77") == 2));
            Assert.Single(log, l => l.Contains("cmd 78"));
            Assert.Null(late);
        }
        finally
        {
            GameConnection.ResetInstance();
            server.Stop();
        }
    }

    // Without an address there is nothing to connect to: ConnectAsync ends at once. The retry callback is told
    // of each retry of a connect that fails.
    [Fact]
    public void ConnectAsyncEndsWithoutAnAddressAndRetriesAreAnnounced()
    {
        Play.Start();
        var game = GameConnection.Instance();
        // The test takes a free port and then stops the listener, so the connect attempt below is
        // refused.
        var listener = LoopbackServer.Listen();
        short port = (short)((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        try
        {
            game.Initialize("", 0, 1);
            // The first MoveNext already returns false because there is no address.
            Assert.False(game.ConnectAsync().MoveNext());

            var retries = new List<int>();
            var states = new List<NetWorkState>();
            game.SetWillRetry(n => retries.Add(n));
            game.onStateChanged = s => states.Add(s);
            game.Initialize("127.0.0.1", port, 3);
            game.Connect();
            Assert.True(LoopbackServer.Frames(() => states.Contains(NetWorkState.ERROR) || states.Contains(NetWorkState.TIMEOUT)));
            // With 3 passed to Initialize, the test expects retries 1 and 2 to be announced before
            // the state turns to ERROR or TIMEOUT.
            Assert.Equal(new[] { 1, 2 }, retries);
        }
        finally
        {
            // Both callbacks are cleared before the reset so they cannot add to this test's lists
            // after it ends.
            game.SetWillRetry(null);
            game.onStateChanged = null;
            GameConnection.ResetInstance();
        }
    }

    [Fact]
    public void CalendarTriggersFireAtTheNextServerTimeOffset()
    {
        Play.Start();
        // Subtracting ServerTimeDelta from the local time gives the current server time.
        DateTime now = DateTime.Now.AddMilliseconds(-GameConnection.Instance().ServerTimeDelta);
        // The offset is the seconds since server midnight plus 3, which puts the daily trigger
        // about three seconds ahead; at 10:00:00 it would be 36003.
        int offset = (int)(now - now.Date).TotalSeconds + 3;
        int calls = 0;
        var day = CalendarSch.WhenDay(offset, (n, dt) => calls++, true);
        // The next weekday at offset 0 is the coming midnight, so its delay must fall between 1
        // and 86400 seconds.
        var week = CalendarSch.WhenWeak(((int)now.DayOfWeek + 1) % 7, 0, (n, dt) => { });
        try
        {
            Assert.InRange(day.Delay, 2, 4);
            Assert.InRange(week.Delay, 1, 86400);
            // Four steps of 0.5 s advance the clock by 2 s. The eight steps after the next check
            // advance it by 4 s more, which is past a delay of at most 4, so exactly one call is
            // expected.
            for (int i = 0; i < 4; i++) Engine.Step(0.5f);
            Assert.True(calls == 0 || day.Delay < 3);
            for (int i = 0; i < 8; i++) Engine.Step(0.5f);
            Assert.Equal(1, calls);
        }
        finally
        {
            // Both schedules are removed so they cannot fire during later tests.
            TimeScheduler.RemoveSchedule(day);
            TimeScheduler.RemoveSchedule(week);
        }
    }

    [Fact]
    public void TimeCounterCountsDownToZeroAndUpFromServerTime()
    {
        Play.Start();
        var go = new GameObject("counter");
        var text = go.AddComponent<Text>();
        var counter = go.AddComponent<TimeCounter>();
        bool done = false;
        counter.doneAction = () => done = true;
        counter.SetRemainSeconds(3);    // whole seconds stay whole
        Assert.Equal("03s", text.text);
        Assert.Equal(3, counter.TotalSeconds);
        // A remainder of 400 ms is shown as "01s", rounded up. The countdown then reaches "00s"
        // and runs doneAction.
        counter.SetRemainMilSeconds(400);
        Assert.Equal("01s", text.text);
        Assert.True(LoopbackServer.Frames(() => done, 100));
        Assert.Equal("00s", text.text);

        counter.countertype = TimeCounter.TimerType.MSECOND;
        counter.format = "{0}:{1:D2}";
        // Counting up from server time minus 125000 ms gives 125 s, which this format shows as 2
        // minutes and 05 seconds.
        counter.StartWith(GameConnection.Instance().GetServerMillSeconds() - 125000);
        Assert.Equal("2:05", text.text);
    }

    [Fact]
    public void QuittingDisconnectsTheGameConnection()
    {
        Play.Start();
        var log = new ConcurrentQueue<string>();
        var server = LoopbackServer.Start(log);
        var game = GameConnection.Instance();
        try
        {
            // ApplicationEx's non-public static RunOnStart is called through reflection. After it,
            // the test expects Engine.Shutdown to set isQuiting and close the connection.
            typeof(ApplicationEx).GetMethod("RunOnStart", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            game.Initialize("127.0.0.1", (short)server.Port, 1);
            game.Connect();
            Assert.True(LoopbackServer.Frames(() => game.isConnected() && server.ClientCount == 1));
            Engine.Shutdown();
            Assert.True(ApplicationEx.isQuiting);
            Assert.Equal(NetWorkState.CLOSED, game.GetState());
            // The client count only drops once the server thread notices the close, so the test
            // polls for up to 2 s and prints the server log if that fails.
            Assert.True(SpinWait.SpinUntil(() => server.ClientCount == 0, 2000), string.Join("\n", log));
        }
        finally
        {
            // isQuiting is static and stays set after Shutdown, so it is cleared here for the
            // tests that follow.
            ApplicationEx.isQuiting = false;
            GameConnection.ResetInstance();
            server.Stop();
        }
    }
}
