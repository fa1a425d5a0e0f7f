/*
 * Decides whether an incoming item (a board article, a Twitter status or a NicoLive comment)
 * matches any entry in the NG list held by RealiveHistory. Each source has a pair of methods. The
 * list-level method walks ngList and stops at the first hit. The per-entry method picks the field
 * named by ngType and tests it either with a regular expression or by substring search. Regex
 * entries are compiled on first use and cached in NGInfo.regex, so the NGInfo objects in the list
 * are changed by these calls and reuse that compiled pattern afterwards. isNGId tests a bare id
 * string and needs exact equality for non-regex entries.
 */
using Quarivex.lib.lib2ch;
using Quarivex.lib.twitter;
using System;
using System.Text.RegularExpressions;
using DalvoDex.overlay.data;

namespace DalvoDex.overlay.utils
{
    public class NGUtils
    {
        /// <summary>
        /// Returns true as soon as one entry matches. An empty ngList gives false without looping,
        /// and an entry that throws stops the scan with that exception.
        /// </summary>
        public static bool ngCheck2ch(RealiveHistory realiveHistory, ArticleInfo articleInfo)
        {
            bool isNG = false;

            if (realiveHistory.ngList.Count > 0)
            {
                foreach (var ngInfo in realiveHistory.ngList)
                {
                    if (ngCheck2ch(articleInfo, ngInfo))
                    {
                        isNG = true;
                        break;
                    }
                }
            }
            return isNG;
        }

