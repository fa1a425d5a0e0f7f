/*
 * Holds URL helpers for the comment source list and for HTML text. isUrlDuplicate scans a ListView
 * whose item Tags hold CommentUrlInfo and compares only entries of the same media type, each by
 * the key that type uses. htmlSanitise and htmlUnsanitise escape and unescape basic HTML entities,
 * each in an order chosen so that ampersands are handled exactly once.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using DalvoDex.player.data;
using System.Text;

namespace DalvoDex.player.utils
{
    /// <summary>
    /// URLユーティリティ
    /// </summary>
    public class UrlUtils
    {
        /// <summary>
        /// リストにURLが重複して存在していないかチェック
        /// </summary>
        /// <param name="listView"></param>
        public static bool isUrlDuplicate( System.Windows.Forms.ListView listView )
        {
            bool result = false;
            // Checks each unordered pair once (idx2 starts after idx); an empty or single-item
            // list returns false.
            for( int idx = 0; idx < listView.Items.Count; idx ++ )
            {
                System.Windows.Forms.ListViewItem item = (System.Windows.Forms.ListViewItem)listView.Items[idx];
                // Every item's Tag must be a CommentUrlInfo, or the cast throws
                // InvalidCastException.
                CommentUrlInfo frmCommentInfo = (CommentUrlInfo)item.Tag;
                for( int idx2 = idx+1; idx2 < listView.Items.Count; idx2++ )
                {
                    System.Windows.Forms.ListViewItem item2 = (System.Windows.Forms.ListViewItem)listView.Items[idx2];
                    CommentUrlInfo frmCommentInfo2 = (CommentUrlInfo)item2.Tag;
                    // Only entries of the same media type are compared, so a URL entry and a local
                    // file entry are never counted as duplicates of each other.
                    if ( frmCommentInfo.commentMediaType == CommentMediaType.commentUrl 
                            && frmCommentInfo2.commentMediaType == CommentMediaType.commentUrl )
                    {
                        // String.Equals is ordinal and case-sensitive, so URLs that differ only in
                        // letter case count as distinct.
                        if( frmCommentInfo.commentUrl.Equals( frmCommentInfo2.commentUrl ) )
                        {
                            result = true;
                            break;
                        }
                    }
                    else if ( frmCommentInfo.commentMediaType == CommentMediaType.realiveHistory 
                            && frmCommentInfo2.commentMediaType == CommentMediaType.realiveHistory )
                    {
                        if( frmCommentInfo.realiveHistory.historyId.Equals( frmCommentInfo2.realiveHistory.historyId ) )
                        {
                            result = true;
                            break;
                        }
                    }
                    else if ( frmCommentInfo.commentMediaType == CommentMediaType.localFile 
                            && frmCommentInfo2.commentMediaType == CommentMediaType.localFile )
                    {
                        // File paths are compared as plain strings, so the same file written with
                        // different casing or separators is not detected.
                        if( frmCommentInfo.commentFilePath.Equals( frmCommentInfo2.commentFilePath ) )
                        {
                            result = true;
                            break;
                        }
                    }
                }
                // The inner break leaves only the inner loop; this check stops the outer scan as
                // soon as one duplicate is found.
                if( result )
                {
                    break;
                }
            }
            
            return result;
        }

        /// <summary>
        /// HTMLエスケープ処理
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static String htmlSanitise(String str)
        {
            StringBuilder ret = new StringBuilder( str );
            
            // '&' must be replaced first; otherwise the '&' inside "&lt;" would be escaped again,
            // giving "&amp;lt;". Single quotes are left unchanged.
            ret.Replace("&", "&amp;");
            ret.Replace("\"", "&quot;");
            ret.Replace("<", "&lt;");
            ret.Replace(">", "&gt;");
            return ret.ToString();
        }
        
        /// <summary>
        /// HTMLアンエスケープ処理
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static String htmlUnsanitise(String str)
        {
            StringBuilder ret = new StringBuilder( str );
            
            // "&amp;" is decoded last so that text such as "&amp;lt;" becomes the literal "&lt;"
            // and is not decoded twice into "<".
            ret.Replace("&quot;", "\"");
            ret.Replace("&lt;", "<");
            ret.Replace("&gt;", ">");
            ret.Replace("&#39;", "'");
            // "&nbsp;" becomes an ordinary space, so the round trip through htmlSanitise does not
            // restore it.
            ret.Replace("&nbsp;", " ");
            ret.Replace("&amp;", "&");

            return ret.ToString();
        }

    }
}
