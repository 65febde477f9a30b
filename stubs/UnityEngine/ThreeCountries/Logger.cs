// Stand-in for UnityEngine.Logger (Unity's ILogger implementation; Unity is not on this machine; README,
// "Stand-ins"). src names the type only (MapTileManager._logger and its wrap), so it has no members.
namespace UnityEngine
{
    public partial class Logger
    {
    }
}
