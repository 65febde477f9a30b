// Stands in for the Texture2D constructor with a colour-space flag and UnityEngine.ImageConversion (Unity is
// not on this machine; README, "Stand-ins"). No image is decoded: LoadImage keeps the texture blank, sized
// from a PNG header when the bytes have one.
namespace UnityEngine
{
    public partial class Texture2D
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
            : this(width, height, textureFormat, mipChain) { }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data) => LoadImage(tex, data, false);
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                if (w > 0 && h > 0) tex.Resize(w, h);
            }
            return true;
        }
    }
}
