namespace DalvoDex.overlay.data
{
    /// <summary>
    /// NG情報のタイプ
    /// </summary>
    public enum NGInfoType
    {
        /// <summary>
        /// ID
        /// </summary>
        id
        /// <summary>
        /// コメント
        /// </summary>
        , comment
        /// <summary>
        /// コマンド
        /// </summary>
        , command
    }
}
