/*
 * Loads, refreshes and posts comments for a SayMove video. The numeric video ID from the comment
 * page URL selects an XML comment file on the comment server, in a folder named after the ID
 * rounded down to a thousand; locally saved copies named saymove_ID_timestamp and
 * saymove_ID_update_timestamp can be read instead. loadComment_after builds the full list and
 * records the highest comment number in maxNo, and loadComment_new then keeps only comments above
 * maxNo in updateList, so a full load must come before updates. Play count and tags are scraped
 * from the video page with regexes that staticInit must build first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.Xml;
using System.Web;
using System.Windows.Forms;
using System.Drawing;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player.core
{
    class SayMove : MoviePortal
    {
        #region static変数

        /// <summary>
        /// ＵＲＬを判定する正規表現
        /// </summary>
        private const string REGEX_PTN_sm_uri = @"^http://say-move.org/comeplay.php\?comeid=(?<videoid>[0-9]+)$";

        /// <summary>
        /// コメントを送信するＵＲＬ
        /// </summary>
        private const string POST_COMMENT1_uri = @"http://comment.saymove.org/xmlkaki.php";
        /// <summary>
        /// Each comment is posted to POST_COMMENT1_uri and then to this second endpoint, with the
        /// same body and referer.
        /// </summary>
        private const string POST_COMMENT2_uri = @"http://say-move.org/xmlkaki.php";
        private const string POST_REFERER_uri = @"http://www.sayimg.org/movie.swf";

        /// <summary>
        /// Set only by staticInit. Until it runs these are null, so GetTagsInfo's matching throws,
        /// its catch swallows the error, and play count and tags stay unset.
        /// </summary>
        private static Regex regEx_count = null;
        private static Regex regEx_tagInfo = null;
        private static Regex regEx_tagName = null;

        /// <summary>
        /// 再生数・コメント数取得用正規表現
        /// </summary>
        public const string REGEX_PTN_sm_count = "<b>再生:</b>(?<playCount>[0-9]+)\\s+<b>コメント:</b>(?<commentCount>[0-9]+)\\s+<b>";
        public const string REGEX_tagInfo = "<div\\sid=\"tag_info\"><b>登録タグ:</b>(?<tagInfo>.*)</div><!--\\s/tag_info\\s-->";
        public const string REGEX_tagname = "<a\\shref=\"(?<tagUrl>[^\"]*)\"\\sstyle=\"color:#000000;\">(?<tagName>[^<]*)</a>";


        /// <summary>
        /// ファイル判定用の正規表現
        /// </summary>
        public const string REGEX_PTN_commentFile = "saymove_(?<videoid>[0-9]+)_(?<commentDate>[0-9]{14})";
        public const string REGEX_PTN_updateCommentFile = "saymove_(?<videoid>[0-9]+)_update_(?<commentDate>[0-9]{14})";
        /// <summary>
        /// Both patterns are unanchored, so they match anywhere in a file name. The update pattern
        /// needs "_update_" after the ID, which the plain pattern cannot match, so each file falls
        /// into at most one kind.
        /// </summary>
        private static Regex regex_commentFile = new Regex(REGEX_PTN_commentFile);
        private static Regex regex_updateCommentFile = new Regex(REGEX_PTN_updateCommentFile);

        private const string URI_commentServer = @"http://comment.saymove.org/";
        private const string TAG_URI = @"http://say-move.org/comesearch.php?";


        /// <summary>
        /// 正規表現
        /// </summary>
        /// <param name="regExpIniInfo"></param>
        static public void staticInit(RegExpIniInfo regExpIniInfo)
        {
            // 再生数・コメント数
            try
            {
                // Each pattern comes from the ini settings first. If it lacks a named group read
                // later, or cannot be built at all, the built-in pattern replaces it. For example,
                // an ini pattern with playCount but no commentCount still falls back.
                regEx_count = new Regex(regExpIniInfo.sayMoveCount);
                if (regEx_count.GroupNumberFromName("playCount") == -1)
                {
                    regEx_count = new Regex(REGEX_PTN_sm_count);
                }
                if (regEx_count.GroupNumberFromName("commentCount") == -1)
                {
                    regEx_count = new Regex(REGEX_PTN_sm_count);
                }
            }
            catch
            {
                // Reached when the ini value is null or not a valid regex, since constructing the
                // Regex throws in both cases.
                regEx_count = new Regex(REGEX_PTN_sm_count);
            }

            // タグ取得
            try
            {
                regEx_tagInfo = new Regex(regExpIniInfo.sayMoveTagInfo);
                if (regEx_tagInfo.GroupNumberFromName("tagInfo") == -1)
                {
                    // Only the built-in tag-info pattern gets Singleline, so its ".*" can span
                    // line breaks. An ini pattern is used with default options.
                    regEx_tagInfo = new Regex(REGEX_tagInfo, RegexOptions.Singleline);
                }
            }
            catch
            {
                regEx_tagInfo = new Regex(REGEX_tagInfo, RegexOptions.Singleline);
            }
            try
            {
                // Both tagUrl and tagName must exist, since GetTagsInfo reads both groups from
                // every anchor match.
                regEx_tagName = new Regex(regExpIniInfo.sayMoveTagPattern);
                if (regEx_tagName.GroupNumberFromName("tagUrl") == -1)
                {
                    regEx_tagName = new Regex(REGEX_tagname);
                }
                if (regEx_tagName.GroupNumberFromName("tagName") == -1)
                {
                    regEx_tagName = new Regex(REGEX_tagname);
                }
            }
            catch
            {
                regEx_tagName = new Regex(REGEX_tagname);
            }
        }

        #endregion

        #region メンバー変数
        /// <summary>
        /// 動画ＩＤ
        /// </summary>
        private string videoId;

        /// <summary>
        /// コメントサーバのフォルダ名
        /// </summary>
        private int commentUrlId;

        /// <summary>
        /// Points at the shared CookieControl.sayMoveCookie container once login has run; it is
        /// null before that.
        /// </summary>
        private CookieContainer comment_cookie;
        /// <summary>
        /// Highest comment number loaded so far. loadComment_new treats only numbers above it as
        /// new.
        /// </summary>
        private int maxNo;

        #endregion

        #region コンストラクタ、デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="nglist"></param>
        public SayMove(OptionInfo optionInfo,NGCommentList nglist, Control _parent)
            : base(optionInfo,nglist, _parent)
        {
            maxNo = 0;
        }
        #endregion

        #region パブリックメソッド

        /// <summary>
        /// ログインを行う
        /// </summary>
        /// <returns></returns>
        override public Boolean login(string stUrl)
        {
            // No credentials are sent; login only prepares the cookie container used by later
            // requests.
            isLogin = true;
            // コメント用のＣｏｏｋｉｅＣｏｎｔａｉｎｅｒの初期化
            if (CookieControl.sayMoveCookie == null)
            {
                CookieControl.sayMoveCookie = new CookieContainer();
            }
            // One container is shared by all instances, so cookies carry over between SayMove
            // sessions. It is created on first use.
            comment_cookie = CookieControl.sayMoveCookie;

            return true;
        }


        /// <summary>
        /// SayMove　から　動画のＨＴＭＬデータとコメントを取得する
        /// </summary>
        /// <param name="nCnt">表示するコメント数</param>
        override public void loadComment(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            this.commentUrlInfo = commentUrlInfo;

            // Reset so the full load recomputes the highest comment number from scratch.
            maxNo = 0;

            // タイトル、説明文、コメント一覧ＵＲＬ を取得する
            getCommentXML(commentUrlInfo.commentUrl, nCnt);

            commentGetCount = nCnt;

            // beforeList is not cleared before the load, so repeated loads append to it before
            // this sort.
            beforeList.Sort(MoviePortal.comp_vpos);
        }


        #region ローカルファイルのコメント取得のメソッド
        /// <summary>
        /// ローカルに保存されたコメントを取得する
        /// </summary>
        /// <param name="nCnt">表示するコメント数</param>
        public override void loadLocalComment(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo, int nCnt)
        {
            this.commentUrlInfo = commentUrlInfo;
            bool isReload = true;

            // ローカルのファイルからコメントを取得
            if (optionInfo.commentMode == LoadCommentMode.local && getLocalCommentFile(commentUrlInfo, favoriteInfo))
            {
                isReload = false;
                beforeList.Sort(MoviePortal.comp_vpos);
                commentGetCount = nCnt;
            }

            if (isReload)
            {
                loadComment(commentUrlInfo, nCnt);
            }

        }
        #endregion
        /// <summary>
        /// SayMoveにコメントを送信
        /// </summary>
        /// <param name="mail">メール</param>
        /// <param name="comment">コメント</param>
        /// <returns>エラー時は０以外</returns>
        override public int PostComment(string mail, string comment, int vpos)
        {
            // Undoes the display shift, so the server receives the position on the video's own
            // timeline.
            vpos = backShiftCommentVPos(vpos);

            // A Hashtable's enumeration order is unspecified, so the parameters may appear in any
            // order in the body.
            Hashtable param = new Hashtable(6);
            param["comeid"] = videoId;
            param["genkai"] = "1000";
            param["vpos"] = vpos.ToString();
            // Only the free-text fields are URL-encoded; the other values are digits or a fixed
            // string.
            param["mail"] = HttpUtility.UrlEncode(mail);
            param["comebun"] = HttpUtility.UrlEncode(comment);

            //日付には1970/01/01からの時間を秒数で入力する
            DateTime dtNow = System.DateTime.Now;		//現在の時刻
            // date is the whole number of seconds from this fixed base moment to the local
            // DateTime.Now. The long cast drops the fraction: 90.7 seconds past the base gives
            // "90".
            DateTime dtBase = new DateTime(1970, 1, 1, 9, 0, 0);	//基準となる日付
            TimeSpan tsRange = dtNow - dtBase;          //日時の差
            long lSec = (long)tsRange.TotalSeconds;     //日時差を秒数で取得
            param["date"] = lSec.ToString();

            string stData = "";
            // Joins key=value pairs with '&'. The first pair is appended bare, and each later pair
            // gets '&' first, so there is no leading separator.
            foreach (string key in param.Keys)
            {
                if (stData.Length > 0)
                {
                    stData += "&";
                }
                stData += String.Format("{0}={1}", key, param[key]);
            }

            // Both responses are discarded, and the method returns 0 whatever either request
            // returns. Any exception from HttpPostUTF8 propagates to the caller.
            string content = HttpPostUTF8(POST_COMMENT1_uri, stData, POST_REFERER_uri, ref comment_cookie);
            content = HttpPostUTF8(POST_COMMENT2_uri, stData, POST_REFERER_uri, ref comment_cookie);

            return 0;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// Reads previously saved comment files for the video instead of downloading them. Returns
        /// true when at least one file was loaded.
        /// </summary>
        public bool getLocalCommentFile(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo)
        {
            bool isFound = false;
            List<string> commentFileNames = new List<string>();
            List<string> commentUpdateFileNames = new List<string>();

            // ローカルファイルから回収した日時から〜時間以内ならばローカルファイルを読み込む
            int interval = optionInfo.recentLoadCommentInterval;
            // Favorites registered more than seven days ago use loadCommentInterval; newer
            // favorites, and loads with no favorite, use recentLoadCommentInterval. The value is
            // in hours, and 0 accepts files of any age.
            if (favoriteInfo != null)
            {
                TimeSpan ts2 = DateTime.Now - favoriteInfo.registerDate;
                if (ts2.TotalDays > 7)
                {
                    interval = optionInfo.loadCommentInterval;
                }
            }

            // 動画IDを取得
            Regex regEx = new Regex(REGEX_PTN_sm_uri);
            // Also sets videoId and commentUrlId, which getNewComment relies on later.
            Match match = regEx.Match(commentUrlInfo.commentUrl);
            if (match.Success)
            {
                videoId = match.Groups["videoid"].ToString();
                try
                {
                    // The regex allows only digits, so Parse fails only when the ID exceeds int's
                    // range, and then no local files are used. commentUrlId rounds down to a
                    // thousand: 12345 gives 12000.
                    int id = int.Parse(videoId);
                    commentUrlId = id - (id % 1000);
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Lists candidate files in commentPath by the ID prefix; the regexes below sort them
            // into full dumps and update dumps.
            string[] files = System.IO.Directory.GetFiles(optionInfo.commentPath, "saymove_" + videoId + "_*." + saveCommentFileExt);

            foreach (string filename in files)
            {
                System.IO.FileInfo fi = new FileInfo(filename);
                match = regex_commentFile.Match(fi.Name);
                if (match.Success)
                {
                    if (interval == 0)
                    {
                        commentFileNames.Add(filename);
                    }
                    else
                    {
                        // 有効範囲かどうか
                        string dateText = match.Groups["commentDate"].ToString();
                        try
                        {
                            // The 14-digit stamp in the name is parsed by TenUtils.getDateTime,
                            // and a name that fails to parse is skipped. With interval 24, a file
                            // stamped 30 hours ago is ignored and one stamped 10 hours ago is
                            // kept.
                            DateTime fDateTime = TenUtils.getDateTime(dateText);
                            TimeSpan ts = DateTime.Now - fDateTime;
                            if (ts.TotalHours <= (double)interval)
                            {
                                commentFileNames.Add(filename);
                            }
                        }
                        catch
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    // Update files go through the same age filter as full dumps.
                    match = regex_updateCommentFile.Match(fi.Name);
                    if (match.Success)
                    {
                        // 有効範囲かどうか
                        if (interval == 0)
                        {
                            commentUpdateFileNames.Add(filename);
                        }
                        else
                        {
                            // 有効範囲かどうか
                            string dateText = match.Groups["commentDate"].ToString();
                            try
                            {
                                DateTime fDateTime = TenUtils.getDateTime(dateText);
                                TimeSpan ts = DateTime.Now - fDateTime;
                                if (ts.TotalHours <= (double)interval)
                                {
                                    commentUpdateFileNames.Add(filename);
                                }
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }
                }
            }

            // 過去ログファイルの読み込み
            for (int ii = 0; ii < commentFileNames.Count; ii++)
            {
                // The first accepted full dump fills comList through loadComment_after. Each
                // further one is treated as an update that adds only comments numbered above
                // maxNo.
                string filename = commentFileNames[ii];

                // ファイル読み込み
                string content = loadLocalCommentFile(filename);
                MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content), false);
                XmlTextReader reader = new XmlTextReader(ms);

                if (ii == 0)
                {
                    loadComment_after(reader);
                    isFound = true;
                }
                else
                {
                    loadComment_new(reader);
                    updateCommentInit();
                    isFound = true;
                }
            }

            // Update files are applied only when exactly one full dump was accepted; with zero or
            // several, they are ignored.
            if (commentFileNames.Count == 1)
            {
                // 新着ファイルの読み込み
                for (int ii = 0; ii < commentUpdateFileNames.Count; ii++)
                {
                    string filename = commentUpdateFileNames[ii];

                    // ファイル読み込み
                    string content = loadLocalCommentFile(filename);
                    MemoryStream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content), false);
                    XmlTextReader reader = new XmlTextReader(ms);

                    loadComment_new(reader);
                    updateCommentInit();
                    isFound = true;
                }
            }

            // Tags and play count come from the live page, and only when local comments were
            // found, because otherwise loadComment fetches them.
            if (isFound)
            {
                // タグ情報取得
                GetTagsInfo(commentUrlInfo.commentUrl);
            }

            // Replaces the last_res value read from the XML with the number of comments actually
            // in comList.
            commentCount = comList.Count;
            return isFound;
        }

        /// <summary>
        /// Returns the whole file as UTF-8 text. A missing file raises an exception instead of
        /// returning empty text, and getLocalCommentFile does not catch it.
        /// </summary>
        public string loadLocalCommentFile(string filename)
        {
            System.IO.FileStream fs = null;
            System.IO.StreamReader sr = null;

            if (!System.IO.File.Exists(filename))
            {
                throw new Exception("ファイルがありません。");
            }

            try
            {
                fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(fs, System.Text.Encoding.UTF8);
                string content = sr.ReadToEnd();
                return content;
            }
            finally
            {
                // Each close is tried separately and its errors are swallowed. A failure closing
                // the reader neither hides the returned content nor stops the stream from being
                // closed.
                if (sr != null)
                {
                    try
                    {
                        sr.Close();
                    }
                    catch { }
                }

                if (fs != null)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// コメント一覧はＸＭＬに記述されているので、それを取り込む
        /// </summary>
        /// <param name="URI"></param>
        /// <param name="commentCount"></param>
        private void getCommentXML(string URI, int commentCount)
        {
            // Stays 0 if the digits overflow int. The request then goes to folder 0, while the
            // path still uses the videoId text.
            int videId = 0;

            // 動画ＩＤ、コメント一覧ＵＲＬ取得を取得
            Regex regEx = new Regex(REGEX_PTN_sm_uri);
            Match match = regEx.Match(URI);
            if (match.Success)
            {
                videoId = match.Groups["videoid"].ToString();
                try
                {
                    videId = int.Parse(videoId);
                }
                catch (Exception ex)
                {
                    videId = 0;
                }
            }
            else
            {
                // A URL that does not match leaves videoId unchanged and loads nothing.
                return;
            }

            string tmpURI;

            tmpURI = URI_commentServer;
            // Comments live in a folder named by the ID rounded down to the nearest thousand. For
            // ID 12345 the path becomes "12000/12345.xml" under the comment server.
            commentUrlId = videId - (videId % 1000);

            tmpURI += commentUrlId.ToString() + "/" + videoId + ".xml";

            DateTime date = DateTime.Now;
            string dt;

            // The time parameter joins year, zero-based month and day with no separators, then the
            // milliseconds elapsed in the current hour. At minute 2, second 3, millisecond 4, that
            // last part is (2*60+3)*1000+4 = 123004, so the URL changes as time passes.
            dt = (date.Year) + "" + (date.Month - 1) + "" + (date.Day);
            int mdata = ((date.Minute * 60) + date.Second) * 1000 + date.Millisecond;
            dt += "" + (mdata);

            tmpURI += "?time=" + dt;

            string content2 = HttpGet(tmpURI, ref comment_cookie);
            // An empty or null response stops here, before saving, parsing and the tag lookup.
            if (content2 == null || content2.Length == 0)
            {
                return;
            }

            // The raw XML is saved before parsing, so local mode can reload it later through
            // getLocalCommentFile.
            if (optionInfo.commentAutoSave)
            {
                saveAutoComment("saymove_" + videoId, content2);
            }

            System.IO.MemoryStream ms2 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content2), false);
            XmlTextReader reader = new XmlTextReader(ms2);

            // Must run before any getNewComment call, because it sets maxNo.
            loadComment_after(reader);

            // 動画の再生数、タグを取得
            GetTagsInfo(URI);
        }

        /// <summary>
        /// 新たに取得したコメントを表示
        /// </summary>
        /// <param name="nCnt">表示するコメント数</param>
        public override void getNewComment(int nCnt)
        {
            string tmpURI;
            tmpURI = URI_commentServer;

            // Reuses commentUrlId and videoId from the last getCommentXML or getLocalCommentFile
            // call; before either has run, they hold 0 and null.
            tmpURI += commentUrlId.ToString() + "/" + videoId + ".xml";

            DateTime date = DateTime.Now;
            string dt;

            dt = (date.Year) + "" + (date.Month - 1) + "" + (date.Day);
            int mdata = ((date.Minute * 60) + date.Second) * 1000 + date.Millisecond;
            dt += "" + (mdata);

            tmpURI += "?time=" + dt;

            string content2 = HttpGet(tmpURI, ref comment_cookie);
            if (content2 == null || content2.Length == 0)
            {
                return;
            }

            // Saved under the update naming, so getLocalCommentFile later treats it as an update
            // file.
            if (optionInfo.commentAutoSave)
            {
                saveAutoUpdateComment("saymove_" + videoId, content2);
            }

            System.IO.MemoryStream ms2 = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(content2), false);
            XmlTextReader reader = new XmlTextReader(ms2);

            // Replaces updateList with the comments numbered above maxNo and advances maxNo.
            loadComment_new(reader);
        }

        /// <summary>
        ///コメントを読み込む
        /// </summary>
        private void loadComment_after(XmlTextReader reader)
        {
            // comList is replaced here, but beforeList is only appended to, so comments from
            // earlier loads stay in it.
            comList = new List<nicoComment>();
            nicoComment.comment_uid_comparer com_comp = new nicoComment.comment_uid_comparer();
            nicoComment com;

            // 指定したコメント番号以上のコメントを検索
            string it;
            nicoComment.comment_vpos_comparer comp_vpos = new nicoComment.comment_vpos_comparer();

            if (reader != null)
            {
                // Neither the reader nor the document has a resolver, so external references in
                // the XML are not fetched while loading.
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(reader);

                // <thread>
                // 	<leaf> =ああ<_leaf>
                // 	<global_num>4557601</global_num>
                // 	<last_res>1088</last_res>
                // 	<ticket>1645-1048204836</ticket>
                // 	<revision>1</revision>
                // </thread>

                XmlNode node = doc.GetElementsByTagName("thread")[0];
                // Reads the last_res attribute of the first thread element. A missing element, a
                // missing attribute or a non-numeric value all end in the catch and give 0.
                try
                {
                    it = node.Attributes["last_res"].Value;
                    commentCount = int.Parse(it);
                }
                catch (Exception ex)
                {
                    commentCount = 0;
                }

                Color comment_color = TenUtils.getCommentColor(this.commentColor);

                // 投稿したコメント
                XmlNodeList nodeList2 = doc.GetElementsByTagName("chat");
                foreach (XmlNode node2 in nodeList2)
                {
                    com = new nicoComment(node2, _parent, optionInfo);
                    // maxNo ends as the largest comment number in this load, whatever the order of
                    // the chat elements.
                    if (maxNo < com.no)
                    {
                        maxNo = com.no;
                    }
                    com.init(comment_color);
                    this.shiftCommentVPos(com);
                    comList.Add(com);
                    beforeList.Add(com);
                    // Keeps the UI message loop running while a large comment file loads.
                    Application.DoEvents();
                }

                beforeList.Sort(comp_vpos);
            }
        }

        /// <summary>
        ///コメントを読み込む
        /// </summary>
        private void loadComment_new(XmlTextReader reader)
        {
            // Cleared first, so updateList holds only the comments from this one update.
            updateList.Clear();

            if (reader != null)
            {
                reader.XmlResolver = null;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                nicoComment com;
                doc.Load(reader);

                // <thread>
                // 	<leaf> =ああ<_leaf>
                // 	<global_num>4557601</global_num>
                // 	<last_res>1088</last_res>
                // 	<ticket>1645-1048204836</ticket>
                // 	<revision>1</revision>
                // </thread>

                XmlNode node = doc.GetElementsByTagName("thread")[0];
                string it;
                int last_res;

                // commentCount only grows. A last_res smaller than the current count is ignored,
                // and any read or parse failure leaves the count unchanged.
                try
                {
                    it = node.Attributes["last_res"].Value;
                    last_res = int.Parse(it);
                    if (commentCount < last_res)
                    {
                        commentCount = last_res;
                    }
                }
                catch (Exception ex)
                {
                }

                Color comment_color = TenUtils.getCommentColor(this.commentColor);
                // Ends as the number of the last new comment in document order. With maxNo 10 and
                // chats numbered 9, 11, 12, updateList gets 11 and 12, and maxNo becomes 12.
                int saveDataPos = maxNo;

                // 投稿したコメント
                XmlNodeList nodeList2 = doc.GetElementsByTagName("chat");
                foreach (XmlNode node2 in nodeList2)
                {
                    com = new nicoComment(node2, _parent, optionInfo);
                    // Comments at or below the previous maxNo are built but then dropped.
                    if (com.no > maxNo)
                    {
                        updateList.Add(com);
                        saveDataPos = com.no;
                    }

                    Application.DoEvents();
                }

                maxNo = saveDataPos;
            }
        }
        #endregion

        /// <summary>
        /// 動画の再生数、コメント数、タグを取得する
        /// </summary>
        /// <param name="url"></param>
        protected void GetTagsInfo(string url)
        {
            string stText;
            // A fresh container is used for the page fetch, so these requests do not share the
            // comment cookies.
            CookieContainer cookie = new CookieContainer();

            try
            {
                // Script, object, link and noscript blocks are stripped first, so the count and
                // tag patterns run on less markup.
                string html = getTagInfoHtml(HttpGet(url, ref cookie));

                // 再生・コメント数
                Match match = regEx_count.Match(html);
                // Only playCount is read. A non-numeric value sets it to 0, and a failed match
                // leaves it as it was.
                if (match.Success)
                {
                    stText = match.Groups["playCount"].ToString();
                    try
                    {
                        playCount = int.Parse(stText);
                    }
                    catch
                    {
                        playCount = 0;
                    }
                }

                // タグ
                match = regEx_tagInfo.Match(html);
                if (match.Success)
                {
                    stText = match.Groups[0].ToString();
                    string tags = match.Groups["tagInfo"].ToString();
                    // A blank tag section ends the method, with playCount already set.
                    if (tags == null || tags.Trim().Length == 0)
                    {
                        return;
                    }
                    MatchCollection matches = regEx_tagName.Matches(tags);
                    foreach (Match match2 in matches)
                    {
                        string url2 = match2.Groups["tagUrl"].ToString();
                        // Only anchors whose URL starts with TAG_URI count as tags, and blank
                        // names are skipped. Tags are appended to tagList without a duplicate
                        // check.
                        if (url2 != null && url2.StartsWith(TAG_URI))
                        {
                            stText = match2.Groups["tagName"].ToString();
                            if (stText != null && stText.Trim().Length > 0)
                            {
                                tagList.Add(stText);
                            }
                        }


                    }
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// 不要な情報を省いたコメント取得用のHTMLを返す
        /// </summary>
        /// <param name="stHtml"></param>
        /// <returns></returns>
        private string getTagInfoHtml(string stHtml)
        {
            // Strips each block from an opening marker to its closing tag, repeating passes until
            // one removes nothing.
            bool isRemove = true;
            StringBuilder sb = new StringBuilder();


            // <object 		・・・ </object>
            // <script 		・・・ </script>
            // <link 		・・・ />
            // <noscript>	・・・ </noscript>

            string[] removeTags = { "<object ", "<script ", "<link ", "<noscript>" };
            string[] removeTagsEnd = { "</object>", "</script>", "</link>", "</noscript>" };
            string errorEndTag = "/>";

            // Searches run on a lowercase copy so that "<SCRIPT " also matches. Indexes found
            // there are applied to sb, and the copy is rebuilt after each removal so the two stay
            // aligned.
            string lowHtml = stHtml.ToLower();
            sb.Append(stHtml);

            while (isRemove)
            {
                isRemove = false;
                for (int ii = 0; ii < removeTags.Length; ii++)
                {
                    int startIndex = lowHtml.IndexOf(removeTags[ii]);
                    if (startIndex != -1)
                    {
                        // The closing tag is searched from the opening's position. If it is
                        // absent, the first "/>" after the opening ends the block instead, as for
                        // "<link rel=x />". If neither is found, this marker is left in place and
                        // the next one is tried.
                        int endIndex = lowHtml.IndexOf(removeTagsEnd[ii], startIndex);
                        int len;
                        if (endIndex == -1)
                        {
                            endIndex = lowHtml.IndexOf(errorEndTag, startIndex);
                            if (endIndex == -1)
                            {
                                continue;
                            }
                            len = errorEndTag.Length;

                        }
                        else
                        {
                            len = removeTagsEnd[ii].Length;
                        }

                        // Removes through the end of the closing tag. For "<script a>x</script>"
                        // at index 0, endIndex is 11 and len is 9, so 20 characters go.
                        sb.Remove(startIndex, (endIndex + len - startIndex));
                        isRemove = true;
                        lowHtml = sb.ToString().ToLower();
                    }
                }
            }

            // isRemove is set only after a removal, so the loop ends once a full pass over the
            // four markers removes nothing.
            return sb.ToString();
        }
    }
}
