using System.IO;

namespace libx {
    /// <summary>
    /// The read stream a bundle is loaded from (AssetBundle.LoadFromStream); it stays open while the bundle
    /// lives and BundleRequest.Unload disposes it. The bytes are read as they are on disk.
    /// </summary>
    public class ABStream : FileStream {
        public ABStream(string path) : base(path, FileMode.Open, FileAccess.Read, FileShare.Read) {
        }
    }
}
