// Stand-in for UnityEngine.Video.VideoPlayer (Unity is not on this machine, README, "Stand-ins"). No video
// is decoded or shown; the player keeps the URL it is given, and Play starts nothing.
namespace UnityEngine.Video
{
    public partial class VideoPlayer : Behaviour
    {
        public string url { get; set; }

        public void Play() { }
    }
}
