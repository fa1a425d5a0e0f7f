/*
 * Selects which of the four comment file formats a comment file is read as.
 */
using System.Web.Script.Serialization;

using Microsoft.Win32;
using DalvoDex.player.utils;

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