        /// <summary>
        /// Tests one entry against one article. Which field is examined depends on ngType (comment,
        /// id or command), and how it is tested depends on isRegExp.
        /// </summary>
        public static bool ngCheck2ch(ArticleInfo articleInfo, NGInfo ngInfo)
        {
            bool isNG = false;
            // The guard is needed because IndexOf with an empty string returns 0. Without it, an
            // empty non-regex entry would mark every article as NG.
            if (ngInfo.text == null || ngInfo.text.Length == 0)
            {
                return false;
            }

            if (ngInfo.isRegExp)
            {
                if (ngInfo.regex == null)
                {
                    // The pattern is compiled only once per NGInfo and then reused by every later
                    // call and by the other check methods. An invalid pattern makes the Regex
                    // constructor throw ArgumentException, which reaches the caller.
                    ngInfo.regex = new Regex(ngInfo.text);
                }

                switch (ngInfo.ngType)
                {
                    case NGInfoType.comment:
                        // IsMatch throws on a null input, so this branch expects contents and id
                        // to be non-null. Only mail is null-checked below.
                        if (ngInfo.regex.IsMatch(articleInfo.contents))
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.id:
                        if (ngInfo.regex.IsMatch(articleInfo.id))
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.command:
                        // A missing mail simply fails to match instead of throwing.
                        if (articleInfo.mail != null && ngInfo.regex.IsMatch(articleInfo.mail))
                        {
                            isNG = true;
                        }
                        break;
                }
            }
            else
            {
                switch (ngInfo.ngType)
                {
                    case NGInfoType.comment:
                        // A plain entry matches anywhere inside the field. For example, text "abc"
                        // flags contents "xxabcxx" because IndexOf returns 2.
                        if (articleInfo.contents != null && articleInfo.contents.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.id:
                        if (articleInfo.id != null && articleInfo.id.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.command:
                        if (articleInfo.mail != null && articleInfo.mail.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;
                }
            }

            return isNG;
        }


        /// <summary>
        /// Same first-hit scan as ngCheck2ch, but over a Twitter status.
        /// </summary>
        public static bool ngCheckTwitter(RealiveHistory realiveHistory, TwitterStatus status)
        {
            bool isNG = false;

            if (realiveHistory.ngList.Count > 0)
            {
                foreach (var ngInfo in realiveHistory.ngList)
                {
                    if (ngCheckTwitter(status, ngInfo))
                    {
                        isNG = true;
                        break;
                    }
                }
            }
            return isNG;
        }


        /// <summary>
        /// Tweets have no command case, so command-type entries never match here and the method
        /// returns false for them.
        /// </summary>
        public static bool ngCheckTwitter(TwitterStatus status, NGInfo ngInfo)
        {
            bool isNG = false;
            if (ngInfo.text == null || ngInfo.text.Length == 0)
            {
                return false;
            }

            if (ngInfo.isRegExp)
            {
                if (ngInfo.regex == null)
                {
                    ngInfo.regex = new Regex(ngInfo.text);
                }

                switch (ngInfo.ngType)
                {
                    case NGInfoType.comment:
                        if (ngInfo.regex.IsMatch(status.Text))
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.id:
                        // An id entry blocks the tweet if it matches either the display name or
                        // the screen name.
                        if (ngInfo.regex.IsMatch(status.UserInfo.UserName) || ngInfo.regex.IsMatch(status.UserInfo.ScreenName))
                        {
                            isNG = true;
                        }
                        break;
                }
            }
            else
            {
                switch (ngInfo.ngType)
                {
                    case NGInfoType.comment:
                        // Text, UserName and ScreenName are used without null checks, so each must
                        // be non-null.
                        if (status.Text.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.id:
                        if (status.UserInfo.UserName.IndexOf(ngInfo.text) != -1 || status.UserInfo.ScreenName.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;
                }
            }

            return isNG;
        }

        /// <summary>
        /// Same first-hit scan, for NicoLive comments.
        /// </summary>
        public static bool ngCheckNicoJk(RealiveHistory realiveHistory, NicoLiveAPI.NicoLiveComment comment)
        {
            bool isNG = false;

            if (realiveHistory.ngList.Count > 0)
            {
                foreach (var ngInfo in realiveHistory.ngList)
                {
                    if (ngCheckNicoJk(comment, ngInfo))
                    {
                        isNG = true;
                        break;
                    }
                }
            }
            return isNG;
        }

        /// <summary>
        /// Mirrors the board check, using comment, userId and mail as the comment, id and command
        /// fields. Only mail may be null.
        /// </summary>
        public static bool ngCheckNicoJk(NicoLiveAPI.NicoLiveComment comment, NGInfo ngInfo)
        {
            bool isNG = false;
            if (ngInfo.text == null || ngInfo.text.Length == 0)
            {
                return false;
            }

            if (ngInfo.isRegExp)
            {
                if (ngInfo.regex == null)
                {
                    ngInfo.regex = new Regex(ngInfo.text);
                }

                switch (ngInfo.ngType)
                {
                    case NGInfoType.comment:
                        if (ngInfo.regex.IsMatch(comment.comment))
                        {
                            isNG = true;
                        }
                        break;
                    case NGInfoType.id:
                        if (ngInfo.regex.IsMatch(comment.userId))
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.command:
                        if (comment.mail != null && ngInfo.regex.IsMatch(comment.mail))
                        {
                            isNG = true;
                        }
                        break;
                }
            }
            else
            {
                switch (ngInfo.ngType)
                {
                    case NGInfoType.comment:
                        if (comment.comment.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;
                    case NGInfoType.id:
                        if (comment.userId.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;

                    case NGInfoType.command:
                        if (comment.mail != null && comment.mail.IndexOf(ngInfo.text) != -1)
                        {
                            isNG = true;
                        }
                        break;
                }
            }

            return isNG;
        }

        /// <summary>
        /// Unlike the per-item checks, a plain entry here must equal the whole id: "abc" blocks
        /// "abc" but not "abcd". A regex entry can still match any part of the id. Entries of other
        /// types are skipped. Empty entries are skipped before the type test, and only id-type
        /// regex entries get compiled.
        /// </summary>
        public static bool isNGId(string id, RealiveHistory realiveHistory)
        {
            bool isNGID = false;

            foreach (NGInfo info in realiveHistory.ngList)
            {
                if (info.text == null || info.text.Length == 0)
                {
                    continue;
                }
                if (info.isRegExp)
                {
                    if (info.ngType != NGInfoType.id)
                    {
                        continue;
                    }

                    if (info.regex == null)
                    {
                        info.regex = new Regex(info.text);
                    }
                    if (info.regex.IsMatch(id))
                    {
                        isNGID = true;
                        break;
                    }
                }
                else
                {
                    if (info.ngType == NGInfoType.id && info.text.Equals(id))
                    {
                        isNGID = true;
                        break;
                    }
                }
            }
            return isNGID;
        }
    }
}
