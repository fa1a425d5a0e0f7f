namespace DalvoDex.overlay.data
{
    /// <summary>
    /// 自動で放送を選択するモード
    /// </summary>
    public enum AutoThreadSelectMode
    {
        /// <summary>
        /// 自動で放送を変更しない
        /// </summary>
        none
        /// <summary>
        /// 最新のレスの立っている放送を選択する
        /// </summary>
        , newest
        /// <summary>
        /// 最も古いレスの立っている放送を選択する
        /// </summary>
        , oldest
        /// <summary>
        /// 最も多くレスが立っている放送を選択する
        /// </summary>
        , most
        /// <summary>
        /// 最も少なくレスが立っている放送を選択する
        /// </summary>
        , fewest
    }
}
