/*
 * Frames a TCP stream into packets using a four-byte length prefix followed by a body whose first
 * 11 bytes are decoded as a header. Receiving is a chain: receive posts BeginReceive into a shared
 * 1 MB buffer, endReceive feeds the bytes to processBytes, and only then posts the next receive,
 * so that buffer is never overwritten while being parsed. processBytes is a head/body state
 * machine that can resume across reads; each complete body goes to handleMessage, which offers it
 * to the thread handler first and otherwise wraps it in a Pack for the message callback. Any
 * exception in sending or receiving is reported through the disconnect callback, and close stops
 * callbacks that arrive later.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Runtime.InteropServices;
using XLua;

namespace Network
{
    class StateObject
    {
        /// <summary>
        /// 1 MB receive buffer, also used as the upper limit for one packet length.
        /// </summary>
        public const int BufferSize = 1 << 20;
        internal byte[] buffer = new byte[BufferSize];
    }

    public class Pack
    {
        /// <summary>
        /// Added to the length prefix to get the number of body bytes to read.
        /// </summary>
        public const int PKGLENGTH = 9;

        BigNetHeaderRet header;
        public byte Version { get { return header.ver; } }
        public ushort CmdCode { get { return header.cmdCode; } }
        public ushort RetCode { get { return header.retcode; } }
        public byte[] Packet { get; protected set; }

        public Pack(BigNetHeaderRet _header, byte[] _packet)
        {
            header = _header;
            Packet = _packet;
        }
    }

    [BlackList]
    public class Transporter
    {
        public const int HeadLength = 4;
        public bool NeedOrder;

        Socket socket;
        StateObject stateObject = new StateObject();
        TransportState transportState;

        /// <summary>
        /// Accumulates the four-byte length prefix, which may arrive split across several reads.
        /// </summary>
        byte[] headBuffer = new byte[HeadLength];

        /// <summary>
        /// Bytes already copied into headBuffer or buffer for the current state.
        /// </summary>
        int bufferOffset;
        int pkgLength;
        byte[] buffer;

        Action<Pack> _messageProcesser;
        Action<string> _onDisconnect;
        Func<UInt16, byte[],int, int,bool> _threadProcesser;

        public Transporter(
            Socket socket, Action<Pack> processer, Action<string> onDisconnect, Func<UInt16, Byte[],int, int, bool> thread)
        {
            this.socket = socket;
            _messageProcesser = processer;
            _onDisconnect = onDisconnect;
            _threadProcesser = thread;

            transportState = TransportState.readHead;

            // Byte swapping is done only on big-endian hosts.
            NeedOrder = !BitConverter.IsLittleEndian;
        }

        /// <summary>
        /// Copies a struct into a byte array by marshaling it through temporary unmanaged memory,
        /// which is freed before returning.
        /// </summary>
        public static Byte[] Serialize<T>(T s)
            where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] array = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(s, ptr, true);
            Marshal.Copy(ptr, array, 0, size);
            Marshal.FreeHGlobal(ptr);
            return array;
        }

        /// <summary>
        /// Reads a struct of type T out of the array starting at byte idx.
        /// </summary>
        public static T Deserialize<T>(byte[] array, int idx)
            where T : struct
        {
            return (T)Marshal.PtrToStructure(Marshal.UnsafeAddrOfPinnedArrayElement(array, idx), typeof(T));
        }

        private BigNetHeaderRet DeserializeRetHead(byte[] buffer)
        {
            BigNetHeaderRet head = Deserialize<BigNetHeaderRet>(buffer, 0);
            if (NeedOrder)
            {
                head.pktLen = (UInt32)IPAddress.NetworkToHostOrder((int)head.pktLen);
                head.connId = IPAddress.NetworkToHostOrder(head.connId);
                head.cmdCode = (UInt16)IPAddress.NetworkToHostOrder((int)head.cmdCode);
                head.retcode = (UInt16)IPAddress.NetworkToHostOrder((int)head.retcode);
            }
            return head;
        }

        private Byte[] SerializeHeader(BigNetHeader header)
        {
            if (NeedOrder)
            {
                header.pktLen = (UInt32)(IPAddress.HostToNetworkOrder((int)header.pktLen));
                header.connId = IPAddress.NetworkToHostOrder(header.connId);
                header.cmdCode = (UInt16)(IPAddress.NetworkToHostOrder((int)header.cmdCode));
            }

            return Serialize(header);
        }

        /// <summary>
        /// Reads four bytes in host byte order and swaps them only when NeedOrder is set.
        /// </summary>
        internal int ToUint32(byte[] buffer, int offset)
        {
            UInt32 result = BitConverter.ToUInt32(buffer, offset);
            if (!NeedOrder)
            {
                return (int)result;
            }

            return IPAddress.NetworkToHostOrder((int)result);
        }

        #region Public Method

        public void start()
        {
            receive();
        }

        /// <summary>
        /// Marks the transport closed and drops the callbacks; pending send and receive callbacks
        /// then return early.
        /// </summary>
        internal void close()
        {
            transportState = TransportState.closed;

            _messageProcesser = null;
            _onDisconnect = null;
            socket = null;
        }


        #endregion

        #region Send Methods

        /// <summary>
        /// Returns false only when closed or when buffer is null; an exception from BeginSend goes
        /// to _onDisconnect and true is still returned.
        /// </summary>
        public bool send(UInt16 cmd, byte[] buffer)
        {
            if (transportState == TransportState.closed || buffer == null)
            {
                return false;
            }
            BigNetHeader head = new BigNetHeader();
            head.pktLen = (UInt32)buffer.Length;
            head.cmdCode = cmd;
            head.ver = 0;
            head.pktSrc = 0;
            head.isCrypt = 0;
            head.connId = 0;

            // Allocates HeadLength + PKGLENGTH extra bytes (13) in front of the payload; the
            // serialized header is copied first and the payload directly after it.
            byte[] realBuffer = new byte[HeadLength + Pack.PKGLENGTH + buffer.Length];
            byte[] headBuffer = SerializeHeader(head);
            Array.Copy(headBuffer, 0, realBuffer, 0, headBuffer.Length);
            Array.Copy(buffer, 0, realBuffer, headBuffer.Length, buffer.Length);
            try
            {
                socket.BeginSend(realBuffer, 0, realBuffer.Length, SocketFlags.None, sendCallback, socket);
            }
            catch (Exception e)
            {
                if (_onDisconnect != null)
                    _onDisconnect(e.Message);
            }

            return true;
        }

        private void sendCallback(IAsyncResult asyncSend)
        {
            if (transportState == TransportState.closed)
            {
                return;
            }
            try
            {
                socket.EndSend(asyncSend);
            }
            catch (Exception e)
            {
                if (_onDisconnect != null)
                    _onDisconnect(e.Message);
            }
        }

        #endregion

        #region Receive Methods

        public void receive()
        {
            try
            {
                socket.BeginReceive(stateObject.buffer, 0, StateObject.BufferSize, SocketFlags.None, endReceive,
                    stateObject);
            }
            catch (Exception e)
            {
                if (_onDisconnect != null)
                    _onDisconnect(e.Message);
            }
        }

        private void endReceive(IAsyncResult asyncReceive)
        {
            if (transportState == TransportState.closed)
            {
                return;
            }

            StateObject state = (StateObject)asyncReceive.AsyncState;
            Socket s = this.socket;

            try
            {
                //End Receive
                int read = s.EndReceive(asyncReceive, out var err);

                // Zero or fewer bytes means the peer closed the connection; the throw sends that
                // through the catch to _onDisconnect.
                if (read <= 0)
                {
                    throw new Exception(String.Format("socket connection was disconnected: {0}", read));
                }

                if (read > 0)
                {
                    processBytes(state.buffer, read);
                }

                // The next receive is posted only after processing, since a handler may have
                // closed the transport.
                if (transportState != TransportState.closed)
                {
                    receive();
                }
            }
            catch (Exception e)
            {
                if (_onDisconnect != null)
                    _onDisconnect(e.Message);
            }
        }

        /// <summary>
        /// Example: from a fresh state, 6 bytes arrive; 4 complete the prefix, the body buffer is
        /// allocated, and the last 2 bytes start the body, with the rest expected in later calls.
        /// </summary>
        internal void processBytes(byte[] bytes, int length)
        {
            int i = 0, remaining = length;

            while (remaining > 0 && transportState != TransportState.closed)
            {
                if (transportState == TransportState.readHead)
                {
                    int needBytes = HeadLength - bufferOffset;
                    if (remaining >= needBytes)
                    {
                        Array.Copy(bytes, i, headBuffer, bufferOffset, needBytes);
                        i += needBytes;
                        // A prefix of 100 gives pkgLength 109; values below 0 or above 1 MB throw,
                        // and the exception reaches _onDisconnect through endReceive.
                        pkgLength = ToUint32(headBuffer, 0) + Pack.PKGLENGTH;
                        if (pkgLength < 0 || pkgLength > StateObject.BufferSize)
                        {
                            throw new Exception("解析包长度错误" + pkgLength);
                        }

                        remaining -= needBytes;
                        buffer = new byte[pkgLength];
                        bufferOffset = 0;
                        transportState = TransportState.readBody;
                    }
                    else
                    {
                        Array.Copy(bytes, i, headBuffer, bufferOffset, remaining);
                        bufferOffset += remaining;
                        break;
                    }
                }
                else if (transportState == TransportState.readBody)
                {
                    int needBytes = pkgLength - bufferOffset;
                    if (remaining >= needBytes)
                    {
                        Array.Copy(bytes, i, buffer, bufferOffset, needBytes);
                        i += needBytes;
                        // The message is handled before the state resets, so a new body buffer is
                        // allocated for each packet.
                        handleMessage(buffer);
                        bufferOffset = 0;
                        transportState = TransportState.readHead;
                        remaining -= needBytes;
                    }
                    else
                    {
                        Array.Copy(bytes, i, buffer, bufferOffset, remaining);
                        bufferOffset += remaining;
                        break;
                    }
                }
            }
        }

        private void handleMessage(byte[] buffer)
        {
            try
            {
                //Process Packet
                byte[] tmp = new byte[15];
                // Builds a 15-byte header image: four zero bytes where the prefix stood, then the
                // first 11 body bytes; pktLen is then replaced with pkgLength.
                Array.Copy(buffer, 0, tmp, HeadLength, 11);
                BigNetHeaderRet head = DeserializeRetHead(tmp);
                head.pktLen = (uint)pkgLength;

                // With pkgLength 109 the payload is the 98 bytes after the 11 header bytes.
                int length = buffer.Length - 11;
                // If the thread handler returns true the packet is finished here; otherwise the
                // payload is copied into a Pack and given to the message callback on the same
                // thread.
                if (_threadProcesser == null || !_threadProcesser(head.cmdCode, buffer, 11, length))
                {
                    byte[] packet = new byte[length];
                    Array.Copy(buffer, 11, packet, 0, packet.Length);
                    Pack pack = new Pack(head, packet);
                    _messageProcesser(pack);
                }
            }
            catch (Exception e)
            {
                if (_onDisconnect != null)
                    _onDisconnect(e.Message);
            }
        }
        #endregion
    }
}
