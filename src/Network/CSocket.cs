/*
 * Wraps a TCP client socket: InitClient resolves the host, starts an asynchronous connect and
 * races it against a TimeoutSec wait, and on success hands the socket to a Transporter that
 * reports packs and disconnect reasons back here. State changes made through NetState raise
 * NetWorkStateChangedEvent only when the value differs, deferred until Awaiters.EndOfFrame
 * completes, and incoming packs are deferred the same way before HandleMessage runs. A failure at
 * any stage records ErrorInfo, moves the state to ERROR, TIMEOUT or DISCONNECTED and disposes the
 * transporter and socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using System.Threading.Tasks;

namespace Network
{
  public class CSocket : IDisposable
  {
    /// <summary>
    /// Socket创建计数器,用来统计整个工程里socket创建的次数
    /// </summary>
    private static int SocketCounter = 1;

    /// <summary>
    /// 连接超时时间
    /// </summary>
    public static int TimeoutSec = 8;

    public System.Action<NetWorkState> NetWorkStateChangedEvent;

    public System.Action<Pack> HandleMessage;

    /// <summary>
    /// 主线程里处理pack,需要返回true, false则表示放在主线程处理(不常用)
    /// </summary>
    [XLua.BlackList]
    public System.Func<ushort, byte[], int, int, bool> HandleMessageInThread;

    private NetWorkState _netWorkState = NetWorkState.CLOSED;

    private Socket socket;
    private Transporter transporter;

    /// <summary>
    /// socket状态
    /// </summary>
    public NetWorkState NetState
    {
      get { return _netWorkState; }
      protected set
      {
        if (_netWorkState != value)
        {
          _netWorkState = value;
          _dispatchEvent(_netWorkState);
        }
      }
    }

    /// <summary>
    /// 连接失败原因
    /// </summary>
    public string ErrorInfo = "";

    /// <summary>
    /// 静态工厂函数
    /// </summary>
    public static CSocket createSocket()
    {
      return new CSocket();
    }

    /// <summary>
    /// 构造函数，请用createSocket函数创建
    /// </summary>
    protected CSocket()
    {
      description = (SocketCounter++).ToString();
    }
    /// <summary>
    /// 析构函数
    /// </summary>
    ~CSocket()
    {
      Dispose(false);
    }

    /// <summary>
    /// 以客户端方式启动socket
    /// </summary>
    public void InitClient(string host, int port)
    {
      // Set through the field and invoked directly instead of through NetState, so CONNECTING
      // reaches the listener synchronously, even if the state was already CONNECTING.
      _netWorkState = NetWorkState.CONNECTING;
      NetWorkStateChangedEvent?.Invoke(_netWorkState);
      Connect(host, port);
    }

    /// <summary>
    /// IPv6 Support
    /// </summary>
    static async Task<bool> Ipv6Enable()
    {
      if (!Socket.OSSupportsIPv6) return false;
      var hostipAddresses = await Dns.GetHostAddressesAsync(Dns.GetHostName());
      foreach (var hostipAddress in hostipAddresses)
      {
        if (hostipAddress.AddressFamily == AddressFamily.InterNetworkV6)
        {
          if (!hostipAddress.IsIPv6LinkLocal)
            return true;
        }
      }
      return false;
    }

    async void Connect(string host, int port)
    {
      IPAddress ipAddress = null;
      if (!IPAddress.TryParse(host, out ipAddress))
      {
        try
        {
          bool supportsIpv6 = await Ipv6Enable();
          var addresses = await Dns.GetHostAddressesAsync(host);
          // The first qualifying address wins, so DNS order matters: for a result of [IPv4, IPv6]
          // on an IPv6-capable host, the IPv4 entry is picked because it comes first.
          foreach (var addr in addresses)
          {
            if (supportsIpv6 && addr.AddressFamily == AddressFamily.InterNetworkV6)
            {
              ipAddress = addr;
              break;
            }
            else if (addr.AddressFamily == AddressFamily.InterNetwork)
            {
              ipAddress = addr;
              break;
            }
          }
        }
        catch (Exception e)
        {
          this.ErrorInfo = e.Message;
          this.NetState = NetWorkState.ERROR;
          return;
        }
      }

      if (ipAddress == null)
      {
        this.ErrorInfo = "地址解析失败";
        this.NetState = NetWorkState.ERROR;
        return;
      }

      bool isTimeout = false;

      try
      {
        socket = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

        var remoteEndPoint = new IPEndPoint(ipAddress, port);

        socket.BeginConnect(remoteEndPoint, result => { ConnectionResult(result); }, socket);

        await Awaiters.Seconds(CSocket.TimeoutSec);

        // Still CONNECTING means the connect callback has not finished; the throw reuses the
        // shared catch with isTimeout set.
        if (this.NetState == NetWorkState.CONNECTING)
        {
          isTimeout = true;
          throw (new Exception("网络异常:" + CSocket.TimeoutSec));
        }
      }
      catch (Exception e)
      {
        this.ErrorInfo = e.Message;
        this.NetState = (isTimeout) ? (NetWorkState.TIMEOUT) : (NetWorkState.ERROR);

        // A late connect callback then lands in ConnectionResult's catch, which keeps TIMEOUT or
        // otherwise reports ERROR, and its own Dispose call returns early.
        Dispose(true);
      }
    }

    /// <summary>
    /// 在连接完成后执行,保持连接状态与sendpacket状态
    /// </summary>
    void ConnectionResult(IAsyncResult result)
    {
      try
      {
        // Relies on the declaration order of NetWorkState: TIMEOUT and any state declared after it
        // mean this attempt was already abandoned, so a late callback must not revive it.
        if (NetState >= NetWorkState.TIMEOUT)
        {
          throw new Exception("socket has been reset");
        }

        socket.EndConnect(result);

        transporter = new Transporter(socket, _handleMessage, _disconnect, HandleMessageInThread);

        // The transporter starts before CONNECTED is set, so listeners told of CONNECTED can send
        // at once.
        transporter?.start();

        NetState = NetWorkState.CONNECTED;
      }
      catch (Exception e)
      {
        this.ErrorInfo = e.Message;
        this.NetState = (this.NetState == NetWorkState.TIMEOUT) ? NetWorkState.TIMEOUT : NetWorkState.ERROR;

        Dispose(true);
      }
    }
    public bool send(ushort cmd, byte[] buffer)
    {
      return transporter != null && transporter.send(cmd, buffer);
    }

    //分发状态事件
    void _dispatchEvent(NetWorkState state)
    {
      _dispatchEventInMainThread(state);
    }

    /// <summary>
    /// The listener is read only after Awaiters.EndOfFrame completes, so clearing
    /// NetWorkStateChangedEvent also suppresses events that are already queued.
    /// </summary>
    async void _dispatchEventInMainThread(NetWorkState state)
    {
      await Awaiters.EndOfFrame;
      NetWorkStateChangedEvent?.Invoke(state);
    }

    // 透传消息，socket完成之后回调
    void _handleMessage(Pack pack)
    {
      _handleMessageInMainThread(pack);
    }

    async void _handleMessageInMainThread(Pack pack)
    {
      await Awaiters.EndOfFrame;
      try
      {
        HandleMessage?.Invoke(pack);
      }
      catch (Exception e)
      {
        UnityEngine.Debug.LogError(e);
      }
    }

    void _disconnect(string reason)
    {
      ErrorInfo = reason;

      NetState = NetWorkState.DISCONNECTED;

      Dispose(true);
    }

    private void io(IAsyncResult result)
    {
      ConnectionResult(result);
    }

    public void Disconnect()
    {
      NetWorkStateChangedEvent = null;
      HandleMessage = null;
      Dispose();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposed)
        return;
      // The finalizer path releases nothing and leaves disposed false.
      if (disposing)
      {
        transporter?.close();
        transporter = null;
        // Shutdown and Close are wrapped separately, so a socket that is null, unconnected or
        // already closed does not stop the rest of the cleanup.
        try
        {
          socket.Shutdown(SocketShutdown.Both);
        }
        catch
        {
        }
        try
        {
          socket.Close();
        }
        catch
        {
        }
        socket = null;
        disposed = true;
      }
    }

    private bool disposed = false;
    private string description;

    public override string ToString()
    {
      return description;
    }
  }
}
