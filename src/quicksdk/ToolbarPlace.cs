namespace quicksdk
{
    /**
     * 工具栏的位置
     */
    public enum ToolbarPlace : int
    {
        /**
         * 左上角
         */
        QUICK_SDK_TOOLBAR_TOP_LEFT = 1,
        /**
         * 右上角
         */
        QUICK_SDK_TOOLBAR_TOP_RIGHT = 2,
        /**
         * 左中间
         */
        QUICK_SDK_TOOLBAR_MID_LEFT = 3,
        /**
         * 右中间
         */
        QUICK_SDK_TOOLBAR_MID_RIGHT = 4,
        /**
         * 左下角
         */
        QUICK_SDK_TOOLBAR_BOT_LEFT = 5,
        /**
         * 右下角
         */
        QUICK_SDK_TOOLBAR_BOT_RIGHT = 6,
    }
}
