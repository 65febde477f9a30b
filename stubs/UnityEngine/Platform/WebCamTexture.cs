// Stand-in for UnityEngine.WebCamTexture and WebCamDevice (Unity is not on this machine, README,
// "Stand-ins"). There is no camera here: the device list is empty, and a texture made for a named device
// keeps its size and whether it plays; its pixels are black.
namespace UnityEngine
{
    public partial struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public partial class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices => new WebCamDevice[0];

        public string deviceName { get; set; }
        public bool isPlaying { get; private set; }

        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            this.deviceName = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        /// <summary>A block of blockWidth x blockHeight pixels, row by row.</summary>
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight) => new Color[blockWidth * blockHeight];
    }
}
