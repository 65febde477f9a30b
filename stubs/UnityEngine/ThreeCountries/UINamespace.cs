// Stand-in for the UnityEngine.UI namespace as MapTileManager.cs imports it (`using UnityEngine.UI;`, nothing
// of it used). An empty declaration; the UI stand-in's own types live in stubs/UnityEngine.UI.
namespace UnityEngine.UI
{
}
