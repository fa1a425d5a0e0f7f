using System.Xml.XPath;
using DalvoDex.player.data;

namespace DalvoDex.player.data
{
    /// <summary>
    /// コメントのシフトの方法
    /// </summary>
    public enum CommentShiftMode
    {
        /// <summary>
        /// シフトなし
        /// </summary>
        noShift
        /// <summary>
        /// 前番組のタイムシフト
        /// </summary>
        , prevShift
        /// <summary>
        /// 後番組のタイムシフト
        /// </summary>
        , backShift
        /// <summary>
        /// 時間を直接指定
        /// </summary>
        , setTime
    }
    
    /// <summary>
    /// コメントの読み込みモード
    /// </summary>
    public enum LoadCommentMode
    {
        /// <summary>
        /// ローカルファイルからコメント読み込み
        /// </summary>
        local
        /// <summary>
        /// リアライブポータル経由でコメントを読み込み
        /// </summary>
        , portal
    }
}
