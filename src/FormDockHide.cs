namespace SYBELOR
{
    /// <summary>
    /// The values are implicit 0, 1 and 2, so inserting a member shifts every later value.
    /// </summary>
    public enum FormDockHideStatus
    {
        Hide,               //已经隐藏到屏幕边缘
        ReadyToHide,        //准备要隐藏起来
        ShowNormally        //正常显示， 停靠在边缘，但是鼠标移开之后并未隐藏起来
    }

    /// <summary>
    /// None means the form is not docked; there is no bottom edge option.
    /// </summary>
    public enum DockHideType
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 隐藏在顶部
        /// </summary>
        Top,
        /// <summary>
        /// 隐藏在左边
        /// </summary>
        Left,
        /// <summary>
        /// 隐藏在右边
        /// </summary>
        Right
    }
}
