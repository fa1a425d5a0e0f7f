using DalvoDex.player.utils;
using DalvoDex.player.data;
using System.Xml.XPath;
using System.Windows.Forms;
using Quarivex.lib.log;

namespace DalvoDex.player
{
    /// <summary>
    /// コメント一覧更新デリゲート
    /// </summary>
    public delegate void CommentUpdateDelegate();

    /// <summary>
    /// 書き込み処理が必要
    /// </summary>
    public delegate void PostCommentInvoke();
    /// <summary>
    /// 書き込み結果。0=success,2=originCommentError,system=その他のエラー
    /// </summary>
    public delegate void PostCommentResult(int nRet);
}
