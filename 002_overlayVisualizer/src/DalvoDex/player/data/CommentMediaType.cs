namespace DalvoDex.player.data
{
    /// <summary>
    /// コメントのメディアタイプ
    /// </summary>
    public enum CommentMediaType
    {
        /// <summary>
        /// URLからコメント取得
        /// </summary>
        commentUrl
        /// <summary>
        /// Realive視聴履歴を使用
        /// </summary>
        , realiveHistory
        /// <summary>
        /// ローカルファイルを使用
        /// </summary>
        , localFile
    }
}
