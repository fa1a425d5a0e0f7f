using Quarivex.lib.log;
using System.Windows.Forms;
using DalvoDex.overlay.NicoLiveAPI;

namespace DalvoDex.overlay.data
{
    /// <summary>
    /// Realiveのデータのタイプ
    /// </summary>
    public enum RealiveDataType{
        /// <summary>
        /// カテゴリ
        /// </summary>
        category
        /// <summary>
        /// 生放送
        /// </summary>
        ,realive
    }
}
