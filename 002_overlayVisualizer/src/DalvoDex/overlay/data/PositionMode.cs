namespace DalvoDex.overlay.data
{
    /// <summary>
    /// 追随モード
    /// </summary>
    public enum PositionMode
    {
        /// <summary>
        /// 指定対象は枠の左上を基準に、右下を基準に指定できる。
        /// </summary>
        targetLeftTopRightBottom
        /// <summary>
        /// 指定対象は枠の左上を基準に、高さを0にして指定できる。
        /// </summary>
        , targetBothLeftTop
        /// <summary>
        /// 指定対象は枠の左下を基準に、高さを0にして指定できる。
        /// </summary>
        , targetBothRightBottom
        /// <summary>
        /// 指定対象は上部初期座標基準とし、高さを0にして指定できる。
        /// </summary>
        , targetTopFixed
        /// <summary>
        /// 指定対象は上部初期座標基準とし、高さを0にして指定できる。
        /// </summary>
        , targetBottomFixed
    }
}
