/*
 * Combines several comment sources into one MoviePortal by holding a child portal per source and
 * merging the children's results into the inherited lists. The list overload of login must run
 * first: it builds one child per entry, keeps portalList and urlList index-aligned for the entries
 * that succeed, and records failures in errorList instead of throwing. The list overloads of
 * loadComment and loadLocalComment then pull each child's comments, renumber them into comList and
 * beforeList, and collect tags. Counts are summed across children. Posting is routed by time to
 * the first URL-type child whose range covers it, and showErrorMessage reports and clears the
 * errors gathered along the way.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DalvoDex.player.core;

namespace DalvoDex.player.core
{
    /// <summary>
    /// 複合ポータルクラスです
    /// </summary>
    public class ComplexPortal : MoviePortal
    {
        /// <summary>
        /// Holds one child portal per source that logged in successfully, in login order. Index i
        /// matches urlList[i], and the list loaders rely on that pairing.
        /// </summary>
        List<MoviePortal> portalList;               // MoviePortalオブジェクトのリストです 
        /// <summary>
        /// Collects failure messages from login, loading and refresh. Nothing here rethrows them;
        /// they are only shown and cleared by showErrorMessage.
        /// </summary>
        public List<string> errorList { get; internal set; }                  // エラー発生時のメッセージリストです 
        /// <summary>
        /// Set to the first child after login, then replaced by the time-matched child on each
        /// PostComment. It is null when no child matches.
        /// </summary>
        MoviePortal targetPortal;                   // 投稿対象のポータルオブジェクトです

        /// <summary>
        /// Holds the entries whose login succeeded, each appended right after its portal so the two
        /// lists stay parallel.
        /// </summary>
        public List<data.CommentUrlInfo> urlList { get; private set; }      // コメントURLリストです

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComplexPortal(player.data.OptionInfo optionInfo, player.data.NGCommentList nglist, System.Windows.Forms.Control _parent)
            : base(optionInfo, nglist, _parent)
        {
            portalList = new List<MoviePortal>();
            errorList = new List<string>();
            urlList = new List<player.data.CommentUrlInfo>();
       }

        /// <summary>
        /// システムにログインします
        /// </summary>
        public override bool login(string commentUrl)
        {
            // 今回は使用していません
            return false;
        }

        /// <summary>
        /// システムにログインします
        /// </summary>
        public bool login(List<player.data.CommentUrlInfo> urlList)
        {
            // Builds a child for each entry according to its media type. History and local-file
            // entries get fixed portal classes, while URL entries get whatever the factory chooses
            // for the address. Each child takes this object's comment colour before logging in.
            // Any exception skips that entry, so neither list grows for it, and the loop moves on
            // to the next entry.
            MoviePortal portal;
            foreach (player.data.CommentUrlInfo urlInfo in urlList)
            {
                try
                {
                    portal = null;
                    if (urlInfo.commentMediaType == player.data.CommentMediaType.realiveHistory)
                    {
                        portal = new RealivePortal(optionInfo, ngCommentList, _parent);
                    }
                    else if (urlInfo.commentMediaType == player.data.CommentMediaType.commentUrl)
                    {
                        portal = MoviePortal.createMoviePortalObject(urlInfo.commentUrl, optionInfo, ngCommentList, _parent);
                    }
                    else if (urlInfo.commentMediaType == player.data.CommentMediaType.localFile)
                    {
                        portal = new LocalFilePortal(optionInfo, ngCommentList, _parent);
                    }

                    portal.commentColor = this.commentColor;
                    portal.login(urlInfo.commentUrl);
                    portalList.Add(portal);
                    this.urlList.Add(urlInfo);
                }
                catch (Exception ex)
                {
                    string msg = urlInfo.commentUrl + "へのログインに失敗しました。（原因：" + ex.Message + "）";
                    errorList.Add(msg);
                }
            }

            // Returns true and sets isLogin even when every entry failed. Callers must check
            // errorList or the portal count to detect that case, and targetPortal stays null then.
            targetPortal = portalList.Count > 0 ? portalList[0] : null;
            isLogin = true;

            return true;
        }

        /// <summary>
        /// 最新のnCntコメント数分のコメントを取得します
        /// </summary>
        public override void getNewComment(int nCnt)
        {
            // Rebuilds the merged refresh list from scratch: each child refreshes its own
            // updateList, and those comments are copied in child order. They are not added to
            // comList here; addUpdateComment does that for one child at a time.
            updateList.Clear();
            string errMsg;

            foreach (MoviePortal portal in portalList)
            {
                try
                {
                    portal.getNewComment(nCnt);
                    foreach (nicoComment com in portal.updateList)
                    {
                        updateList.Add(com);
                    }
                }
                catch (Exception err)
                {
                    errMsg = portal.commentUrlInfo.commentUrl + "の最新のコメント取得に失敗しました。（原因：" + err.Message + "）";
                    errorList.Add(errMsg);
                }
            }
        }

        /// <summary>
        /// Mailとコメント、現在時刻を指定し投稿します 
        /// </summary>
        public override int PostComment(string mail, string comment, int vpos)
        {
            // Integer division drops the remainder before the value is compared with the post
            // ranges, so vpos 12345 becomes 123. With no matching URL-type child this throws
            // instead of posting.
            targetPortal = getPostPortalInfo(vpos / 100);
            if (targetPortal == null)
            {
                throw new Exception("送信先が指定されていません。");
            }            
                        
            return targetPortal.PostComment(mail, comment, vpos);
        }

        /// <summary>
        /// コメントを取得します(1要素)
        /// </summary>
        public override void loadComment(data.CommentUrlInfo commentUrlInfo, int nCnt)
        {
            // 未使用
        }
        /// <summary>
        /// コメントを取得します(1要素)
        /// </summary>
        public override void loadLocalComment(data.CommentUrlInfo commentUrlInfo, data.FavoriteInfo favoriteInfo, int nCnt)
        {
            // 未使用
        }

        /// <summary>
        /// コメントを取得します
        /// </summary>
        public void loadComment(List<data.CommentUrlInfo> urlList, int nCnt)
        {
            urlList = this.urlList;     // ログインできたURLだけがportalListと対応している
            // A child that throws is recorded and skipped, and the remaining children still load.
            // Because indexes pair portalList with this.urlList, each child receives its own
            // entry.
            for (int i = 0; i < portalList.Count; i++)
            {
                try
                {
                    portalList[i].loadComment(urlList[i], nCnt);
                    setPortalComment(portalList[i]);
                }
                catch (Exception ex)
                {
                    // The message names the source according to its media type: the address, the
                    // file path or the history name.
                    string errMsg=null;
                    switch (urlList[i].commentMediaType)
                    {
                        case player.data.CommentMediaType.commentUrl:
                            errMsg = urlList[i].commentUrl + "のコメント取得に失敗しました。（原因：" + ex.Message + "）";
                            break;
                        case player.data.CommentMediaType.localFile:
                            errMsg = urlList[i].commentFilePath + "のコメント取得に失敗しました。（原因：" + ex.Message + "）";
                            break;
                        case player.data.CommentMediaType.realiveHistory:
                            errMsg = "実況履歴：" + urlList[i].realiveHistory.realiveInfo.RealiveName + "のコメント取得に失敗しました。（原因：" + ex.Message + "）";
                            break;
                    }

                    errorList.Add(errMsg);
                }
            }
            

            // Sorting runs once after all children are merged, so comments from different sources
            // interleave by vpos in beforeList. commentGetCount then stores the requested count.
            beforeList.Sort(MoviePortal.comp_vpos);
            comList.Sort(MoviePortal.comp_no);
            commentGetCount = nCnt;

            getTagsInfo();
        }

        /// <summary>
        /// コメントを取得します
        /// </summary>
        public void loadLocalComment(List<data.CommentUrlInfo> urlList, data.FavoriteInfo favoriteInfo, int nCnt)
        {
            urlList = this.urlList;     // ログインできたURLだけがportalListと対応している
            // Same flow as the list overload of loadComment, but each child reads through
            // loadLocalComment with the shared favoriteInfo. Error handling, sorting and tag
            // collection are the same.
            for (int i = 0; i < portalList.Count; i++)
            {
                try
                {
                    portalList[i].loadLocalComment(urlList[i], favoriteInfo, nCnt);
                    setPortalComment(portalList[i]);
                }
                catch (Exception ex)
                {
                    string errMsg = null;
                    switch (urlList[i].commentMediaType)
                    {
                        case player.data.CommentMediaType.commentUrl:
                            errMsg = urlList[i].commentUrl + "のコメント取得に失敗しました。（原因：" + ex.Message + "）";
                            break;
                        case player.data.CommentMediaType.localFile:
                            errMsg = urlList[i].commentFilePath + "のコメント取得に失敗しました。（原因：" + ex.Message + "）";
                            break;
                        case player.data.CommentMediaType.realiveHistory:
                            errMsg = "実況履歴：" + urlList[i].realiveHistory.realiveInfo.RealiveName + "のコメント取得に失敗しました。（原因：" + ex.Message + "）";
                            break;
                    }

                    errorList.Add(errMsg);
                }
            }


            beforeList.Sort(MoviePortal.comp_vpos);
            comList.Sort(MoviePortal.comp_no);
            commentGetCount = nCnt;

            getTagsInfo();

        }

        /// <summary>
        /// タグ情報の取得
        /// </summary>
        private void getTagsInfo()
        {
            // Replaces tagList with the union of all children's tags in first-seen order. For
            // example, children holding a,b and b,c give a,b,c.
            tagList = new List<string>();
            for (int i = 0; i < portalList.Count; i++)
            {
                foreach(string tag in portalList[i].tags)
                {
                    if(!tagList.Contains(tag))
                    {
                        tagList.Add(tag);
                    }
                }
            }
         }

        /// <summary>
        /// MoviePortalオブジェクトのコメント情報をこのオブジェクトに設定します
        /// </summary>
        private void setPortalComment(MoviePortal portal)
        {
            // Numbering continues from the merged list's current size. With 5 comments already
            // merged and a child holding 3, they get numbers 6, 7 and 8, assigned before each one
            // is added.
            for (int num = 0; num < portal.Count; num++)
            {
                nicoComment comment = portal.nicocomment(num);
                comment.no = comList.Count + 1;
                comList.Add(comment);
            }

            // Earlier comments are appended without renumbering; their final order comes from the
            // vpos sort in the loaders.
            for (int i = 0; i < portal.beforeCount; i++)
            {
                nicoComment comment = portal.beforecomment(i);
                beforeList.Add(comment);
            }
        }

        /// <summary>
        /// エラーメッセージ一覧を表示します
        /// </summary>
        public void showErrorMessage()
        {
            // Joins the messages with single newlines and shows one dialog, owned by the parent
            // control, only if there is text. errorList is cleared either way, so each message is
            // reported at most once.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (string msg in errorList)
            {
                if (sb.Length > 0)
                    sb.Append('\n');

                sb.Append(msg);
            }

            if (sb.Length > 0)
                System.Windows.Forms.MessageBox.Show(_parent, sb.ToString());

            errorList.Clear();
        }

        /// <summary>
        /// コメントの件数を返します
        /// </summary>
        public override int commentCount
        {
            get
            {
                // Plain sum over the children; with no child logged in the result is 0. playCount
                // and myListCount add up the same way.
                int cnt = 0;
                foreach (MoviePortal portal in portalList)
                {
                    cnt += portal.commentCount;
                }
                return cnt;
            }
        }

        /// <summary>
        /// 再生数を返します
        /// </summary>
        public override int playCount
        {
            get
            {
                int cnt = 0;
                foreach (MoviePortal portal in portalList)
                {
                    cnt += portal.playCount;
                }
                return cnt;
            }
        }

        /// <summary>
        /// マイリスト数を返します
        /// </summary>
        public override int myListCount
        {
            get
            {
                int cnt = 0;
                foreach (MoviePortal portal in portalList)
                {
                    cnt += portal.myListCount;
                }
                return cnt;
            }
        }

        /// <summary>
        /// 指定した時刻に関連付けられているコメントURL情報を返します
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public player.data.CommentUrlInfo getPostCommentUrlInfo(double time)
        {
            // Picks the first child, in login order, whose range includes the time (both ends
            // inclusive), or the first child with no range. Unlike getPostPortalInfo it does not
            // filter by media type. It returns null if no child fits.
            player.data.CommentUrlInfo url = null;
           foreach (MoviePortal portal in portalList)
           {
               if (portal.commentUrlInfo.isPostCommentRange)
               {
                   if (time < portal.commentUrlInfo.postCommentRange.startTime || portal.commentUrlInfo.postCommentRange.endTime < time)
                       continue;

                   url = portal.commentUrlInfo;
                   break;
               }
               else
               {
                   url = portal.commentUrlInfo;
                   break;
               }
           }

            return url;
        }

        /// <summary>
        /// 指定した時刻に関連付けられているポータルオブジェクトを返します
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public MoviePortal getPostPortalInfo(double time)
        {
            // Only URL-type children can receive posts. For example, with child A ranged 0–60 and
            // child B unranged, time 30 gives A, and time 90 skips A and gives B. Earlier children
            // win, so an unranged child placed first shadows every later one.
            MoviePortal portal = null;
            foreach (MoviePortal p in portalList)
            {

                if (p.commentUrlInfo.commentMediaType != player.data.CommentMediaType.commentUrl)
                    continue;

                if (p.commentUrlInfo.isPostCommentRange)
                {
                    if (time < p.commentUrlInfo.postCommentRange.startTime || p.commentUrlInfo.postCommentRange.endTime < time)
                        continue;

                    portal = p;
                    break;
                }
                else
                {
                    portal = p;
                    break;
                }
            }

            return portal;
        }

        /// <summary>
        /// Merges one child's freshly fetched comments after getNewComment. It numbers them from
        /// comList's size as setPortalComment does and also appends them to beforeList without
        /// re-sorting it.
        /// </summary>
        public void addUpdateComment(MoviePortal portal)
        {
            foreach (nicoComment com in portal.updateList)
            {
                com.no = comList.Count + 1;
                comList.Add(com);
                beforeList.Add(com);
            }
        }

        /// <summary>
        /// Finds the child created for the given entry by comparing its commentUrlInfo with ==. It
        /// returns null when no child matches, for example for an entry whose login failed.
        /// </summary>
        public MoviePortal getPortal(player.data.CommentUrlInfo commentUrlInfo)
        {
            MoviePortal portal = null;
            foreach (MoviePortal p in portalList)
            {
                if (p.commentUrlInfo == commentUrlInfo)
                {
                    portal = p;
                    break;
                }
            }

            return portal;
        }
    }
}
