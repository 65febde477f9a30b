/*
 * Two byte-packed network header layouts with sequential fields. The return variant adds a ushort
 * retcode after cmdCode.
 */
using System.Runtime.InteropServices;

namespace Network
{
    /// <summary>
    /// Pack = 1 removes padding, so this header is 4+1+1+1+4+2 = 13 bytes and the return header is
    /// 15.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BigNetHeader
    {
        public uint pktLen;
        public byte ver;
        public byte pktSrc;
        public byte isCrypt;
        public int connId;
        public ushort cmdCode;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BigNetHeaderRet
    {
        public uint pktLen;
        public byte ver;
        public byte pktSrc;
        public byte isCrypt;
        public int connId;
        public ushort cmdCode;
        public ushort retcode;
    };
}
