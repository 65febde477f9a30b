/*
 * Option enums for a scroll view: whether a grid fixes its column or row count, the order in which
 * grid and list items are laid out, item corners, and snap progress from NoTargetSet through
 * SnapMoveFinish.
 */
namespace SuperScrollView
{
    public enum GridFixedType
    {
        ColumnCountFixed = 0,
        RowCountFixed = 1
    }

    public enum GridItemArrangeType
    {
        TopLeftToBottomRight = 0,
        BottomLeftToTopRight = 1,
        TopRightToBottomLeft = 2,
        BottomRightToTopLeft = 3
    }

    public enum ItemCornerEnum
    {
        LeftBottom = 0,
        LeftTop = 1,
        RightTop = 2,
        RightBottom = 3
    }

    public enum ListItemArrangeType
    {
        TopToBottom = 0,
        BottomToTop = 1,
        LeftToRight = 2,
        RightToLeft = 3
    }

    public enum SnapStatus
    {
        NoTargetSet = 0,
        TargetHasSet = 1,
        SnapMoving = 2,
        SnapMoveFinish = 3
    }
}
