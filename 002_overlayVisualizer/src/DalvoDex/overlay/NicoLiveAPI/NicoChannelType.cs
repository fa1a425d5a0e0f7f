/*
 * Names the three channel categories a niconico live channel can belong to.
 */
using System.Windows.Forms;
using Quarivex.lib.log;
using DalvoDex.overlay.data;

namespace DalvoDex.overlay.NicoLiveAPI
{
    /// <summary>
    /// ニコニコチャンネルタイプ
    /// </summary>
    public enum NicoChannelType
    {
        tv
        , bs
        , radio
    }
}
