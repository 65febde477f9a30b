/*
 * Builds a reconnecting client on top of CSocket. Connection owns one socket at a time, forwards
 * its state events to onStateChanged after deciding whether to retry, and routes incoming packs
 * through PackPostMan, where a pending one-shot reply handler (TempReciver) for a command code
 * takes precedence over the persistent handlers registered for that code. Messages sent with
 * TryPost or TryRequest before the connection is verified are queued as SendPack entries and
 * replayed by ResendCacheMessages, which also marks the connection verified. Connection also
 * implements IEnumerator, so a coroutine can wait on ConnectAsync.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using System.Collections;
using System.Collections.Generic;

namespace Network
{
  /// <summary>
  /// One-shot reply handler with an optional weakly held owner and its creation time in Unix
  /// milliseconds, which is used for request timeouts.
  /// </summary>
  internal class TempReciver
  {
    Action<Pack> reciver;
    WeakReference<UnityEngine.Object> refObj;
    long time;

    public TempReciver(Action<Pack> call, UnityEngine.Object obj)
    {
      reciver = call;
      if (obj != null)
      {
        refObj = new WeakReference<UnityEngine.Object>(obj);
      }
      time = DateTimeOffset.Now.ToUnixTimeMilliseconds();
    }

    public void Invoke(Pack pack)
    {
      // The null check goes through UnityEngine.Object's equality, so a destroyed owner counts as
      // gone and the reply is dropped; a handler registered without an owner always runs.
      if (refObj == null || GetRefObj() != null)
        reciver?.Invoke(pack);
    }

    public UnityEngine.Object GetRefObj()
    {
      if (refObj != null)
      {
        refObj.TryGetTarget(out UnityEngine.Object ret);
        return ret;
      }
      return null;
    }

    public Action<Pack> GetReciver()
    {
      return reciver;
    }

    public bool isTimeout(int milSecond)
    {
      // Strictly greater: an entry exactly milSecond old still counts as pending.
      if (DateTimeOffset.Now.ToUnixTimeMilliseconds() - time > milSecond)
        return true;
      return false;
    }
  }

  public class PackPostMan
  {
    Dictionary<ushort, Action<Pack>> _recivers = new Dictionary<ushort, Action<Pack>>();
    Dictionary<ushort, TempReciver> _tempReciver = new Dictionary<ushort, TempReciver>();
    /// <summary>
    /// BitConverter uses the machine byte order, so on a little-endian machine mainCmd 0x01 and
    /// subCmd 0x02 give 0x0201.
    /// </summary>
    static private ushort GetKey(byte mainCmd, byte subCmd)
    {
      TmpBuffer[0] = mainCmd;
      TmpBuffer[1] = subCmd;
      return BitConverter.ToUInt16(TmpBuffer, 0);
    }

    /// <summary>
    /// Reports an entry as pending only while it is younger than timeout ms. A stale entry is
    /// dropped, so the handler of a new request takes its place.
    /// </summary>
    public bool RequestContain(ushort cmdID, int timeout)
    {
      if (_tempReciver.TryGetValue(cmdID, out TempReciver val))
      {
        if (!val.isTimeout(timeout)) return true;
        _tempReciver.Remove(cmdID);
      }

      return false;
    }

    public bool RequestRegist(ushort cmdID, Action<Pack> reciver, UnityEngine.Object refObj)
    {
      // Never overwrites a pending handler; Request calls RequestContain first, which clears a
      // stale one.
      bool regist = !_tempReciver.ContainsKey(cmdID);
      if (regist)
      {
        _tempReciver[cmdID] = new TempReciver(reciver, refObj);
      }
      return regist;
    }

    public void Regist(ushort cmdcode, Action<Pack> reciver)
    {
      if (_recivers.TryGetValue(cmdcode, out Action<Pack> entry))
      {
        // Removing before adding keeps a single copy of the same delegate and moves it to the end:
        // with A+B registered, registering B again yields A+B, not A+B+B.
        _recivers[cmdcode] = entry - reciver + reciver;
      }
      else
      {
        _recivers.Add(cmdcode, reciver);
      }
    }
    public void UnRegist(ushort cmdcode, Action<Pack> reciver)
    {
      if (_recivers.TryGetValue(cmdcode, out Action<Pack> entry))
      {
        // May leave a null value for the code; PostPack tolerates it through the null-conditional
        // invoke.
        _recivers[cmdcode] = entry - reciver;
      }
    }

    public void ClearTmp()
    {
      _tempReciver.Clear();
    }

    public void Reset()
    {
      _tempReciver.Clear();
      _recivers.Clear();
    }

    public void PostPack(Connection connection, Pack pack)
    {
      // A pending reply handler consumes the pack, and the persistent handlers for that code do
      // not see it. It is removed before it runs, so it may issue a new request for the same code.
      if (_tempReciver.TryGetValue(pack.CmdCode, out TempReciver temp))
      {
        _tempReciver.Remove(pack.CmdCode);
        temp?.Invoke(pack);
      }
      else
      {
        if (_recivers.TryGetValue(pack.CmdCode, out Action<Pack> call))
        {
          call?.Invoke(pack);
        }
      }
    }

    private static byte[] TmpBuffer = new byte[2];
  }


  /// <summary>
  /// Message queued while the connection is unverified, with its reply handler wrapped in a
  /// TempReciver when one was given.
  /// </summary>
  class SendPack
  {
    public ushort CmdCode { get; protected set; }
    public byte[] Packet { get; protected set; }
    public TempReciver reciver;

    public SendPack(ushort cmd, byte[] buffer)
    {
      this.CmdCode = cmd;
      this.Packet = buffer;
    }
  }


  public class Connection : IEnumerator
  {
    public string Address { get; protected set; }
    public short Port { get; protected set; }
    public int RetryCot { get; protected set; }
    public string LastError { get; protected set; }
    public bool HasVerify { get; protected set; }

    protected CSocket socket;

    protected PackPostMan _postMan = new PackPostMan();
    public Action<NetWorkState> onStateChanged;
    Action<int> _willRetry;

    public void Initialize(string address, short port, int retryCot = 1)
    {
      this.Address = address;
      this.Port = port;
      this.RetryCot = retryCot;
    }

    public void SetWillRetry(Action<int> willRetry)
    {
      _willRetry = willRetry;
    }

    virtual public CSocket createSocket()
    {
      CSocket socket = CSocket.createSocket();
      socket.HandleMessage = this._onMessage;
      socket.NetWorkStateChangedEvent = this._onStateChanged;
      return socket;
    }

    public void Connect()
    {
      ResetSocket();

      // Pending reply handlers are dropped, so a new request for the same code is not blocked by
      // one sent on the previous socket.
      _postMan.ClearTmp();

      if (!string.IsNullOrEmpty(Address) && Port > 0)
      {
        socket = createSocket();
        socket?.InitClient(Address, Port);
      }
      else
      {
        Debug.LogError(string.Format("[{0}] Connect Eror With->{1}:{2} !", this.GetType().Name, Address, Port));
      }
    }

    void ResetSocket()
    {
      if (socket != null)
      {
        // Handlers are detached before Disconnect, so the old socket's teardown cannot feed
        // _onStateChanged and trigger a retry.
        socket.HandleMessage = null;
        socket.NetWorkStateChangedEvent = null;
        socket.Disconnect();
      }
      socket = null;
      // Until ResendCacheMessages sets it again, TryPost and TryRequest queue their messages
      // instead of sending directly.
      HasVerify = false;
    }

    virtual public void Disconnect()
    {
      ResetSocket();

      resendPacks.Clear();
    }

    public void ClearAll()
    {
      this.onStateChanged = null;
      _postMan?.Reset();
    }

    public NetWorkState GetState()
    {
      if (socket != null)
      {
        return socket.NetState;
      }
      return NetWorkState.CLOSED;
    }

    public bool isConnected()
    {
      return (socket != null && (socket.NetState == NetWorkState.CONNECTED));
    }

    public NetWorkState State()
    {
      if (socket != null)
      {

        return socket.NetState;
      }
      return NetWorkState.CLOSED;
    }

    public bool Send(ushort cmd, byte[] buffer)
    {
      // Requires the CONNECTED state; otherwise returns false without queuing anything.
      return ((socket != null) && (socket.NetState == NetWorkState.CONNECTED)) && socket.send(cmd, buffer);
    }

    public bool Post(ushort cmd, byte[] buffer)
    {
      return Send(cmd, buffer);
    }

    public bool Request(ushort cmd, byte[] buffer, Action<Pack> reciver, UnityEngine.Object refObj = null, int timeout = 5000)
    {
      // While a reply for cmd is pending and younger than timeout ms, nothing is sent and false is
      // returned; the handler is registered only after a successful send.
      if (!_postMan.RequestContain(cmd, timeout))
      {
        bool flag = Send(cmd, buffer);

        if (flag && reciver != null)
        {
          _postMan.RequestRegist(cmd, reciver, refObj);
        }
        return flag;
      }
      return false;
    }

    void _addResend(ushort cmd, byte[] buffer, Action<Pack> reciver, UnityEngine.Object obj, bool bunique)
    {
      // With bunique set, a second queued message for the same code is dropped; TryRequest uses
      // this and TryPost does not.
      if (!bunique || resendPacks.Find(pack => pack.CmdCode == cmd) == null)
      {
        SendPack pack = new SendPack(cmd, buffer);
        pack.reciver = reciver != null ? new TempReciver(reciver, obj) : null;
        resendPacks.Add(pack);
      }
    }

    public void TryPost(ushort cmd, byte[] buffer)
    {
      if (!(HasVerify && Send(cmd, buffer)))
      {
        _addResend(cmd, buffer, null, null, false);
        // A connect is started only when none is in progress or established; when the socket is
        // connected but unverified, the message just waits in the queue.
        if (socket == null || (socket.NetState != NetWorkState.CONNECTING && socket.NetState != NetWorkState.CONNECTED))
        {
          Connect();
        }
      }
    }

    public void TryRequest(ushort cmd, byte[] buffer, Action<Pack> reciver, UnityEngine.Object refObj = null)
    {
      if (_postMan.RequestContain(cmd, 5000))
      {
        return;
      }

      if (HasVerify && Send(cmd, buffer))
      {
        if (reciver != null)
        {
          _postMan.RequestRegist(cmd, reciver, refObj);
        }
      }
      else
      {
        _addResend(cmd, buffer, reciver, refObj, true);
        if (socket == null || (socket.NetState != NetWorkState.CONNECTING && socket.NetState != NetWorkState.CONNECTED))
        {
          Connect();
        }
      }
    }
    public void Regist(ushort cmdCode, Action<Pack> reciver)
    {
      _postMan?.Regist(cmdCode, reciver);
    }
    public void UnRegist(ushort cmdCode, Action<Pack> reciver)
    {
      _postMan?.UnRegist(cmdCode, reciver);
    }

    public int RetryCounter { get; protected set; }
    public void ResetTryCot()
    {
      RetryCounter = 0;
    }

    public bool RetryConnected()
    {
      if (!isConnected())
      {
        this.RetryCounter++;
        // The counter is incremented before the check, so at most RetryCot - 1 retries happen:
        // with the default RetryCot of 1, the first failure gives 1 < 1, which is false, so there
        // is no retry.
        if (RetryCounter < RetryCot && Application.isPlaying)
        {
          _willRetry?.Invoke(RetryCounter);
          Connect();
          return true;
        }
      }
      return false;
    }

    List<SendPack> resendPacks = new List<SendPack>();
    public void ResendCacheMessages()
    {
      HasVerify = true;
      foreach (var pack in resendPacks)
      {
        // A queued request is replayed through its own TempReciver, which keeps its owner check: a reply
        // for an owner destroyed meanwhile is dropped.
        if (pack.reciver == null)
          Post(pack.CmdCode, pack.Packet);
        else
          Request(pack.CmdCode, pack.Packet, pack.reciver.Invoke, null, 5000);
        Debug.LogWarning(string.Format("[{0}] ResendCacheMessages: {1}, {2}", this.GetType().Name, pack.CmdCode, pack.Packet.Length));
      }
      // Each entry is tried once through Post or Request, both of which need CONNECTED, and the
      // queue is cleared whatever the send results were.
      resendPacks.Clear();
    }

    public bool CacheContainMessage(ushort cmd)
    {
      foreach (var pack in resendPacks)
      {
        if (pack.CmdCode == cmd)
          return true;
      }
      return false;
    }

    virtual protected void _onStateChanged(NetWorkState state)
    {
      // Only CONNECTED and CONNECTING are forwarded by default; other states such as CLOSED never
      // reach onStateChanged.
      bool invoke = state == NetWorkState.CONNECTED || state == NetWorkState.CONNECTING;
      switch (state)
      {
        case NetWorkState.CONNECTED:
          {
            RetryCounter = 0;
            break;
          }
        case NetWorkState.ERROR:
        case NetWorkState.TIMEOUT:
        case NetWorkState.DISCONNECTED:
          {
            // Read before RetryConnected, because Connect replaces the socket that holds this
            // error.
            LastError = socket != null ? socket.ErrorInfo : "nil socket";
            // A failure is forwarded only when no retry is started, and then only after Disconnect
            // has dropped the socket and the resend queue.
            invoke = !RetryConnected();
            if (invoke)
            {
              Disconnect();
            }
            break;
          }
      }

      if (invoke)
      {
        onStateChanged?.Invoke(state);
      }
    }
    virtual protected void _onMessage(Pack pack)
    {
      _postMan?.PostPack(this, pack);
    }


    #region for lua coroutine use
    [XLua.BlackList]
    public IEnumerator ConnectAsync()
    {
      Connect();
      return this;
    }
    public void Reset()
    {

    }
    [XLua.BlackList]
    public bool MoveNext()
    {
      // Finishes once the state reaches CONNECTED or any later failure state, or when Connect
      // made no socket, so a coroutine waiting on it also ends on error.
      if (socket == null || socket.NetState >= NetWorkState.CONNECTED)
      {
        return false;
      }

      return true;
    }
    [XLua.BlackList]
    public object Current
    {
      get { return null; }
    }
    #endregion
  }
}
