namespace libx
{
    // 资源加载状态
    public enum LoadState
    {
        /// <summary>
        /// Init is the default value of a new state.
        /// </summary>
        Init,        // 初始阶段
        Loading,     // 正在加载中    
        Error,       // 加载错误
        Loaded,      // 加载完成
        Unload,      // 已卸载

    }

}
