/*
 * Static helpers, exposed to Lua, that gzip-compress and decompress whole byte arrays in memory
 * with SharpZipLib.
 */
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using XLua;
using UnityEngine;


[LuaCallCSharp(XLua.GenFlag.No)]
public class GZip
{
    public static byte[] Compress(byte[] inputBytes)
    {
        using (MemoryStream outStream = new MemoryStream())
        {
            using (GZipOutputStream gzipStream = new GZipOutputStream(outStream))
            {
                gzipStream.Write(inputBytes, 0, inputBytes.Length);
                // Close writes the gzip trailer before the bytes are read out. ToArray still works
                // on the closed MemoryStream.
                gzipStream.Close();
                return outStream.ToArray();
            }
        }
    }

    public static byte[] Decompress(byte[] inputBytes)
    {
        using (GZipInputStream gzipStream = new GZipInputStream(new MemoryStream(inputBytes)))
        {
            MemoryStream outStream = new MemoryStream();
            int _size = 0;
            byte[] _buffer = new byte[4096];
            // Copies in 4096-byte chunks until Read returns 0.
            while ((_size = gzipStream.Read(_buffer, 0, _buffer.Length)) != 0)
            {
                outStream.Write(_buffer, 0, _size);
            }
            return outStream.ToArray();
        }
    }
}
