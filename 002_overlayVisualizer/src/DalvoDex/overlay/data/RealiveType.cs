namespace DalvoDex.overlay.data
{
    /// <summary>
    /// Realiveタイプ
    /// </summary>
    public enum RealiveType
    {
        /// <summary>
        /// 通常
        /// </summary>
        normal
        , tcnote
    }
}
