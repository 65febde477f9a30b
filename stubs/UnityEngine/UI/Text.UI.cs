// Stand-in for the text enums of UnityEngine that the generated xLua code registers (TextAlignment,
// HorizontalWrapMode, VerticalWrapMode) (Unity is not on this machine; README, "Stand-ins").
namespace UnityEngine
{
    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }
}
