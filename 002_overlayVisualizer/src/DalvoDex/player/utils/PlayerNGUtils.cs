/*
 * Decides whether a comment is NG by checking the favorite's NG list first and then the options'
 * list, stopping at the first match. Each entry is tested against the comment text, the user ID or
 * the mail, by regular expression or by substring.
 */
using System.Text.RegularExpressions;
using DalvoDex.overlay.data;
using DalvoDex.player.core;
using DalvoDex.player.data;

namespace DalvoDex.player.utils
{
    /// <summary>
    /// プレイヤーのNGチェック（お気に入りのNGリストとオプションの共通NGリスト）
    /// </summary>
    public static class PlayerNGUtils
    {
        public static bool ngCheck(FavoriteInfo favoriteInfo, OptionInfo optionInfo, nicoComment comment)
        {
            if (favoriteInfo != null && favoriteInfo.ngList != null && ngCheck(favoriteInfo.ngList, comment))
            {
                return true;
            }
            // A null favorite, options object or list is skipped, not treated as an error.
            return optionInfo != null && optionInfo.ngList != null && ngCheck(optionInfo.ngList, comment);
        }

        private static bool ngCheck(NGInfoList ngList, nicoComment comment)
        {
            foreach (NGInfo ngInfo in ngList.itemlist)
            {
                // An empty text would match every target as a substring, so it is skipped.
                if (ngInfo.text == null || ngInfo.text.Length == 0)
                {
                    continue;
                }

                string target = null;
                // An ngType other than these three leaves target null and the entry is skipped.
                switch (ngInfo.ngType)
                {
                    case NGInfoType.comment:
                        target = comment.comment;
                        break;
                    case NGInfoType.id:
                        target = comment.user_id;
                        break;
                    case NGInfoType.command:
                        target = comment.mail;
                        break;
                }
                if (target == null)
                {
                    continue;
                }

                if (ngInfo.isRegExp)
                {
                    if (ngInfo.regex == null)
                    {
                        // The regex is built on first use and cached on the NGInfo; an invalid
                        // pattern throws ArgumentException here, and the cache is not rebuilt if
                        // text changes later.
                        ngInfo.regex = new Regex(ngInfo.text);
                    }
                    if (ngInfo.regex.IsMatch(target))
                    {
                        return true;
                    }
                }
                else if (target.IndexOf(ngInfo.text) != -1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
