using System.Xml.XPath;

using System.Web.Script.Serialization;
using System.Windows.Forms;

using Microsoft.Win32;

namespace DalvoDex.overlay.data
{
    /// <summary>
    /// 視聴履歴のタイプ
    /// </summary>
    public enum RealiveHistoryType
    {
        /// <summary>
        /// プレイヤー
        /// </summary>
        player
        /// <summary>
        /// オーバーレイ
        /// </summary>
        , overlay
    }
}
