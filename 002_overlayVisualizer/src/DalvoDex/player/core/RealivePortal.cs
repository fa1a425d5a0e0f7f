/*
 * Turns a saved live-stream history into overlay comments. It reads each log file listed in the
 * history and parses it by the history's media type: 2ch thread dumps, Twitter timelines stored as
 * XML or JSON, or nico live comment XML. Each entry dated at or after the history's start date
 * that passes the matching NGUtils check becomes a nicoComment timed against that start date,
 * shifted, and appended to both comList and beforeList. Nothing is fetched over the network: login
 * only sets the flag, getNewComment does nothing and posting is refused, so all comments arrive in
 * the one loadComment pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player.core
{
    /// <summary>
    /// RealLivePortal
    /// </summary>
    public class RealivePortal : MoviePortal
    {
        /// <summary>
        /// Number of comments accepted in the current loadComment call. It is reset at the start,
        /// becomes commentCount at the end, and also numbers Twitter comments.
        /// </summary>
        private int readCount;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="nglist"></param>
        public RealivePortal(OptionInfo optionInfo,NGCommentList nglist, Control parent)
            : base(optionInfo,nglist, parent)
        {
        }

        /// <summary>
        /// ログインを行う
        /// </summary>
        /// <returns></returns>
        public override Boolean login(string stUrl)
        {
            // No server session is involved; marking the portal as logged in is all that is needed
            // before loadComment.
            isLogin = true;
            return true;
        }

        /// <summary>
        /// コメントの読み込み
        /// </summary>
        /// <param name="nCnt">表示するコメント数</param>
        public override void loadComment(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            // Kept for the base class. The history it carries supplies the file list, media type,
            // file type and start date used below.
            this.commentUrlInfo = commentUrlInfo;
            // Only readCount is reset here; comList and beforeList are appended to, so earlier
            // contents remain unless they are cleared elsewhere.
            readCount = 0;
            DalvoDex.overlay.data.RealiveHistory realiveHistory = commentUrlInfo.realiveHistory;
            DalvoDex.overlay.data.RealiveInfo realiveInfo = realiveHistory.realiveInfo;

            // Created on the first Twitter file and then reused for all later files in the same
            // call.
            Quarivex.lib.twitter.TwitterLib twitterLib = null;
            // Resolved once, so every comment from every file gets the same color.
            Color comment_color = TenUtils.getCommentColor(this.commentColor);

            // ファイルからコメントを読み込む
            for (int ii = 0; ii < realiveHistory.fileList.Count; ii++)
            {
                string fileName = realiveHistory.fileList[ii];
                // The media type is read from the history, not per file, so all files in fileList
                // are parsed the same way. A media value with no case here adds nothing.
                switch (realiveHistory.realiveInfo.liveMedia.media)
                {
                    case DalvoDex.overlay.data.LiveMediaEnum.live2ch:
                        #region 2chまとめ
                        // The thread title is the part after the last backslash: for
                        // "C:\logs\thread.dat" point is 7 and the title becomes "thread.dat". A
                        // path with no backslash, or one only at index 0, keeps the whole string.
                        int point = fileName.LastIndexOf('\\');
                        string title = fileName;
                        if (point > 0)
                        {
                            title = fileName.Substring(point + 1);
                        }
                        Quarivex.lib.lib2ch.ThreadListInfo threadInfo = new Quarivex.lib.lib2ch.ThreadListInfo(realiveInfo.liveMedia.boardInfo, title, "", 0);
                        Quarivex.lib.lib2ch.ThreadInfo threadArticleInfo = new Quarivex.lib.lib2ch.ThreadInfo(threadInfo);

                        List<Quarivex.lib.lib2ch.ArticleInfo> articleInfos = threadArticleInfo.loadFile(fileName);
                        foreach (Quarivex.lib.lib2ch.ArticleInfo article in articleInfos)
                        {
                            // Both conditions must hold: entries posted before startDate are
                            // dropped, and so are entries the 2ch NG check flags.
                            if (realiveHistory.startDate <= article.date && !overlay.utils.NGUtils.ngCheck2ch(realiveHistory, article))
                            {
                                // The comment's timing is derived from the article date against
                                // startDate. readCount is incremented only after construction and
                                // init, so it counts accepted comments only.
                                nicoComment comment = new nicoComment(article,realiveHistory.startDate, _parent, optionInfo);
                                comment.init(comment_color);
                                readCount++;
                                // The comment is shifted before the lists take it, so shift
                                // settings already apply when beforeList is sorted.
                                this.shiftCommentVPos(comment);
                                comList.Add(comment);
                                beforeList.Add(comment);
                                // Lets the Windows Forms message loop run between comments so the
                                // UI keeps responding during long files.
                                Application.DoEvents();
                            }
                        }
                        #endregion

                        break;
                    case DalvoDex.overlay.data.LiveMediaEnum.twitter:
                        #region Twitter
                        List<Quarivex.lib.twitter.TwitterStatus> twts = new List<Quarivex.lib.twitter.TwitterStatus>();

                        if (twitterLib == null)
                        {
                            twitterLib = new Quarivex.lib.twitter.TwitterLib();
                        }
                        // The parser is chosen by the history's fileType string. Any value other
                        // than "xml" or "json" leaves twts empty, and the file contributes
                        // nothing.
                        if ("xml".Equals(realiveHistory.fileType))
                        {
                            twts = twitterLib.loadTwitterAtomFile(fileName);
                        }
                        else if ("json".Equals(realiveHistory.fileType))
                        {
                            twts = twitterLib.loadTwitterJsonFile(fileName);
                        }

                        foreach (Quarivex.lib.twitter.TwitterStatus twt in twts)
                        {
                            if (realiveHistory.startDate <= twt.CreateDate && !overlay.utils.NGUtils.ngCheckTwitter(realiveHistory, twt))
                            {
                                // Unlike the other sources, Twitter comments get an explicit
                                // number, readCount + 1. The first accepted one in a load is 1,
                                // the next 2, and so on across all files.
                                nicoComment comment = new nicoComment((Quarivex.lib.twitter.TwitterStatus)twt,realiveHistory.startDate, readCount + 1, _parent, optionInfo);
                                comment.init(comment_color);
                                readCount++;
                                this.shiftCommentVPos(comment);
                                comList.Add(comment);
                                beforeList.Add(comment);
                                Application.DoEvents();
                            }
                        }
                        #endregion
                        break;
                    case DalvoDex.overlay.data.LiveMediaEnum.liveNico:
                        #region ニコミュ
                        List<DalvoDex.overlay.NicoLiveAPI.NicoLiveComment> nicoComList = new List<DalvoDex.overlay.NicoLiveAPI.NicoLiveComment>();
                        DalvoDex.overlay.NicoLiveAPI.NicoLiveXml nicoLiveXml = new DalvoDex.overlay.NicoLiveAPI.NicoLiveXml();
                        nicoComList = nicoLiveXml.load(fileName);

                        foreach (DalvoDex.overlay.NicoLiveAPI.NicoLiveComment liveComment in nicoComList)
                        {
                            // Same start-date and NG filter as the other sources, using the
                            // nico-specific NG check.
                            if (realiveHistory.startDate <= liveComment.date &&
                                !overlay.utils.NGUtils.ngCheckNicoJk(realiveHistory, liveComment))
                            {
                                nicoComment comment = new nicoComment(liveComment, realiveHistory.startDate, _parent, optionInfo);
                                comment.init(comment_color);
                                readCount++;
                                this.shiftCommentVPos(comment);
                                comList.Add(comment);
                                beforeList.Add(comment);
                                Application.DoEvents();
                            }
                        }
                        #endregion
                        break;
                }
            }

            // Sorting once after all files leaves beforeList in vpos order, even though the files
            // are read one after another.
            beforeList.Sort(MoviePortal.comp_vpos);
            // nCnt is only recorded here; it does not limit how many comments are read above.
            commentGetCount = nCnt;
            // commentCount reflects accepted comments only; filtered entries are not counted.
            commentCount = readCount;
        }

        /// <summary>
        /// ローカルからコメントを取得
        /// </summary>
        /// <param name="commentUrlInfo"></param>
        /// <param name="nCnt"></param>
        override public void loadLocalComment(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo, int nCnt)
        {
            // コメントを読み込む
            loadComment(commentUrlInfo, nCnt);
        }

        /// <summary>
        /// 新たに取得したコメントを表示
        /// </summary>
        /// <param name="nCnt">表示するコメント数</param>
        public override void getNewComment(int nCnt)
        {
            // A saved history does not grow, so there is nothing new to fetch.
            return;
        }

        /// <summary>
        /// コメント送信（未対応）
        /// </summary>
        /// <param name="mail">メール</param>
        /// <param name="comment">コメント</param>
        /// <returns>エラー時は０以外</returns>
        public override int PostComment(string mail, string comment, int vpos)
        {
            // Posting is not supported for saved histories. A fixed non-zero value is returned,
            // which the method's contract treats as an error.
            return -97;

        }
    }
}
