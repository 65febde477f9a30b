// Adds to the engine stand-in's TextMesh (Unity is not on this machine; README, "Stand-ins") the text that
// src/TimeCounter.cs writes. Plain state: nothing is drawn.
namespace UnityEngine
{
    public partial class TextMesh
    {
        public string text { get; set; }
    }
}
