using System.Web.Script.Serialization;

using Microsoft.Win32;
using DalvoDex.player.utils;
using DalvoDex.player.RealivePortalAPI.data;

namespace DalvoDex.player.data
{
    /// <summary>
    /// コメントのファイルの指定の種類
    /// </summary>
    public enum CommentFileType
    {
        nico
        , himawari
        , momo
        , nosub
    }
}
