using System;
using System.Text;

namespace ED
{
    /// <summary>
    /// The RC4 stream cipher, for Lua (XLuaGenToCSharp.cs, EDRC4Wrap). The key is the UTF-8 bytes of the
    /// key string. Encrypt and Decrypt each take a whole message from the start of the keystream, so the
    /// same instance decrypts what it encrypted; ReturnByte takes the running keystream one byte at a time
    /// and Reset starts it again from the key.
    /// </summary>
    public class RC4
    {
        private readonly byte[] key;
        private readonly byte[] s = new byte[256];
        private int i;
        private int j;

        public RC4(string key)
        {
            if (string.IsNullOrEmpty(key))
                throw new ArgumentException("RC4 needs a key", nameof(key));
            this.key = Encoding.UTF8.GetBytes(key);
            Reset();
        }

        /// <summary>Key scheduling: the state is set up again from the key and the stream restarts.</summary>
        public void Reset()
        {
            for (int n = 0; n < 256; n++)
                s[n] = (byte)n;
            int k = 0;
            for (int n = 0; n < 256; n++)
            {
                k = (k + s[n] + key[n % key.Length]) & 0xFF;
                Swap(n, k);
            }
            i = 0;
            j = 0;
        }

        /// <summary>One step of the keystream, XORed with b.</summary>
        public byte ReturnByte(byte b)
        {
            i = (i + 1) & 0xFF;
            j = (j + s[i]) & 0xFF;
            Swap(i, j);
            return (byte)(b ^ s[(s[i] + s[j]) & 0xFF]);
        }

        public byte[] Encrypt(byte[] data)
        {
            Reset();
            var result = new byte[data.Length];
            for (int n = 0; n < data.Length; n++)
                result[n] = ReturnByte(data[n]);
            return result;
        }

        /// <summary>RC4 is symmetric: decrypting is the same XOR with the same keystream.</summary>
        public byte[] Decrypt(byte[] data) => Encrypt(data);

        private void Swap(int a, int b)
        {
            byte t = s[a];
            s[a] = s[b];
            s[b] = t;
        }
    }
}
