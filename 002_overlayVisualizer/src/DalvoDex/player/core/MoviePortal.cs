/*
 * Keeps the comments of one video page in a master list and three working lists (before, view,
 * after) that a player moves comments between by index. It also gives subclasses shared HTTP
 * GET/POST helpers, auto-save file handling and time-shift rules. Subclasses implement login,
 * loading, fetching new comments and posting. update() asks the subclass for a batch of new
 * comments in updateList, then runs updateCommentInit on the parent control's thread, which
 * colours, shifts and NG-checks each one before appending it to comList and beforeList. Shift
 * rules in commentUrlInfo.commentShiftList turn each comment's vpos into shiftVPos; adding,
 * changing or removing a rule recomputes shiftVPos only for the range of positions that rule
 * governs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using DalvoDex.player.data;
using System.IO;
using DalvoDex.player.utils;

namespace DalvoDex.player.core
{
    /// <summary>
    /// 各動画ホームページ抽象クラス
    /// </summary>
    public abstract class MoviePortal
    {
        /// <summary>
        /// Static, so one value is shared by every instance; each HTTP helper copies it into the
        /// request's UserAgent before the header hooks run.
        /// </summary>
        public static string userAgent;

        /// <summary>
        /// Hook signature that lets a caller change a request after the default cookie container
        /// and user agent are set, but before it is sent.
        /// </summary>
        public delegate void SetHttpHeaderDelegate(HttpWebRequest req);
        /// <summary>
        /// Control whose Invoke runs updateCommentInit on its own thread; update() needs it
        /// non-null and with a created handle.
        /// </summary>
        internal Control _parent;

        /// <summary>
        /// Only this class can replace the list object; updateCommentInit reads its contents and
        /// does not clear it, so whoever fills it decides what one update batch holds.
        /// </summary>
        public List<nicoComment> updateList { get; private set; }
        public int commentInternal { get; protected set; }

        internal string commentUrl { get; set; }
        internal OptionInfo optionInfo;
        protected NGCommentList nglist;

        /// <summary>
        /// Master list of all comments. The before, view and after lists hold references to the
        /// same objects, split by display state; initComment rebuilds the split by putting every
        /// comment back into beforeList.
        /// </summary>
        internal List<nicoComment> comList;
        internal List<nicoComment> afterList;
        internal List<nicoComment> viewList;
        internal List<nicoComment> beforeList;
        /// <summary>
        /// Cleared by commentclear but not by initComment, so tags survive a playback reset.
        /// </summary>
        protected List<string> tagList;

        public List<string> tags { get { return tagList; } }

        public NGCommentList ngCommentList { get { return nglist; } }

        /// <summary>
        /// Extension used both to name auto-saved files and in the search pattern for deleting
        /// them, so the two always agree; a subclass can change it.
        /// </summary>
        protected string saveCommentFileExt = "xml";

        /// <summary>
        /// Shared comparer that changePosListSort uses to order the view and before lists.
        /// </summary>
        internal static nicoComment.comment_vpos_comparer comp_vpos = new nicoComment.comment_vpos_comparer();
        internal static nicoComment.comment_number_comparer comp_no = new nicoComment.comment_number_comparer();



        /// <summary>
        /// Sets no fields: every list, optionInfo, nglist and _parent stay null, so list-based
        /// methods throw until lists are supplied, for example through changeComplexCommentList.
        /// </summary>
        public MoviePortal() { }
        /// <summary>
        /// Starts with all six lists empty; the same nglist and optionInfo objects are kept, not
        /// copied.
        /// </summary>
        public MoviePortal(OptionInfo optionInfo,NGCommentList nglist, Control _parent)
        {
            this.optionInfo = optionInfo;
            this._parent = _parent;
            this.nglist = nglist;
            comList = new List<nicoComment>();
            afterList = new List<nicoComment>();
            viewList = new List<nicoComment>();
            beforeList = new List<nicoComment>();
            updateList = new List<nicoComment>();
            tagList = new List<string>();
            commentUrl = null;
        }

        //更新コメントの取得
        public void update()
        {
            // Batch size grows with what has been fetched so far: above 1000 it is one tenth, e.g.
            // 2500 gives 250. Exactly 1000 or fewer, including 0, asks for 100.
            if (this.commentGetCount > 1000)
            {
                this.getNewComment(this.commentGetCount / 10);
            }
            else
            {
                this.getNewComment(100);
            }
            // Invoke blocks until updateCommentInit has finished on the control's thread, so the
            // lists are only changed on that thread.
            _parent.Invoke(new CommentUpdateDelegate(updateCommentInit));
        }

        //コメントの初期化
        public void updateCommentInit()
        {
            // The colour is worked out once per batch, so a change to commentColor during the loop
            // does not affect this batch.
            Color color = TenUtils.getCommentColor(this.commentColor);
            foreach (nicoComment com in updateList){
                com.init(color);
                // shiftVPos is set from the current shift rules before the comment is stored, so
                // newly fetched comments line up with the earlier ones.
                this.shiftCommentVPos(com);
                com.ngFlag = nglist.NGCheck(com);
                // Each new comment goes both into the master list and into beforeList, so it
                // becomes a candidate for display without calling initComment again.
                this.comList.Add(com);
                this.beforeList.Add(com);
                // Lets the window process pending messages between comments of a large batch,
                // which also means UI events can run in the middle of this loop.
                Application.DoEvents();
            }
        }

        //リストのクリア
        public void commentclear()
        {
            // Empties every list except updateList, and also drops the tags; comments are gone
            // until they are loaded again.
            beforeList.Clear();
            viewList.Clear();
            afterList.Clear();
            comList.Clear();
            tagList.Clear();
        }
        //リストの初期化
        public void initComment()
        {
            // Resets playback state without dropping comments: the view and after lists are
            // emptied and every comment is put back into beforeList in comList order, which is not
            // necessarily vpos order.
            beforeList.Clear();
            viewList.Clear();
            afterList.Clear();
            nicoComment nico;
            for (int i = 0; i < comList.Count; i++)
            {
                nico = comList[i];
                beforeList.Add(nico);
                // Clears the per-comment display state, so each comment is laid out again when it
                // next appears.
                nico.viewstarttime = 0;
                nico.viewtopshift = false;
            }
        }

        #region フィールド

        /// <summary>
        /// These counts are read live from the lists, so they change as the player moves comments
        /// between lists.
        /// </summary>
        public int Count { get { return comList.Count; } }
        public int beforeCount { get { return beforeList.Count; } }
        public int viewCount { get { return viewList.Count; } }
        public int afterCount { get { return afterList.Count; } }

        /// <summary>
        /// 取得したコメソ数
        /// </summary>
        public int commentGetCount { get; internal set; }
        public virtual int commentCount { get; internal set; }
        public virtual int playCount { get; internal set; }
        public CommentUrlInfo commentUrlInfo { get; internal set; }
        public FavoriteInfo favoriteInfo { get; internal set; }
        public virtual int myListCount { get; internal set; }
        public string commentColor { get; set; }
        public bool commentShadow { get; set; }
        public bool isLogin { get; internal set; }

        #region comment Common Func

        /// <summary>
        /// コメソ番号指定でnicoComont取得
        /// </summary>
        /// <param name="nIndex">コメント番号</param>
        /// <returns>nicoComment</returns>
        public nicoComment nicocomment(int nIndex)
        {
            // An out-of-range index returns null instead of throwing; the same bounds rule holds
            // for the other three accessors.
            if (nIndex < 0 || nIndex >= comList.Count)
            {
                return null;
            }
            else
            {
                return (nicoComment)comList[nIndex];
            }
        }

        public nicoComment beforecomment(int nIndex)
        {
            if (nIndex < 0 || nIndex >= beforeList.Count)
            {
                return null;
            }
            else
            {
                return (nicoComment)beforeList[nIndex];
            }
        }

        public nicoComment viewcomment(int nIndex)
        {
            if (nIndex < 0 || nIndex >= viewList.Count)
            {
                return null;
            }
            else
            {
                return (nicoComment)viewList[nIndex];
            }
        }
        public nicoComment aftercomment(int nIndex)
        {
            if (nIndex < 0 || nIndex >= afterList.Count)
            {
                return null;
            }
            else
            {
                return (nicoComment)afterList[nIndex];
            }
        }

        public void beforedelete(int nIndex)
        {
            if (nIndex < 0 || nIndex >= beforeList.Count)
            {
                return;
            }
            else
            {
                // Remove searches for the first element equal to the one at nIndex, so with
                // distinct entries it removes that element, at the cost of a linear scan. An
                // out-of-range index does nothing.
                beforeList.Remove(beforeList[nIndex]);
            }
        }
        public void viewdelete(int nIndex)
        {
            if (nIndex < 0 || nIndex >= viewList.Count)
            {
                return;
            }
            else
            {
                viewList.Remove(viewList[nIndex]);
            }
        }
        public void afterdelete(int nIndex)
        {
            if (nIndex < 0 || nIndex >= afterList.Count)
            {
                return;
            }
            else
            {
                afterList.Remove(afterList[nIndex]);
            }
        }

        /// <summary>
        /// Appends without checking for duplicates or order; call changePosListSort afterwards if
        /// vpos order matters.
        /// </summary>
        public void addafter(nicoComment com)
        {
            afterList.Add(com);
        }

        public void addview(nicoComment com)
        {
            viewList.Add(com);
        }

        public void addbefore(nicoComment com)
        {
            beforeList.Add(com);
        }

        #endregion

        #endregion

        /// <summary>
        /// Hands the same regular-expression settings to the static setup of four portal types, in
        /// this order.
        /// </summary>
        public static void init(RegExpIniInfo regExpIniInfo)
        {
            Himawari.staticInit(regExpIniInfo);
            MomoVideo.staticInit(regExpIniInfo);
            niconico.staticInit(regExpIniInfo);
            SayMove.staticInit(regExpIniInfo);
        }

        #region 抽象メソッド

        /// <summary>
        /// ユーザー認証
        /// </summary>
        /// <param name="stUrl">ログイン時にURL指定が必要な場合</param>
        /// <returns></returns>
        public abstract bool login(string stUrl);
        /// <summary>
        /// Subclass loads comments for the given comment URL; nCnt is the requested count.
        /// </summary>
        public abstract void loadComment(CommentUrlInfo commentUrlInfo, int nCnt);

        /// <summary>
        /// プライベートファイル読み込み時のコメント取得用
        /// </summary>
        /// <param name="commentUrlInfo"></param>
        /// <param name="favoriteInfo"></param>
        /// <param name="nCnt"></param>
        public abstract void loadLocalComment(CommentUrlInfo commentUrlInfo,FavoriteInfo favoriteInfo, int nCnt);

        /// <summary>
        /// コメント更新用
        /// </summary>
        public abstract void getNewComment(int nCnt);

        /// <summary>
        /// コメント投稿
        /// </summary>
        /// <returns>投稿コードなど</returns>
        public abstract int PostComment(string mail, string comment, int vpos);

        #endregion

        #region 共通メソッド

        #region Http通信

        /// <summary>
        /// Http GET
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns></returns>
        protected string HttpGet(string url, ref CookieContainer cc)
        {
            // The shared container is attached, so cookies the response sets are stored in that
            // same container object.
            HttpWebRequest wc = (HttpWebRequest)HttpWebRequest.Create(url);
            wc.CookieContainer = cc;
            wc.UserAgent = userAgent;
            // The hook runs after the defaults, so it can override the user agent or add headers.
            if (onSetHttpGetHeader != null)
            {
                this.onSetHttpGetHeader(wc);
            }
            // GetResponse throws WebException on connection failure or an error status, and this
            // method does not catch it.
            WebResponse wr = wc.GetResponse();
            Stream ws = wr.GetResponseStream();

            // Stream スト リームを文字列で読み取る
            StreamReader srd = new StreamReader(ws, Encoding.UTF8);
            string stRet = srd.ReadToEnd();
            srd.Close();
            ws.Close();

            return stRet;
        }

        /// <summary>
        /// Public fields, so any caller can install or replace a hook; a null hook is skipped.
        /// </summary>
        public SetHttpHeaderDelegate onSetHttpGetHeader;
        public SetHttpHeaderDelegate onSetHttpPostHeader;
        
        /// <summary>
        /// Http POST
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns></returns>
        protected string HttpPost(string url, Hashtable vals, ref CookieContainer cc)
        {
            string stPost = "";
            // Builds "key=value&" for every pair, keeping a trailing '&'; e.g. {a:1, b:2} gives
            // "a=1&b=2&" or "b=2&a=1&", because Hashtable order is not insertion order. Values are
            // not URL-encoded, so callers must pass them already encoded.
            foreach (string key in vals.Keys)
            {
                stPost += string.Format("{0}={1}&", key, vals[key]);
            }

            // リクエスト文字列をエンコード
            byte[] data = Encoding.ASCII.GetBytes(stPost);

            // リクエストのタイプを設定
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            // ContentLength has to be set before GetRequestStream is called; it matches the
            // encoded byte count, not the string length.
            req.ContentLength = data.Length;

            // Cookie を リクエストに加える。コンテナが空でも大丈夫
            req.CookieContainer = cc;
            req.UserAgent = userAgent;
            if (onSetHttpPostHeader != null)
            {
                this.onSetHttpPostHeader(req);
            }

            // POSTするデー タを ストリームに書き込む
            Stream reqStream = req.GetRequestStream();
            reqStream.Write(data, 0, data.Length);
            // The request stream is closed before GetResponse so the whole body has been sent
            // first.
            reqStream.Close();

            WebResponse wr = req.GetResponse();
            Stream resStream = wr.GetResponseStream();
            StreamReader sr = new StreamReader(resStream, Encoding.UTF8);
            string html = sr.ReadToEnd();
            sr.Close();
            resStream.Close();
            return html;
        }

        /// <summary>
        /// Http POST
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns></returns>
        protected string HttpPost(string url, string arg, ref CookieContainer cc)
        {
            // リクエスト文字列をエンコード
            byte[] data = Encoding.ASCII.GetBytes(arg);

            // リクエストのタイプを設定
            HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = data.Length;

            // Cookie を リクエストに加える。コンテナが空でも大丈夫
            req.CookieContainer = cc;
            req.UserAgent = userAgent;
            if (onSetHttpPostHeader != null)
            {
                this.onSetHttpPostHeader(req);
            }

            // POSTするデー タを ストリームに書き込む
            Stream reqStream = req.GetRequestStream();
            reqStream.Write(data, 0, data.Length);
            reqStream.Close();

            WebResponse wr = req.GetResponse();
            Stream resStream = wr.GetResponseStream();
            StreamReader sr = new StreamReader(resStream, Encoding.UTF8);
            string html = sr.ReadToEnd();
            sr.Close();
            resStream.Close();
            return html;
        }
        /// <summary>
        /// Http POST
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns></returns>
        protected string HttpPostUTF8(string url, string arg, string referer, ref CookieContainer cc)
        {
            Stream resStream = null;
            StreamReader sr = null;
            try
            {
                // リクエスト文字列をエンコード
                byte[] data = Encoding.UTF8.GetBytes(arg);

                // リクエストのタイプを設定
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = data.Length;

                // Cookie を リクエストに加える。コンテナが空でも大丈夫
                req.CookieContainer = cc;
                // The referer is set before the hook runs, so the hook can replace it.
                req.Referer = referer;
                req.UserAgent = userAgent;
                if (onSetHttpPostHeader != null)
                {
                    this.onSetHttpPostHeader(req);
                }

                // POSTするデー タを ストリームに書き込む
                Stream reqStream = req.GetRequestStream();
                reqStream.Write(data, 0, data.Length);
                reqStream.Close();

                WebResponse wr = req.GetResponse();
                resStream = wr.GetResponseStream();
                sr = new StreamReader(resStream, Encoding.UTF8);
                string html = sr.ReadToEnd();
                return html;
            }
            finally
            {
                try
                {
                    if (sr != null) sr.Close();
                }
                catch
                {
                }
                try
                {
                    if (resStream != null) resStream.Close();
                }
                catch
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// コメント自動保存用のファイル名を取得する
        /// </summary>
        /// <param name="videoId">動画ID</param>
        /// <returns>ファイル名</returns>
        protected string getAutoCommentFileName(string videoId)
        {
            // Builds videoId + "_" + a 14-digit local timestamp to the second + "." + extension,
            // e.g. "abc_" followed by 14 digits and ".xml". Two saves within the same second give
            // the same name.
            StringBuilder sbFilename = new StringBuilder();

            sbFilename.Append(videoId).Append("_");

            DateTime dtNow = DateTime.Now;
            sbFilename.Append(dtNow.ToString("yyyyMMddHHmmss"));
            sbFilename.Append(".").Append(saveCommentFileExt);

            return sbFilename.ToString();
        }

        /// <summary>
        /// 差分取得コメント保存ファイル名
        /// </summary>
        /// <param name="videoId"></param>
        /// <returns></returns>
        protected string getAutoUpdateCommentFileName(string videoId)
        {
            StringBuilder sbFilename = new StringBuilder();

            sbFilename.Append(videoId).Append("_update_");

            DateTime dtNow = DateTime.Now;
            sbFilename.Append(dtNow.ToString("yyyyMMddHHmmss"));
            sbFilename.Append(".").Append(saveCommentFileExt);

            return sbFilename.ToString();
        }

        /// <summary>
        /// コメントを自動保存する
        /// </summary>
        /// <param name="videoId">動画ID</param>
        /// <param name="comment">コメント</param>
        protected void saveAutoComment(string videoId, string comment)
        {
            // A null, empty or whitespace-only body is not saved, and the auto-delete step is
            // skipped too.
            if (comment == null || comment.Trim().Length == 0) return;

            // The path is joined with a backslash; StreamWriter throws if commentPath does not
            // exist, and an existing file with the same name is overwritten.
            string saveFilename = optionInfo.commentPath + "\\" + this.getAutoCommentFileName(videoId);

            using (StreamWriter sw = new StreamWriter(saveFilename, false, Encoding.UTF8))
            {
                sw.Write(comment);
            }

            // Deletion runs only after the new file is written and passes its path as the one to
            // keep, so the newest save survives.
            if (optionInfo.commentAutoDelete)
            {
                this.deleteAutoCommentFile(videoId, saveFilename);
            }
        }

        /// <summary>
        /// 差分取得取得コメントを保存する
        /// </summary>
        /// <param name="videoId"></param>
        /// <param name="comment"></param>
        protected void saveAutoUpdateComment(string videoId, string comment)
        {
            if (comment == null || comment.Trim().Length == 0) return;

            string saveFilename = optionInfo.commentPath + "\\" + this.getAutoUpdateCommentFileName(videoId);

            // Update files are never followed by a delete pass here; they are removed only when a
            // later full save deletes matching files.
            using (StreamWriter sw = new StreamWriter(saveFilename, false, Encoding.UTF8))
            {
                sw.Write(comment);
            }
        }

        /// <summary>
        /// コメント自動保存ファイルをすべて削除する
        /// </summary>
        /// <param name="videoId">動画ID</param>
        protected void  deleteAutoCommentFile(string videoId,string exceptFile)
        {
            // Finds every file named videoId_*.ext in commentPath, which includes full saves and
            // "_update_" files alike.
            string[] files = System.IO.Directory.GetFiles(
                optionInfo.commentPath,
                videoId + "_*." + saveCommentFileExt);
            foreach (string file in files)
            {
                // Ordinal string equality: exceptFile is kept only when its spelling matches the
                // path that GetFiles returns.
                if (!file.Equals(exceptFile))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// 互換用
        /// </summary>
        /// <param name="comList"></param>
        /// <param name="afterList"></param>
        /// <param name="viewList"></param>
        /// <param name="beforeList"></param>
        public void changeComplexCommentList(List<nicoComment> comList,
            List<nicoComment> afterList, 
            List<nicoComment> viewList,
            List<nicoComment> beforeList)
        {
            this.comList = comList;
            this.afterList = afterList;
            this.viewList = viewList;
            this.beforeList = beforeList;
        }

        /// <summary>
        /// 対応サポートコマンドかをチェックする
        /// </summary>
        protected static string[] supportCommands = {
                                               "ue", "shita", 
                                               "big", "small",
                                               "white", "red", "pink", "orange", "yellow", "green", "cyan", "blue", "purple", "black"
                                           };

        #region Static

        /// <summary>
        /// 各動画ホームページとコメントプラグインの生成
        /// </summary>
        /// <param name="stUri">動画ページURL</param>
        /// <returns>各動画ホームページ</returns>
        public static MoviePortal createMoviePortalObject(
                                    string stUri, OptionInfo optionInfo,NGCommentList ngCommentList, Control parent)
        {
            // Maps the type from getPortalType to a subclass: 1 to 5 each create one type, and 0
            // (an unknown URL) returns null, so callers must check for null.
            int type = getPortalType(stUri);
            switch (type)
            {
                case 1:
                    return new niconico(optionInfo, ngCommentList, parent);
                case 2:
                    return new SayMove(optionInfo, ngCommentList, parent);
                case 3:
                    return new nicodvd(optionInfo, ngCommentList, parent);
                case 4:
                   return new MomoVideo(optionInfo, ngCommentList, parent);
                case 5:
                    return new Himawari(optionInfo, ngCommentList, parent);
                default:
                    break;
            }
            return null;
        }

        public static int getPortalType(string url)
        {
            // Case-sensitive prefix tests on plain-http URLs; anything else, https included, gives
            // 0. The later tests are separate ifs and would override earlier ones, but none of the
            // prefixes starts another, so at most one matches.
            int type = 0;
            if (url.StartsWith("http://www.nicovideo.jp")) type = 1;
            else if (url.StartsWith("http://say-move.org/")) type = 2;

            if (url.StartsWith("http://dvd.nicovideo.jp")) type = 3;
            if (url.StartsWith("http://momovideo.net/")) type = 4;

            if (url.StartsWith("http://himado.in/")) type = 5;
            return type;
        }

        /// <summary>
        /// コメントURLリストをテキストとして連結した文字列を取得する
        /// </summary>
        /// <param name="urlList"></param>
        /// <returns></returns>
        public static string urlListString(List<CommentUrlInfo> urlList)
        {
            // Joins the URLs with '\n' and no trailing newline; an empty list gives "".
            StringBuilder sbUrl = new StringBuilder();
            foreach (CommentUrlInfo cui in urlList)
            {
                // The separator depends on the builder's length, not on the item's position, so
                // empty leading URLs add no newline: ["", "a"] gives "a".
                if (sbUrl.Length > 0)
                {
                    sbUrl.Append('\n');
                }
                sbUrl.Append(cui.commentUrl);
            }

            return sbUrl.ToString();
        }

        public static string urlListString(FavoriteInfo favorInfo)
        {
            // Same joining rules, applied to the favorite's portalList.
            StringBuilder sbUrl = new StringBuilder();
            foreach (CommentUrlInfo cui in favorInfo.portalList)
            {
                if (sbUrl.Length > 0)
                {
                    sbUrl.Append('\n');
                }
                sbUrl.Append(cui.commentUrl);
            }

            return sbUrl.ToString();
        }


        /// <summary>
        /// Cuts out every span that starts with startTag[i] and ends with the matching endTag[i],
        /// or with the first "/&gt;" after it if endTag[i] does not occur. The startTag and endTag
        /// arrays are parallel. Matching is done on a lowercased copy, so the tags must be
        /// lowercase.
        /// </summary>
        internal string getCutTagInfo(string stXml, string[] startTag, string[] endTag)
        {
            bool first = true;
            StringBuilder sbXmlDocBuf = new StringBuilder();
            string end2 = @"/>";

            // ToLower keeps the string length, so indexes found in lowXml are also valid in the
            // buffer.
            string lowXml = stXml.ToLower();
            sbXmlDocBuf.Append(stXml);

            // 前もって除去しておいたほうが良いタグ
            while (first)
            {
                first = false;
                for (int i = 0; i < startTag.Length; i++)
                {
                    int n2 = lowXml.IndexOf(startTag[i]);
                    if (n2 != -1)
                    {
                        int n3;
                        // The end is searched from the start index, so a closing tag that appears
                        // before the opening one is ignored.
                        int n1 = lowXml.IndexOf(endTag[i], n2);
                        if (n1 == -1)
                        {
                            n1 = lowXml.IndexOf(end2, n2);
                            // With neither an end tag nor "/>" after the start, this tag is
                            // skipped and does not force another pass.
                            if (n1 == -1) continue;
                            n3 = end2.Length;
                        }
                        else
                        {
                            n3 = endTag[i].Length;
                        }
                        // Removes from the start of the tag through the end marker; e.g.
                        // "<a><script x>y</script>b</a>" with "<script"/"</script>" gives
                        // Remove(3, 20), leaving "<a>b</a>".
                        sbXmlDocBuf.Remove(n2, (n1 + n3) - n2);
                        first = true;

                        // The lowercased copy is rebuilt after every cut so later indexes match
                        // the shortened buffer.
                        lowXml = sbXmlDocBuf.ToString().ToLower();
                    }
                }
            }

            return sbXmlDocBuf.ToString();

        }

        /// <summary>
        /// コメントシフト制御を行って以降のvposを割り当てる
        /// </summary>
        /// <param name="com"></param>
        internal void shiftCommentVPos(nicoComment com)
        {
            // Without comment URL info, shiftVPos is left as it was.
            if (commentUrlInfo == null) return;

            // Rules are keyed by vpos divided by 100 with integer division, so vpos 199 falls
            // under position 1.
            int pos = com.vpos / 100;
            int diff = -1;
            CommentShiftInfo targetPosInfo = null;

            //該当ポジション算出
            foreach (CommentShiftInfo csi in commentUrlInfo.commentShiftList)
            {
                // Picks the rule with the largest targetPosition that is not past pos, i.e. the
                // smallest non-negative distance. E.g. with rules at 10 and 30, vpos 3550 gives
                // pos 35 and the rule at 30 (distance 5 beats 25). On equal positions the first
                // rule in the list wins, because the comparison is strict.
                if (pos >= csi.targetPosition)
                {
                    if (targetPosInfo == null)
                    {
                        targetPosInfo = csi;
                        diff = pos - csi.targetPosition;
                    }
                    else
                    {
                        if (diff > pos - csi.targetPosition)
                        {
                            targetPosInfo = csi;
                            diff = pos - csi.targetPosition;
                        }
                    }
                }
            }

            //位置に応じて処理を決定
            if (targetPosInfo != null)
            {
                switch (targetPosInfo.mode)
                {
                    case CommentShiftMode.noShift:
                        com.shiftVPos = com.vpos;
                        break;
                    case CommentShiftMode.prevShift:
                        // Moves the comment earlier by shift×100 and clamps at 0; e.g. shift 5
                        // turns 3550 into 3050, and 300 into 0.
                        com.shiftVPos = com.vpos - targetPosInfo.shift * 100;
                        if (com.shiftVPos < 0)
                            com.shiftVPos = 0;
                        break;
                    case CommentShiftMode.backShift:
                        // Moves the comment later with no upper limit.
                        com.shiftVPos = com.vpos + targetPosInfo.shift * 100;
                        break;
                    case CommentShiftMode.setTime:
                        // Every comment in the rule's range gets the same time, viewPos×100,
                        // whatever its original vpos.
                        com.shiftVPos = targetPosInfo.viewPos * 100;
                        break;
                }

            }

            return;
        }

        /// <summary>
        /// コメントシフト制御を行って以前のvposに戻す
        /// </summary>
        /// <param name="com"></param>
        protected int backShiftCommentVPos(int vPos)
        {
            // Maps a shifted vpos back toward the unshifted one; with no comment URL info or no
            // applicable rule, the input is returned unchanged.
            int rVPos = vPos;
            if (commentUrlInfo == null) return vPos;

            // The rule is chosen from the vPos passed in, not from an unshifted time, with the
            // same nearest-lower-rule selection as shiftCommentVPos.
            int pos = vPos / 100;
            int diff = -1;
            CommentShiftInfo targetPosInfo = null;

            //該当ポジション算出
            foreach (CommentShiftInfo csi in commentUrlInfo.commentShiftList)
            {
                if (pos >= csi.targetPosition)
                {
                    if (targetPosInfo == null)
                    {
                        targetPosInfo = csi;
                        diff = pos - csi.targetPosition;
                    }
                    else
                    {
                        if (diff > pos - csi.targetPosition)
                        {
                            targetPosInfo = csi;
                            diff = pos - csi.targetPosition;
                        }
                    }
                }
            }

            //位置に応じて処理を決定
            if (targetPosInfo != null)
            {
                switch (targetPosInfo.mode)
                {
                    case CommentShiftMode.noShift:
                        rVPos = vPos;
                        break;
                    case CommentShiftMode.prevShift:
                        // Undoes an earlier shift by adding it back, e.g. rule at 30 with shift 5:
                        // 3050 becomes 3550.
                        rVPos = vPos + targetPosInfo.shift * 100;
                        if (rVPos < 0)
                            rVPos = 0;
                        break;
                    case CommentShiftMode.backShift:
                        // Undoes a later shift by subtracting it, clamped at 0.
                        rVPos = vPos - targetPosInfo.shift * 100;
                        if (rVPos < 0)
                            rVPos = 0;
                        break;
                    case CommentShiftMode.setTime:
                        // A fixed-time rule cannot be undone, so the result is the rule's own time
                        // viewPos×100.
                        rVPos = targetPosInfo.viewPos * 100;
                        break;
                }

            }

            return rVPos;
        }

        /// <summary>
        /// コメントシフト登録
        /// </summary>
        /// <param name="com"></param>
        public void addCommentShift(CommentShiftInfo addShiftInfo)
        {
            // Updates only the comments the new rule governs, without rescanning every rule for
            // each comment.
            CommentShiftInfo preShift = null;
            CommentShiftInfo nextShift = null;

            if (commentUrlInfo == null) return;

            foreach (CommentShiftInfo csi in commentUrlInfo.commentShiftList)
            {
                // Skipping the rule itself lets it be added to commentShiftList before or after
                // this call. Rules at the same targetPosition are treated as neither before nor
                // after it.
                if (csi == addShiftInfo) continue;
                if (csi.targetPosition < addShiftInfo.targetPosition)
                {
                    if (preShift != null)
                    {
                        if (csi.targetPosition > preShift.targetPosition)
                            preShift = csi;
                    }
                    else
                    {
                        preShift = csi;
                    }
                }
                else if (csi.targetPosition > addShiftInfo.targetPosition)
                {
                    if (nextShift != null)
                    {
                        if (csi.targetPosition < nextShift.targetPosition)
                            nextShift = csi;
                    }
                    else
                    {
                        nextShift = csi;
                    }
                }
            }

            // A comment is affected when its position is at or past the new rule and before the
            // next rule, or anywhere past it when there is no next rule. E.g. rules at 10 and 50
            // plus a new one at 30: positions 30–49 are recomputed.
            foreach (nicoComment com in this.comList)
            {
                int pos = com.vpos / 100;
                bool flag = false;

                if (pos >= addShiftInfo.targetPosition)
                {
                    if (nextShift != null)
                    {
                        if (pos < nextShift.targetPosition)
                            flag = true;
                    }
                    else
                    {
                        flag = true;
                    }
                }

                if (flag)
                {
                    // Same four modes as shiftCommentVPos; comments outside the range keep their
                    // current shiftVPos.
                    switch (addShiftInfo.mode)
                    {
                        case CommentShiftMode.noShift:
                            com.shiftVPos = com.vpos;
                            break;
                        case CommentShiftMode.prevShift:
                            com.shiftVPos = com.vpos - addShiftInfo.shift * 100;
                            if (com.shiftVPos < 0)
                                com.shiftVPos = 0;
                            break;
                        case CommentShiftMode.backShift:
                            com.shiftVPos = com.vpos + addShiftInfo.shift * 100;
                            break;
                        case CommentShiftMode.setTime:
                            com.shiftVPos = addShiftInfo.viewPos * 100;
                            break;
                    }
                }
            }
           
        }

        /// <summary>
        /// コメントシフト更新
        /// </summary>
        /// <param name="com"></param>
        public void modifyCommentShift(CommentShiftInfo oldShiftInfo, CommentShiftInfo newShiftInfo)
        {
            // Finds the neighbouring rules both for where the rule was and for where it is now, so
            // both ranges can be recomputed in one pass over the comments.
            CommentShiftInfo oldPreShift = null;
            CommentShiftInfo oldNextShift = null;

            CommentShiftInfo newPreShift = null;
            CommentShiftInfo newNextShift = null;

            if (commentUrlInfo == null) return;

            foreach (CommentShiftInfo csi in commentUrlInfo.commentShiftList)
            {
                // Only newShiftInfo is skipped. A rule at exactly oldShiftInfo's position,
                // including oldShiftInfo itself if it is still listed, fails both strict
                // comparisons and is not taken as an old neighbour.
                if (csi == newShiftInfo) continue;
                if (csi.targetPosition < newShiftInfo.targetPosition)
                {
                    if (newPreShift != null)
                    {
                        if (csi.targetPosition > newPreShift.targetPosition)
                            newPreShift = csi;
                    }
                    else
                    {
                        newPreShift = csi;
                    }
                }
                else if (csi.targetPosition > newShiftInfo.targetPosition)
                {
                    if (newNextShift != null)
                    {
                        if (csi.targetPosition < newNextShift.targetPosition)
                            newNextShift = csi;
                    }
                    else
                    {
                        newNextShift = csi;
                    }
                }

                if (csi.targetPosition < oldShiftInfo.targetPosition)
                {
                    if (oldPreShift != null)
                    {
                        if (csi.targetPosition > oldPreShift.targetPosition)
                            oldPreShift = csi;
                    }
                    else
                    {
                        oldPreShift = csi;
                    }
                }
                else if (csi.targetPosition > oldShiftInfo.targetPosition)
                {
                    if (oldNextShift != null)
                    {
                        if (csi.targetPosition < oldNextShift.targetPosition)
                            oldNextShift = csi;
                    }
                    else
                    {
                        oldNextShift = csi;
                    }
                }
            }

            // Each comment is checked against both ranges: [old target, old next) and [new target,
            // new next).
            foreach (nicoComment com in this.comList)
            {
                int pos = com.vpos / 100;
                bool flagOldShift = false;
                bool flagNewShift = false;

                if (pos >= oldShiftInfo.targetPosition)
                {
                    if (oldNextShift != null)
                    {
                        if (pos < oldNextShift.targetPosition)
                            flagOldShift = true;
                    }
                    else
                    {
                        flagOldShift = true;
                    }
                }

                if (pos >= newShiftInfo.targetPosition)
                {
                    if (newNextShift != null)
                    {
                        if (pos < newNextShift.targetPosition)
                            flagNewShift = true;
                    }
                    else
                    {
                        flagNewShift = true;
                    }
                }

                // The new range wins: a comment in both ranges takes the new rule's mode.
                if (flagNewShift)
                {
                    switch (newShiftInfo.mode)
                    {
                        case CommentShiftMode.noShift:
                            com.shiftVPos = com.vpos;
                            break;
                        case CommentShiftMode.prevShift:
                            com.shiftVPos = com.vpos - newShiftInfo.shift * 100;
                            if (com.shiftVPos < 0)
                                com.shiftVPos = 0;
                            break;
                        case CommentShiftMode.backShift:
                            com.shiftVPos = com.vpos + newShiftInfo.shift * 100;
                            break;
                        case CommentShiftMode.setTime:
                            com.shiftVPos = newShiftInfo.viewPos * 100;
                            break;
                    }
                }
                else if (flagOldShift)
                {
                    if (oldPreShift != null)
                    {
                        switch (oldPreShift.mode)
                        {
                            case CommentShiftMode.noShift:
                                com.shiftVPos = com.vpos;
                                break;
                            case CommentShiftMode.prevShift:
                                com.shiftVPos = com.vpos - oldPreShift.shift * 100;
                                if (com.shiftVPos < 0)
                                    com.shiftVPos = 0;
                                break;
                            case CommentShiftMode.backShift:
                                com.shiftVPos = com.vpos + oldPreShift.shift * 100;
                                break;
                            case CommentShiftMode.setTime:
                                com.shiftVPos = oldPreShift.viewPos * 100;
                                break;
                        }
                    }
                    else
                    {
                        com.shiftVPos = com.vpos;
                    }
                }
            }

        }

        /// <summary>
        /// コメントシフト削除
        /// </summary>
        /// <param name="com"></param>
        public void removeCommentShift(CommentShiftInfo removeShiftInfo)
        {
            // The nearest rule below the removed one decides how its comments are shifted once it
            // is gone.
            CommentShiftInfo preShift = null;
            CommentShiftInfo nextShift = null;

            if (commentUrlInfo == null) return;

            foreach (CommentShiftInfo csi in commentUrlInfo.commentShiftList)
            {
                // Skipping the removed rule lets this run whether or not it has already been taken
                // out of commentShiftList.
                if (csi == removeShiftInfo) continue;
                if (csi.targetPosition < removeShiftInfo.targetPosition)
                {
                    if (preShift != null)
                    {
                        if (csi.targetPosition > preShift.targetPosition)
                            preShift = csi;
                    }
                    else
                    {
                        preShift = csi;
                    }
                }
                else if (csi.targetPosition > removeShiftInfo.targetPosition)
                {
                    if (nextShift != null)
                    {
                        if (csi.targetPosition < nextShift.targetPosition)
                            nextShift = csi;
                    }
                    else
                    {
                        nextShift = csi;
                    }
                }
            }

            foreach (nicoComment com in this.comList)
            {
                int pos = com.vpos / 100;
                bool flag = false;

                // Only comments from the removed rule's target up to the next rule (or to the end)
                // are touched.
                if (pos >= removeShiftInfo.targetPosition)
                {
                    if (nextShift != null)
                    {
                        if (pos < nextShift.targetPosition)
                            flag = true;
                    }
                    else
                    {
                        flag = true;
                    }
                }

                if (flag)
                {
                    // The range takes over the mode of the rule below; e.g. rules at 10 (backShift
                    // 3), 30 (removed) and 50: positions 30–49 get vpos+300. With no rule below,
                    // they get their unshifted vpos.
                    if (preShift != null)
                    {
                        switch (preShift.mode)
                        {
                            case CommentShiftMode.noShift:
                                com.shiftVPos = com.vpos;
                                break;
                            case CommentShiftMode.prevShift:
                                com.shiftVPos = com.vpos - preShift.shift * 100;
                                if (com.shiftVPos < 0)
                                    com.shiftVPos = 0;
                                break;
                            case CommentShiftMode.backShift:
                                com.shiftVPos = com.vpos + preShift.shift * 100;
                                break;
                            case CommentShiftMode.setTime:
                                com.shiftVPos = preShift.viewPos * 100;
                                break;
                        }
                    }
                    else
                    {
                        com.shiftVPos = com.vpos;
                    }
                }
            }

        }

        /// <summary>
        /// Re-sorts only the view and before lists by the vpos comparer; comList and afterList keep
        /// their order. List.Sort is not stable, so comments with equal keys may change their
        /// relative order.
        /// </summary>
        public void changePosListSort()
        {
            viewList.Sort(comp_vpos);
            beforeList.Sort(comp_vpos);
        }

        #endregion

    }
    #endregion

}
