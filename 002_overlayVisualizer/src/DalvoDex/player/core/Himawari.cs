/*
 * Implements a comment portal for one video site on top of MoviePortal. It takes a numeric video
 * id from a page URL and scrapes a key and group id from the page HTML. It requests the comment
 * XML with them and turns each comment into a nicoComment added to comList and beforeList.
 * Comments come either from the network or from saved files. Later polling through getNewComment
 * fills updateList only with comments not already held. Posting sends a form POST and keeps a
 * local copy in posted until the next update pass hands it on. staticInit must run before any page
 * is parsed, since the key and group id regexes start out null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Drawing;
using System.Net;
using System.Web;
using System.Windows.Forms;
using System.Collections;
using System.Xml;

using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player.core
{
    // @cond
    /// <summary>
    /// うぷろだ（http://himado.in/）用ポータルクラス
    /// </summary>
    public class Himawari : MoviePortal
    {
        /// <summary>
        /// HIMAWARIのURLチェック用の正規表現パターン
        /// </summary>
        private const string REGEX_PTN_himado_uri = "^http://himado.in/(?<videoid>[0-9]+)$";

        /// <summary>
        /// HIMAWARIのアクセスURL（コメント取得）
        /// </summary>
        private const string URI_getCommentData = "http://himado.in/?mode=comment&";

        /// <summary>
        /// HIMAWARIのアクセスURL（動画情報取得）
        /// </summary>
        private const string URI_getMovieInfo = "http://himado.in/?mode=movie&id=";

        /// <summary>
        /// HIMAWARIのアクセスURL（コメント書き込み）
        /// </summary>
        private const string URI_writeCommentUrl = "http://himado.in/";


        /// <summary>
        /// HIMAWARIのRefererの設定値
        /// </summary>
        private const string URI_writeRefererUrl = "http://himado.in/player.swf";

        /// <summary>
        /// base解析用正規表現パターン
        /// </summary>
        private const string REGEX_PTN_base = "^\\<packet\\>\\<base d=\"(?<baseTime>.*)\" /\\>$";

        /// <summary>
        /// com解析用正規表現パターン
        /// </summary>
        private const string REGEX_PTN_comment = "^\\<c p=\"(?<info>.*)\"\\s*\\>(?<comment>.*)\\</c\\>$";

        /// <summary>
        /// d解析用正規表現パターン
        /// </summary>
        private const string REGEX_PTN_user = "^\\<d n=\"(?<userNo>.*)\"\\s*u=\"(?<userId>.*)\"\\s*/\\>$";

        /// <summary>
        /// groupId解析用正規表現パターン
        /// </summary>
        public const string REGEX_PTN_groupId = "\\<input\\s+type=\"hidden\"\\s+name=\"group_id\"\\s+value=\"(?<groupId>[0-9,]*)\"\\>";

        /// <summary>
        /// key解析用正規表現パターン
        /// </summary>
        public const string REGEX_PTN_key = "\\<input\\s+type=\"hidden\"\\s+name=\"key\"\\s+value=\"(?<key>[0-9]*)\">";

        /// <summary>
        /// Matches saved full comment-file names: the prefix, the numeric video id, then a 14-digit
        /// timestamp that TenUtils.getDateTime reads. The pattern is not anchored, but an
        /// update-file name still fails it, because the word update sits where the timestamp digits
        /// are expected.
        /// </summary>
        public const string REGEX_PTN_commentFile = "himado_(?<videoid>[0-9]+)_(?<commentDate>[0-9]{14})";
        /// <summary>
        /// Matches saved update-file names, which carry an extra update segment between the video
        /// id and the 14-digit timestamp.
        /// </summary>
        public const string REGEX_PTN_updateCommentFile = "himado_(?<videoid>[0-9]+)_update_(?<commentDate>[0-9]{14})";

        /// <summary>
        /// Shared patterns that each match one line of comment XML. The text is split after every
        /// closing c tag and every self-closing tag before matching, so ^ and $ apply to a single
        /// element.
        /// </summary>
        private static Regex regex_base = new Regex(REGEX_PTN_base);
        private static Regex regex_com = new Regex(REGEX_PTN_comment);
        private static Regex regex_user = new Regex(REGEX_PTN_user);
        private static Regex regex_commentFile = new Regex(REGEX_PTN_commentFile);
        private static Regex regex_updateCommentFile = new Regex(REGEX_PTN_updateCommentFile);

        /// <summary>
        /// ビデオID
        /// </summary>
        private string videoId;

        /// <summary>
        /// ログイン用CookieContainer
        /// </summary>
        private CookieContainer cookie_login;

        /// <summary>
        /// コメント取得、書き込み用key
        /// </summary>
        private string commentKey;

        /// <summary>
        /// コメント取得、書き込み用group_id
        /// </summary>
        private string groupId;

        /// <summary>
        /// Local display copy of the last successfully posted comment. parseNewCommentInfo moves it
        /// to the front of updateList and then clears it, so it is handed on once.
        /// </summary>
        private nicoComment posted = null;

        /// <summary>
        /// Built by staticInit from the ini patterns and null until then, so parseMoviePortalHtml
        /// throws if it runs first.
        /// </summary>
        internal static Regex regex_key = null;
        internal static Regex regex_groupId = null;

        /// <summary>
        /// Falls back to the built-in pattern in two cases: the ini pattern does not compile (the
        /// bare catch takes the Regex constructor's exception), or it lacks the named group that
        /// parseMoviePortalHtml reads. GroupNumberFromName returns -1 for an unknown name. The two
        /// patterns are checked separately, so one may come from the ini and the other from the
        /// constants.
        /// </summary>
        public static void staticInit(RegExpIniInfo regExpIniInfo)
        {
            try
            {
                regex_groupId = new Regex(regExpIniInfo.himawariGroupId);
                if (regex_groupId.GroupNumberFromName("groupId") == -1)
                {
                    // 正しいグループ名がなければ、システムで使うものに合わせる
                    regex_groupId = new Regex(REGEX_PTN_groupId);
                }
            }
            catch
            {
                regex_groupId = new Regex(REGEX_PTN_groupId);
            }

            try
            {
                regex_key = new Regex(regExpIniInfo.himawariGetKey);
                if (regex_key.GroupNumberFromName("key") == -1)
                {
                    // 正しいグループ名がなければ、システムで使うものに合わせる
                    regex_key = new Regex(REGEX_PTN_key);
                }
            }
            catch
            {
                regex_key = new Regex(REGEX_PTN_key);
            }
        }

        /// <summary>
        /// Attaches setHttpPostHeader to the base class's onSetHttpPostHeader event, once per
        /// instance.
        /// </summary>
        public Himawari( OptionInfo optionInfo, NGCommentList nglist, Control _parent )
            : base(optionInfo, nglist, _parent)
        {
            onSetHttpPostHeader += new SetHttpHeaderDelegate(setHttpPostHeader);
        }

        /// <summary>
        /// ログインを行う（今はログインしていない）
        /// </summary>
        /// <param name="stUrl"></param>
        /// <returns></returns>
        public override bool login( string stUrl )
        {
            // No request is sent; only the flag is set, which lets getMovieInfo(URI) proceed, and
            // the result is always true.
            isLogin = true;

            // The container lives in a static slot of CookieControl, so every instance shares the
            // same cookies; it is created only on first use.
            if (CookieControl.himawariCookie == null)
            {
                CookieControl.himawariCookie = new CookieContainer();
            }
            cookie_login = CookieControl.himawariCookie;

            return true;
        }

        /// <summary>
        /// 新規コメント取得
        /// </summary>
        public override void getNewComment(int nCnt)
        {
            // Builds the same query as getCommentData: id and limit, key and group_id only when
            // the page scrape found them, and start always 0. It relies on videoId, commentKey and
            // groupId already being set by an earlier load.
            string stUrl = URI_getCommentData + "id=" + videoId ;

            stUrl += "&limit=" + nCnt;

            if (commentKey != null)
            {
                stUrl += "&key=" + commentKey;
            }
            if (groupId != null)
            {
                stUrl += "&group_id=" + groupId;
            }

            stUrl += "&start=" + "0";

            stUrl += "&ver=20100220";

            string st = HttpGet(stUrl, ref cookie_login);
            // An empty or whitespace-only reply ends the poll here, so the movie counts below are
            // not refreshed either.
            if (st == null || st.Trim().Length == 0)
            {
                return;
            }

            // 自動コメント保存
            if (optionInfo.commentAutoSave)
            {
                // The raw reply is saved before newlines are inserted, matching what
                // loadLocalCommentFile expects to re-split when reading it back.
                saveAutoUpdateComment("himado_" + videoId, st);
            }

            // 改行でラインを区切る
            st = st.Replace("</c>", "</c>\n");
            // Inserting a newline after each closing c tag and each self-closing tag puts every
            // element on its own line for the anchored line regexes.
            st = st.Replace("/>", "/>\n");

            parseNewCommentInfo(st);

            // 動画情報を更新
            string uriVideoInfo = URI_getMovieInfo + videoId;

            // After the comment pass, counts are refreshed through parseUpdateMovieInfo, which
            // keeps the old values when a field cannot be read.
            st = HttpGet(uriVideoInfo, ref cookie_login);

            if (st == null || st.Length == 0)
            {
                return;
            }

            parseUpdateMovieInfo(st);
        }

        /// <summary>
        /// コメント投稿
        /// </summary>
        public override int PostComment(string mail, string comment, int vpos)
        {
            DateTime dCrnt = DateTime.Now;
            DateTime dt19700101 = new DateTime(1970, 1, 1, 9, 0, 0);
            TimeSpan ts = dCrnt - dt19700101;
            // Whole seconds between now and the fixed reference DateTime above, both in local
            // clock time. The same number goes into the POST body and the local copy, so
            // parseNewCommentInfo can later match the server's copy when its dateValue equals it.
            System.Int64 lt = (long)ts.TotalSeconds;

            // VPOSをずらして投稿する
            vpos = this.backShiftCommentVPos(vpos);

            // POSTデータ作成
            string stPostData = "";
            stPostData += "mail=" + HttpUtility.UrlEncode(mail);
            stPostData += "&adddate=" + lt.ToString();
            stPostData += "&id=" + this.videoId;
            stPostData += "&vpos=" + vpos.ToString();
            stPostData += "&comment=" + HttpUtility.UrlEncode(comment);

            // Only the first entry of a comma-separated group id is posted: for "12,34" nKanmaIdx
            // is 2 and group%5Fid=12 is sent, while "56" is sent whole. %5F is the URL-encoded
            // underscore. When groupId is null the parameter goes out with an empty value, since
            // concatenating null adds nothing.
            int nKanmaIdx = -1;
            if (groupId != null)
            {
                nKanmaIdx = groupId.IndexOf(",");
            }
            if (nKanmaIdx != -1)
            {
                string temp = groupId.Substring(0, nKanmaIdx);
                stPostData += "&group%5Fid=" + temp;
            }
            else
            {
                stPostData += "&group%5Fid=" + groupId;
            }

            stPostData += "&mode=comment";

            // POST送信
            string stResult = HttpPostUTF8(URI_writeCommentUrl, stPostData, URI_writeRefererUrl, ref cookie_login);
            // Any reply other than the exact text true, null included, counts as failure and
            // returns -1 without building a local copy.
            if (!"true".Equals(stResult))
            {
                return -1;
            }

            // 画面に書き込んだコメントを設定
            Color defaultColor = TenUtils.getCommentColor(commentColor);
            // Control.Invoke runs the delegate on the UI thread and waits for it, so posted is set
            // before 0 is returned. The copy gets number commentCount + 1, user id self and isPost
            // true. Its vpos is the already back-shifted value, to which shiftCommentVPos is then
            // applied.
            _parent.Invoke(new PostCommentInvoke(
                delegate
                {
                        nicoComment posted = new nicoComment(comment, lt.ToString(), commentCount + 1, vpos, mail, "self", _parent,optionInfo);
                        posted.isPost = true;   // 投稿したコメントは、isPostをtrueにしておく（DLごとにUser_idが生成されるので判定はこの項目で行う）
                        posted.init(defaultColor);
                        this.shiftCommentVPos(posted);
                        this.posted = posted;
                
                }
            ));
            return 0;
        }

        /// <summary>
        /// HTTPヘッダー追加処理
        /// </summary>
        /// <param name="req">設定対象</param>
        protected void setHttpPostHeader(HttpWebRequest req)
        {
            // Runs through onSetHttpPostHeader and sets the user agent, the Origin header,
            // accepted compression and preferred languages on each POST.
            req.UserAgent = MoviePortal.userAgent;
            req.Headers.Add("Origin", URI_writeCommentUrl);
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.Headers.Add("Accept-Language", @"ja,en-US;q=0.8,en;q=0.6");
        }

        /// <summary>
        /// コメントを読み込み
        /// </summary>
        /// <param name="commentUrlInfo">コメントのURL情報</param>
        /// <param name="nCnt">一度に読み込む件数（0:無制限）</param>
        public override void loadComment(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            // Stored first because getMovieInfo() and loadLocalCommentFile read commentUrlInfo.
            this.commentUrlInfo = commentUrlInfo;

            // getCommentData scrapes the page for key and group id first, so nothing loads unless
            // the URL matches the video-page pattern; a null or blank result becomes an exception.
            string st = getCommentData(commentUrlInfo.commentUrl, nCnt);
            if (st == null || st.Trim().Length == 0)
            {
                throw new Exception("コメントが取得できませんでした");
            }
            // Uses the static parser with this portal as target, appending to its comList and
            // beforeList.
            parseCommentInfo(st, this);

            // VPOSで再度ソートする。
            this.beforeList.Sort(MoviePortal.comp_vpos);

            this.commentGetCount = nCnt;

        }

        /// <summary>
        /// コメント公開処理用HTTPヘッダー設定
        /// </summary>
        /// <param name="req">設定対象</param>
        private void setCommentHttpGetHeader(HttpWebRequest req)
        {
            // Attached only for the duration of the comment request in getCommentData.
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.Referer = URI_writeRefererUrl;
            req.KeepAlive = true;
        }

        /// <summary>
        /// コメントを取得
        /// </summary>
        /// <param name="URI">URI</param>
        /// <param name="commentCount">取得件数</param>
        /// <returns>コメント（取得失敗時はnull）</returns>
        private string getCommentData(string URI, int commentCount)
        {
            // 画面情報を取得
            this.getMovieInfo(URI);
            // チェックがうまくいかなかった
            if (this.videoId == null)
            {
                // Returns null while videoId is still unset, for example when no URL has matched
                // the video-page pattern yet.
                return null;
            }

            // コメント情報取得URLを生成
            string commentUrl = URI_getCommentData + "id=" + this.videoId;

            commentUrl += "&limit=" + commentCount;

            if (this.commentKey != null)
            {
                commentUrl += "&key=" + this.commentKey;
            }
            if (this.groupId != null)
            {
                commentUrl += "&group_id=" + this.groupId;
            }

            commentUrl += "&start=" + "0";

            commentUrl += "&ver=20100220";

            this.commentUrl = commentUrl;

            // コメント取得
            this.onSetHttpGetHeader += new SetHttpHeaderDelegate(this.setCommentHttpGetHeader);
            string st = HttpGet(commentUrl, ref cookie_login);
            // Setting the event to null removes every handler on onSetHttpGetHeader, not only the
            // one added just above.
            this.onSetHttpGetHeader = null;
            if (st == null)
            {
                return null;
            }

            // 自動コメント保存
            if (optionInfo.commentAutoSave)
            {
                // Files on disk hold the server text before newline insertion;
                // loadLocalCommentFile repeats the same splitting when reading them.
                saveAutoComment("himado_" + this.videoId, st);
            }

            // </c>と/>がある行の行末に、改行コードを付加する
            st = st.Replace("</c>", "</c>\n");
            st = st.Replace("/>", "/>\n");
            return st;
        }

        /// <summary>
        /// 保存済みのコメントがあれば取得し、
        /// 見つからなかったらサイトから取得する
        /// </summary>
        /// <param name="commentUrlInfo">URI等のアドレス情報</param>
        /// <param name="favoriteInfo">お気に入り情報</param>
        /// <param name="nCnt">一度に読み込む件数</param>
        public override void loadLocalComment(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo, int nCnt)
        {
            this.commentUrlInfo = commentUrlInfo;

            // コメント取得
            bool firstComment = true;
            // Local files are tried only in local mode. In any other mode, or when no file in the
            // window is found, comments are fetched from the network as in loadComment.
            if (optionInfo.commentMode == LoadCommentMode.local)
            {
                // ローカルファイルだけで、コメントを取得してみる
                // 検索でひっかからなければ、firstComment=trueのまま
                if (getLocalCommentFile(commentUrlInfo,favoriteInfo))
                {
                    firstComment = false;
                }
            }

            if (firstComment)
            {
                string st = getCommentData(commentUrlInfo.commentUrl, nCnt);
                if (st == null || st.Trim().Length == 0)
                {
                    throw new Exception("コメントが取得できませんでした");
                }
                parseCommentInfo(st, this);
            }

            // VPOSで再度ソートする。
            this.beforeList.Sort(MoviePortal.comp_vpos);

            this.commentGetCount = nCnt;

        }

        /// <summary>
        /// ローカルファイルから指定したURLのコメントを取得する
        /// </summary>
        /// <param name="commentUrlInfo">URL等の情報</param>
        /// <param name="favoriteInfo">お気に入り情報（nullの場合はチェックしない）</param>
        /// <returns></returns>
        public bool getLocalCommentFile(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo)
        {
            // Collects the saved full and update files for the video, keeps those inside the time
            // window, and loads them: the first full file as the base set, later full files and
            // update files as updates.
            bool ret = false;
            List<string> files = new List<string>();            // コメントフルファイルのリスト
            List<string> updateFiles = new List<string>();      // 更新コメントファイルのリスト

            // ここで今回のコメント保持時間よりも前のファイルはnullか0になるので、リストに登録されることはない
            int nInterval = optionInfo.recentLoadCommentInterval;
            // The window in hours starts as recentLoadCommentInterval. For a favorite registered
            // more than 7 days ago it becomes loadCommentInterval; without a favorite the recent
            // value stays.
            if (favoriteInfo != null)
            {
                // 初回登録日時からのチェック時間チェック
                TimeSpan t = DateTime.Now - favoriteInfo.registerDate;
                if (t.TotalDays > 7.0)
                {
                    // 登録以降１週間を過ぎていたら、通常時のコメント保持時間
                    nInterval = optionInfo.loadCommentInterval;
                }
            }

            // ファイルリストを取得する
            Regex regex_himado_url = new Regex(REGEX_PTN_himado_uri);
            // The URL must match the anchored video-page pattern exactly: one with a query string
            // or trailing slash returns false before any file is read. A match also overwrites
            // videoId, which getMovieInfo() uses later.
            Match m_uri = regex_himado_url.Match(commentUrlInfo.commentUrl);
            if (m_uri.Success)
            {
                videoId = m_uri.Groups["videoid"].ToString();
            }
            else
            {
                return false;
            }


            // 指定のビデオIDのコメントファイルを取得
            string[] commentFileList = Directory.GetFiles(optionInfo.commentPath, "himado_" + videoId + "_*." + saveCommentFileExt);

            // 設定されている間隔でフィルタリング
            foreach (string f in commentFileList)
            {
                // Each name is tested as a full file first; only names that fail go on to the
                // update pattern.
                FileInfo info = new FileInfo(f);
                {
                    // フルファイルだったら、
                    Match m = regex_commentFile.Match(info.Name);
                    if (m.Success)
                    {
                        // 間隔ゼロはすべて対象
                        if (nInterval == 0)
                        {
                            // An interval of 0 keeps every file whatever its timestamp.
                            files.Add(f);
                        } else {

                            // 間隔に該当していたら、リストに入れる
                            string strDate = m.Groups["commentDate"].ToString();
                            try
                            {
                                // With nInterval 24, a file stamped 23.5 hours ago passes and one
                                // stamped 25 hours ago is left out. A timestamp getDateTime cannot
                                // read is skipped by the empty catch.
                                DateTime orgDate = TenUtils.getDateTime(strDate);
                                // 取得日時との差分から、指定時間内間隔のデータのみを対象にする
                                TimeSpan nowDiff = DateTime.Now - orgDate;
                                // 現在時間との差が、指定された間隔内の場合
                                if (nowDiff.TotalHours <= nInterval)
                                {
                                    files.Add(f);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    else
                    {
                        // 更新コメントファイルだったら、
                        m = regex_updateCommentFile.Match(info.Name);
                        if (m.Success)
                        {
                            // 間隔ゼロはすべて対象
                            if (nInterval == 0)
                            {
                                updateFiles.Add(f);
                            } else {

                                // 間隔に該当していたら、リストに入れる
                                string strDate = m.Groups["commentDate"].ToString();
                                try
                                {
                                    DateTime orgDate = TenUtils.getDateTime(strDate);
                                    // 取得日時との差分から、指定時間内間隔のデータのみを対象にする
                                    TimeSpan t = DateTime.Now - orgDate;
                                    // 現在時間との差が、指定された間隔内の場合で、
                                    if (t.TotalHours <= nInterval)
                                    {
                                        updateFiles.Add(f);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }

            // フルファイルを更新ファイルの読み込み
            for (int cnt = 0; cnt < files.Count; cnt++)
            {
                // Files are taken in the order Directory.GetFiles returned them; whichever full
                // file comes first becomes the base.
                string fname = files[cnt];
                string buf = loadLocalCommentFile(fname);

                if (cnt == 0)
                {
                    // The full parser adds this file's comments to comList and beforeList
                    // directly.
                    parseCommentInfo(buf, this);
                    ret = true;
                }
                else
                {
                    // parseNewCommentInfo fills only updateList and clears it again at its start.
                    // updateCommentInit, from the base class, therefore runs once per file before
                    // the next file is parsed.
                    parseNewCommentInfo(buf);
                    updateCommentInit();
                    ret = true;
                }
            }

            // フルファイルが1件の場合には更新ファイルもチェック
            if (files.Count == 1)
            {
                for (int cnt = 0; cnt < updateFiles.Count; cnt++)
                {
                    string fname = updateFiles[cnt];
                    string buf = loadLocalCommentFile(fname);
                    parseNewCommentInfo(buf);
                    updateCommentInit();
                    ret = true;
                }
            }
            // Movie info is fetched only when something was loaded; this path skips the isLogin
            // check.
            if (ret)
            {
                // 動画情報を更新
                getMovieInfo();
            }

            // Set after getMovieInfo(), so the number of comments actually held replaces the count
            // read from the movie info.
            commentCount = comList.Count;

            return ret;
        }

        /// <summary>
        /// コメントファイルから、コメント情報を取得する
        /// </summary>
        /// <param name="filename">ファイル名</param>
        /// <returns>コメントファイルのデータ</returns>
        public string loadLocalCommentFile(string filename)
        {
            // Returns the whole file read as UTF-8, split the same way as network replies. A
            // missing file raises an exception before any stream opens, and the finally block
            // closes reader and stream while ignoring close errors.
            FileStream fs = null;
            StreamReader sr = null;

            // ファイルの有無をチェック
            if (!System.IO.File.Exists(filename))
            {
                throw new Exception("ファイル（" + commentUrlInfo.commentFilePath + "）がありません。"); // ファイルがありません
            }

            try
            {
                // コメント情報をロード
                fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                sr = new System.IO.StreamReader(fs, System.Text.Encoding.UTF8);
                string stCommentLine = sr.ReadToEnd();
                stCommentLine = stCommentLine.Replace("</c>", "</c>\n");
                stCommentLine = stCommentLine.Replace("/>", "/>\n");

                return stCommentLine;
            }
            finally
            {

                if (sr != null)
                {
                    try
                    {
                        sr.Close();
                    }
                    catch
                    {
                    }
                }

                if (fs != null)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 動画情報画面から下記情報を取得する
        /// 「コメントの数（commentCount）」「再生数（playCount）」「マイリスト数（myListCount）」
        /// 「タイトル題名（tagList）」「タグリスト（tagList）」
        /// </summary>
        /// <param name="URI">コメントURL</param>
        private void getMovieInfo( string URI )
        {
            // Before login has set isLogin nothing is fetched, and videoId, key and group id keep
            // their previous values.
            if (!isLogin)
            {
                return;
            }

            Regex regex = new Regex(REGEX_PTN_himado_uri);

            // On a match videoId is overwritten before any request; on no match the method returns
            // and videoId stays as it was.
            Match m = regex.Match(URI);
            if (m.Success)
            {
                videoId = m.Groups["videoid"].ToString();
            }
            else
            {
                return;
            }

            // 画面情報の取得
            string stResult = HttpGet(URI, ref cookie_login);
            // The video page itself is fetched so parseMoviePortalHtml can pick out key and group
            // id; an empty reply keeps the old values.
            if (stResult != null && stResult.Length > 0)
            {
                parseMoviePortalHtml(stResult);
            }

            // 動画情報の取得
            string uriVideoInfo = URI_getMovieInfo + videoId;
            // A second request to the movie-info endpoint, whose XML fills the counts and tags.
            string st = HttpGet(uriVideoInfo, ref cookie_login);

            if (st == null || st.Length == 0)
            {
                return;
            }

            // 動画情報の解析
            parseMovieInfo(st);

        }

        /// <summary>
        /// 動画情報画面から下記情報を取得する
        /// 「コメントの数（commentCount）」「再生数（playCount）」「マイリスト数（myListCount）」
        /// 「タイトル題名（tagList）」「タグリスト（tagList）」
        /// </summary>
        private void getMovieInfo()
        {
            // 画面情報の取得
            string stResult = HttpGet(this.commentUrlInfo.commentUrl, ref this.cookie_login);
            // Same two requests as getMovieInfo(URI), but from the stored commentUrlInfo and
            // videoId, without the login or pattern check.
            if (stResult != null && stResult.Length > 0)
            {
                parseMoviePortalHtml(stResult);
            }

            // 動画情報の取得
            string uriVideoInfo = URI_getMovieInfo + this.videoId;
            string st = HttpGet(uriVideoInfo, ref this.cookie_login);

            if (st == null || st.Length == 0)
            {
                return;
            }

            // 動画情報の解析
            parseMovieInfo(st);

        }

        /// <summary>
        /// 動画ページHTMLから情報を取得する
        /// 「key」「group_id」
        /// </summary>
        /// <param name="portalHtml">HTML情報</param>
        private void parseMoviePortalHtml(string portalHtml )
        {
            // Each value is overwritten only when found, so a page without it keeps the previous
            // key or group id. The patterns are the ini-configurable ones set by staticInit.
            Match m = regex_key.Match(portalHtml);
            if (m.Success)
            {
                this.commentKey = m.Groups["key"].ToString();
            }
            m = regex_groupId.Match(portalHtml);
            if (m.Success)
            {
                this.groupId = m.Groups["groupId"].ToString();
            }
        }

        /// <summary>
        /// 動画情報から情報を取得する
        /// 「コメントの数（commentCount）」「再生数（playCount）」「マイリスト数（myListCount）」
        /// 「タイトル題名（tagList）」「タグリスト（tagList）」
        /// </summary>
        /// <param name="movieInfo">HTMLから取得した情報</param>
        private void parseMovieInfo(string movieInfo)
        {
            string st;

            // Listed elements are cut and control characters blanked before parsing; see
            // getCutXmlInfo.
            movieInfo = getCutXmlInfo(movieInfo);

            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(movieInfo), false);
            XmlTextReader xr = new XmlTextReader(ms);
            // With XmlResolver null, no external resources such as a DTD are fetched while
            // loading.
            xr.XmlResolver = null;
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(xr);
                XmlNode xn;

                // コメント数
                xn = xd.GetElementsByTagName("comment_cnt")[0];
                // A missing element leaves xn null, so the access throws and the catch sets 0; a
                // non-numeric value does the same.
                try
                {
                    st = xn.InnerText;
                    this.commentCount = int.Parse(st);
                }
                catch(Exception)
                {
                    this.commentCount = 0;
                }

                // 再生数
                xn = xd.GetElementsByTagName("total_view_cnt")[0];
                try
                {
                    st = xn.InnerText;
                    this.playCount = int.Parse(st);
                }
                catch(Exception)
                {
                    this.playCount = 0;
                }

                // マイリスト数
                xn = xd.GetElementsByTagName("mylist_cnt")[0];
                try
                {
                    st = xn.InnerText;
                    this.myListCount = int.Parse(st);
                }
                catch(Exception)
                {
                    this.myListCount = 0;
                }

                // タグ
                xn = xd.GetElementsByTagName("title")[0];
                // Unlike the counts, title and tag reads have no own catch: a missing element
                // throws, and the outer catch wraps and rethrows it. tagList is only appended to
                // here, so each call adds the title and tags again.
                st = xn.InnerText;
                this.tagList.Add(st);

                // 投稿者タグ
                xn = xd.GetElementsByTagName("author_tag")[0];
                st = xn.InnerText;
                // Raw line breaks were already turned into spaces by getCutXmlInfo, so only line
                // breaks written as character references reach this split. \r is removed and empty
                // pieces are skipped.
                string[] lines = st.Split('\n');
                foreach (string curr in lines)
                {
                    string tag;
                    tag = curr.Replace("\r", "");
                    if ( tag.Length > 0)
                    {
                        this.tagList.Add(tag);
                    }
                }

                // ユーザータグ
                xn = xd.GetElementsByTagName("user_tag")[0];
                st = xn.InnerText;
                lines = st.Split('\n');
                foreach (string curr in lines)
                {
                    string tag;
                    tag = curr.Replace("\r", "");
                    if (tag.Length > 0 )
                    {
                        this.tagList.Add(tag);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches callers of getMovieInfo wrapped in a new exception; counts
                // already set stay set.
                throw new Exception("動画情報解析中にエラーが発生しました", ex);
            }
        }


        /// <summary>
        /// 動画情報から情報を取得する
        /// 「コメントの数（commentCount）」「再生数（playCount）」「マイリスト数（myListCount）」
        /// </summary>
        /// <param name="movieInfo">HTMLから取得した情報</param>
        private void parseUpdateMovieInfo(string movieInfo)
        {
            // Parses like parseMovieInfo but reads only the counts. A value that cannot be read
            // leaves the previous one, and every error is swallowed, so a poll never fails here.
            string st;
            int n;

            movieInfo = getCutXmlInfo(movieInfo);

            MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(movieInfo),false);
            XmlTextReader xr = new XmlTextReader(ms);
            xr.XmlResolver = null;
            try
            {
                XmlDocument xd = new XmlDocument();
                xd.XmlResolver = null;
                xd.Load(xr);
                XmlNode xn;

                // コメント数
                xn = xd.GetElementsByTagName("comment_cnt")[0];
                try
                {
                    st = xn.InnerText;
                    n = int.Parse(st);
                    this.commentCount = n;
                }
                catch(Exception)
                {
                }

                // 再生数
                xn = xd.GetElementsByTagName("total_view_cnt")[0];
                try
                {
                    st = xn.InnerText;
                    n = int.Parse(st);
                    this.playCount = n;
                }
                catch(Exception)
                {
                }

                // マイリスト数
                xn = xd.GetElementsByTagName("mylist_cnt")[0];
                try
                {
                    st = xn.InnerText;
                    n = int.Parse(st);
                    this.myListCount = n;
                }
                catch(Exception)
                {
                }

            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// 指定されたXML内容の、指定タグ内容をカットする
        /// </summary>
        /// <param name="stXml">XML内容</param>
        /// <returns>カット後のXML内容</returns>
        private string getCutXmlInfo( string stXml )
        {
            // Removes each listed element from its opening tag to its closing tag, or to the next
            // self-closing marker when no closing tag follows. Matching uses a lowercased copy, so
            // tag case is ignored, and the copy is rebuilt after every cut so positions line up
            // with sen. The loop repeats until a full pass cuts nothing, which removes every
            // occurrence of each tag.
            bool isCut = true;
            StringBuilder sen = new StringBuilder();

            string[] cutBeginText  = {"<movie_url>","<img_small_url>","<img_big_url>","<page_url>","<author_comment>","<user_comment>"};
            string[] cutEndText    = { "</movie_url>", "</img_small_url>", "</img_big_url>", "</page_url>", "</author_comment>", "</user_comment>" };
            string   cutOtherEndText = "/>";

            string stCheck;
            int mPos;
            int endPos;
            int endTextLength;

            stCheck = stXml.ToLower();
            sen.Append(stXml);
            while (isCut)
            {
                isCut = false;

                for (int i = 0; i < cutBeginText.Length; i++)
                {
                    mPos = stCheck.IndexOf(cutBeginText[i]);
                    if (mPos != -1)
                    {
                        // Example: in <r><page_url>a</page_url><x>1</x></r>, mPos is 3 and endPos
                        // is 14. Then 14 + 11 - 3 = 22 characters are removed, leaving
                        // <r><x>1</x></r>.
                        endPos = stCheck.IndexOf(cutEndText[i], mPos);
                        if (endPos == -1)
                        {
                            endPos = stCheck.IndexOf(cutOtherEndText, mPos);
                            if (endPos == -1)
                            {
                                // With neither end marker this tag is left in place and the next
                                // tag kind is tried; if nothing else is cut in the pass, isCut
                                // stays false and the loop ends.
                                continue;
                            }
                            endTextLength = cutOtherEndText.Length;
                        }
                        else
                        {
                            endTextLength = cutEndText[i].Length;
                        }

                        sen.Remove(mPos, (endPos + endTextLength - mPos));

                        isCut = true;

                        stCheck = sen.ToString().ToLower();
                    }   // if (mPos != -1) {

                }   // for (int i=0;i<cutBeginText.Length;i++) {

            }   // while(isCut) {

            // TCPlayerではコントロール文字を除外しているので、同じように除外する
            for( int i=0 ; i < sen.Length ; i++ )
            {
                // Every control character, tab, CR and LF included, becomes a space, so the
                // returned text has no raw line breaks.
                if( Char.IsControl( sen[i] ) )
                {
                    sen[i] = (char)32;
                }
            }

            return sen.ToString();
        }


        /// <summary>
        /// コメント情報を解析する
        /// </summary>
        /// <param name="commentXml">コメントXML情報</param>
        private void parseCommentInfo(string commentXml)
        {
            // Parses like the static overload below, but writes to this portal's own fields and
            // counters.
            string st;
            string[] cInfos;
            Match m;

            int baseTime = 0;
            // Unlike the static overload, comList is replaced with a new empty list, while
            // beforeList is only appended to.
            comList = new List<nicoComment>();

            int cnt;

            List<HimawariComment> comments = new List<HimawariComment>();
            
            Hashtable hashUser = new Hashtable();

            nicoComment.comment_vpos_comparer comparer = new nicoComment.comment_vpos_comparer();

            // 改行で分割する
            string[] lines = commentXml.Split('\n');

            try
            {
                try
                {
                    System.Collections.IEnumerator ie;
                    ie = lines.GetEnumerator();

                    cnt = 0;
                    while (ie.MoveNext())
                    {
                        cnt++;

                        string curr = (string)ie.Current;
                        if (cnt == 1)
                        {
                            // バージョン情報取得
                            m = regex_base.Match(curr);
                            if (m.Success)
                            {

                                string stV = m.Groups["baseTime"].ToString();
                                baseTime = TenUtils.NToInt(stV, 36);
                                continue;
                            }
                        }
                        
                        m = regex_com.Match(curr);
                        if (m.Success)
                        {
                            HimawariComment hcomment = new HimawariComment();
                            hcomment.commentInfo = m.Groups["info"].ToString();
                            hcomment.comment = himawariSanitise(m.Groups["comment"].ToString());

                            comments.Add(hcomment);
                            continue;
                        }
                        
                        m = regex_user.Match(curr);
                        if (m.Success)
                        {
                            string userNo = m.Groups["userNo"].ToString();
                            string userId = m.Groups["userId"].ToString();

                            hashUser.Add(userNo, userId);
                            continue;
                        }

                    }   // while (ie.MoveNext())


                    {
                        Color defaultColor = TenUtils.getCommentColor(commentColor);

                        int commentCols;
                        int nCnt = 0;
                        foreach (HimawariComment item in comments)
                        {
                            st = item.commentInfo;

                            // コメントをカンマ区切りで分割
                            cInfos = st.Split(',');

                            // コメント取得時間、パラメータ、ユーザーIDのいずれもない場合には
                            // 異常とみて、解析を中断する
                            if (cInfos.Length < 7)
                            {
                                throw new Exception("コメント解析中にエラーが発生しました");
                            }

                            // Fields are used by position as in the static overload: 0 to vpos, 1
                            // subtracted from baseTime, 3 as user number, 6 as command.
                            commentCols = TenUtils.NToInt(cInfos[0], 36);
                            string commnent = item.comment;
                            // ニコニコ動画と形式が異なるため、取得
                            int temp = TenUtils.NToInt(cInfos[1], 36);
                            int dateValue = baseTime - temp;

                            nCnt++;

                            string cmd = cInfos[6];
                            if (cmd != null && cmd.Length > 0)
                            {
                                if (cmd[0] == '\'' && cmd[cmd.Length-1] == '\'')
                                {
                                    cmd = cmd.Substring(1,cmd.Length-2);
                                }
                                cmd = changeCommand(cmd);
                            }
            
                            string userId = "";
                            userId = (string)hashUser[cInfos[3]];

                            // コメントの追加生成
                            nicoComment com = new nicoComment(commnent, dateValue.ToString(),nCnt, commentCols, cmd, userId,_parent,optionInfo);

                            com.init(defaultColor);
                            this.shiftCommentVPos(com);

                            comList.Add(com);
                            this.beforeList.Add(com);

                            // 画面への表示を良くする
                            Application.DoEvents();
                        }

                        // VPOSで再度ソートする。
                        this.beforeList.Sort(comparer);
                    }
                }
                catch (Exception)
                {
                    // Comments already built stay in the lists; only commentCount is reset.
                    commentCount = 0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("動画情報解析中にエラーが発生しました", ex);
            }
        }

        /// <summary>
        /// Works in two passes. The line loop sorts each line into one of three kinds: the base
        /// time (only on the first line), a c element kept as raw attribute text plus decoded body,
        /// or a d element mapping a user number to a user id. Comments are built only after all
        /// lines are read, so d lines may come before or after the comments that use them. Each
        /// comment is initialised, shifted and appended to the portal's comList and beforeList, and
        /// beforeList is sorted by vpos at the end.
        /// </summary>
        public static void parseCommentInfo(string commentXml, MoviePortal portal)
        {
            string st;
            string[] cInfos;
            Match m;

            int baseTime = 0;

            int cnt;

            List<HimawariComment> comments = new List<HimawariComment>();

            Hashtable hashUser = new Hashtable();

            nicoComment.comment_vpos_comparer comparer = new nicoComment.comment_vpos_comparer();

            // 改行で分割する
            string[] lines = commentXml.Split('\n');

            try
            {
                try
                {
                    System.Collections.IEnumerator ie;
                    ie = lines.GetEnumerator();

                    cnt = 0;
                    while (ie.MoveNext())
                    {
                        cnt++;

                        string curr = (string)ie.Current;
                        // The base element is looked for only on the first line; anywhere else it
                        // is ignored and baseTime stays 0.
                        if (cnt == 1)
                        {
                            // バージョン情報取得
                            m = regex_base.Match(curr);
                            if (m.Success)
                            {

                                string stV = m.Groups["baseTime"].ToString();
                                baseTime = TenUtils.NToInt(stV, 36);
                                continue;
                            }
                        }

                        m = regex_com.Match(curr);
                        if (m.Success)
                        {
                            HimawariComment hcomment = new HimawariComment();
                            hcomment.commentInfo = m.Groups["info"].ToString();
                            // The body is entity-decoded by himawariSanitise here, so later
                            // comparisons see decoded text.
                            hcomment.comment = himawariSanitise(m.Groups["comment"].ToString());

                            comments.Add(hcomment);
                            continue;
                        }

                        m = regex_user.Match(curr);
                        if (m.Success)
                        {
                            string userNo = m.Groups["userNo"].ToString();
                            string userId = m.Groups["userId"].ToString();

                            // Hashtable.Add throws on a repeated user number. Like any error in
                            // this pass, the inner catch takes it and sets commentCount to 0, and
                            // since this happens in the line loop, no comment is built.
                            hashUser.Add(userNo, userId);
                            continue;
                        }

                    }   // while (ie.MoveNext())


                    {
                        Color defaultColor = TenUtils.getCommentColor(portal.commentColor);

                            int commentCols;
                            int nCnt = 0;
                            foreach (HimawariComment item in comments)
                            {
                                st = item.commentInfo;

                                // コメントをカンマ区切りで分割
                                cInfos = st.Split(',');

                                // コメント取得時間、パラメータ、ユーザーIDのいずれもない場合には
                                // 異常とみて、解析を中断する
                                if (cInfos.Length < 7)
                                {
                                    throw new Exception("コメント解析中にエラーが発生しました");
                                }

                                // Fields are used by position: 0 goes to the vpos argument, 1 is
                                // subtracted from baseTime, 3 is the user number looked up in
                                // hashUser, 6 is the command. Numbers are read by TenUtils.NToInt
                                // with radix argument 36. Fewer than 7 fields throws; the inner
                                // catch then leaves earlier comments in the lists.
                                commentCols = TenUtils.NToInt(cInfos[0], 36);
                                string commnent = item.comment;
                                // ニコニコ動画と形式が異なるため、取得
                                int temp = TenUtils.NToInt(cInfos[1], 36);
                                // Example: baseTime 1000 and field 1 worth 40 give dateValue 960.
                                int dateValue = baseTime - temp;

                                nCnt++;

                                string cmd = cInfos[6];
                                if (cmd != null && cmd.Length > 0)
                                {
                                    // Surrounding single quotes are dropped first, so 'abc'
                                    // becomes abc before changeCommand filters it.
                                    if (cmd[0] == '\'' && cmd[cmd.Length - 1] == '\'')
                                    {
                                        cmd = cmd.Substring(1, cmd.Length - 2);
                                    }
                                    cmd = changeCommand(cmd);
                                }

                                string userId = "";
                                // A user number with no d line gives null from the Hashtable
                                // indexer.
                                userId = (string)hashUser[cInfos[3]];

                                // コメントの追加生成
                                nicoComment com = new nicoComment(commnent, dateValue.ToString(), nCnt, commentCols, cmd, userId, portal._parent, portal.optionInfo);

                                com.init(defaultColor);
                                portal.shiftCommentVPos(com);

                                portal.comList.Add(com);
                                portal.beforeList.Add(com);

                                // 画面への表示を良くする
                                Application.DoEvents();
                            }

                            // VPOSで再度ソートする。
                            portal.beforeList.Sort(comparer);
                        }
                }
                catch (Exception)
                {
                    // Comments already built stay in comList and beforeList; only the count is
                    // reset.
                    portal.commentCount = 0;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("動画情報解析中にエラーが発生しました", ex);
            }
        }


        /// <summary>
        /// コメント更新情報を解析する
        /// </summary>
        /// <param name="commentXml">コメントXML情報</param>
        private void parseNewCommentInfo(string commentXml)
        {
            string st;
            string[] cInfos;
            Match m;

            // Each pass starts with an empty updateList, so its contents must be taken in before
            // the next call.
            updateList.Clear();

            // 投稿したコメントを更新リストに加える
            if (posted != null)
            {
                // The comment posted since the last pass goes first, and posted is cleared so it
                // is added only once.
                updateList.Add(posted);
                posted = null;
            }

            int baseTime = 0;

            int cnt;

            List<HimawariComment> comments = new List<HimawariComment>();

            Hashtable hashUser = new Hashtable();

            // 改行で分割する
            string[] lines = commentXml.Split('\n');

            try
            {

                System.Collections.IEnumerator ie;

                // Built from the same patterns as the static fields of the same names, which they
                // shadow inside this method.
                Regex regex_base = new Regex(REGEX_PTN_base);
                Regex regex_com = new Regex(REGEX_PTN_comment);
                Regex regex_user = new Regex(REGEX_PTN_user);

                ie = lines.GetEnumerator();

                cnt = 0;
                while (ie.MoveNext())
                {
                    cnt++;

                    string curr = (string)ie.Current;
                    if (cnt == 1)
                    {
                        // バージョン情報取得
                        m = regex_base.Match(curr);
                        if (m.Success)
                        {

                            string stV = m.Groups["baseTime"].ToString();
                            baseTime = TenUtils.NToInt(stV, 36);
                            continue;
                        }
                    }
                    
                    m = regex_com.Match(curr);
                    if (m.Success)
                    {

                        HimawariComment hComment = new HimawariComment();

                        hComment.commentInfo = m.Groups["info"].ToString();
                        hComment.comment = himawariSanitise(m.Groups["comment"].ToString());

                        comments.Add(hComment);
                        continue;
                    }

                    m = regex_user.Match(curr);
                    if (m.Success)
                    {
                        string userNo = m.Groups["userNo"].ToString();
                        string userId = m.Groups["userId"].ToString();

                        hashUser.Add(userNo, userId);
                        continue;
                    }
                }   // while (ie.MoveNext())

                int commentCols;
                int nCnt = 0;

                Color defaultColor = TenUtils.getCommentColor(commentColor);

                // Unlike the full parser, a short info field or any other error here is rethrown
                // wrapped, not swallowed.
                foreach (HimawariComment item in comments)
                {
                    st = item.commentInfo;

                    // コメントをカンマ区切りで分割
                    cInfos = (string[])st.Split(',');

                    // コメント取得時間、パラメータ、ユーザーIDのいずれもない場合には
                    // 異常とみて、解析を中断する
                    if (cInfos.Length < 7)
                    {
                        throw new Exception("コメント解析中にエラーが発生しました");
                    }

                    commentCols = TenUtils.NToInt(cInfos[0], 36);
                    string commnent = item.comment;
                    int temp = TenUtils.NToInt(cInfos[1], 36);
                    int dateValue = baseTime - temp;

                    nCnt++;

                    string cmd = cInfos[6];
                    if (cmd != null && cmd.Length > 0)
                    {
                        if (cmd[0] == '\'' && cmd[cmd.Length - 1] == '\'')
                        {
                            cmd = cmd.Substring(1, cmd.Length - 2);
                        }
                        cmd = changeCommand(cmd);
                    }

                    string userId = "";
                    userId = (string)hashUser[cInfos[3]];

                    // 既に取得済みのコメントかチェック
                    bool isNew = true;

                    // 投稿したコメント
                    foreach( nicoComment comCnt in comList )
                    {
                        // Checks against comList for a comment already held. A self-posted comment
                        // matches only on equal vpos, text and dateValue. The first match takes
                        // the server's user id and loses isPost, so it cannot match a second time.
                        if (comCnt.isPost)
                        {
                            if ((comCnt.vpos != commentCols) ||
                                (!comCnt.comment.Equals(commnent)) ||
                                (comCnt.dateValue != dateValue)
                               )
                            {
                                continue;
                            }

                            isNew = false;
                            comCnt.user_id = userId;
                            comCnt.isPost = false;      // 投稿したコメントが取得した場合にはuser_idが違うので、falseにしておく

                            break;

                        }
                        else
                        {
                            // Other comments match on user id, vpos, text and a dateValue gap
                            // below 5: stored 1000 with incoming 1004 differs by 4 and counts as
                            // held, while 1005 is new.
                            if (comCnt.user_id.Equals(userId)
                                && comCnt.vpos == commentCols
                                && comCnt.comment.Equals(commnent)
                                && Math.Abs(comCnt.dateValue - dateValue) < 5
                                )
                            {
                                isNew = false;
                                break;
                            }
                        }

                    }

                    if (isNew)
                    {
                        // コメントの追加生成
                        nicoComment com = new nicoComment(commnent, dateValue.ToString(), nCnt, commentCols, cmd, userId, _parent,optionInfo);

                        // New comments go only to updateList; they are not initialised or shifted
                        // here, and comList is left unchanged.
                        updateList.Add(com);
                    }

                    // 画面への表示を良くする
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("コメント更新処理中にエラーが発生しました", ex);
            }
        }

        /// <summary>
        /// 指定されたコメント内容から、色と大きさと場所を整形する
        /// </summary>
        /// <param name="stComment"></param>
        /// <returns></returns>
        private static string changeCommand(string stComment)
        {
            // Rebuilds the command from recognised pieces only, joined by single spaces. Each
            // round takes the first applicable step: a supportCommands entry at the start is taken
            // and the rest trimmed; else the first TenUtils.regExColor match anywhere is taken and
            // cut out; else text up to the next space is dropped. Unknown words vanish, and input
            // with nothing recognised returns empty. When one entry is a prefix of another, the
            // one listed first wins.
            if (stComment.Length == 0)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            string stCheck = stComment;
            bool isFind = false;

            while (stCheck.Length > 0)
            {
                isFind = false;

                for (int i = 0; i < supportCommands.Length; i++)
                {
                    if (stCheck.IndexOf(supportCommands[i]) == 0)
                    {
                        // 先頭が対象単語
                        if (sb.Length > 0)
                        {
                            sb.Append(" ");
                        }
                        sb.Append(supportCommands[i]);

                        stCheck = stCheck.Substring(supportCommands[i].Length).Trim();

                        isFind = true;
                        break;

                    }   // if( stCheck.IndexOf( MoviePortal.supportCommands[i] ) == 0 ) {

                }   // for( int i=0 ; i < MoviePortal.supportCommands.Length ; i++ ) {

                if (isFind)
                {
                    continue;
                }

                Match match = TenUtils.regExColor.Match(stCheck);
                if (match.Success)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(match.Value);

                    stCheck = stCheck.Remove(match.Index, match.Length);

                    isFind = true;
                }

                if (isFind)
                {
                    continue;
                }

                // When neither check matched, stCheck abc def leaves def for the next round, and a
                // last word with no following space empties stCheck and ends the loop.
                int nextPos = stCheck.IndexOf(' ');
                if (nextPos == -1)
                {
                    stCheck = "";
                }
                else
                {
                    stCheck = stCheck.Substring(nextPos + 1);
                }

            }   // while (stCheck.Length > 0) {

            return sb.ToString();
        }

        /// <summary>
        /// ひまわりの記号の処理
        /// </summary>
        /// <param name="comment">コメントの文字列</param>
        /// <returns>コメントの文字列</returns>
        private static string himawariSanitise(string comment)
        {
            // Null passes through as null; an empty string comes back empty.
            if (comment == null)
            {
                return null;
            }

            // Doubly-escaped forms are replaced before single ones, and &amp; comes last so a
            // produced ampersand cannot start a new entity. For example, &amp;amp;lt; passes the
            // earlier rules unchanged, becomes &lt; at the &amp;amp; rule and stays that text.
            StringBuilder sb = new StringBuilder(comment);

            // データ（list）URI変換
            sb.Replace("&amp;quot;", "\"");
            sb.Replace("&amp;lt;", "<");
            sb.Replace("&amp;gt;", ">");

            sb.Replace("&quot;", "\"");
            sb.Replace("&lt;", "<");
            sb.Replace("&gt;", ">");

            // 最後に＆マークが回ると、二重になるので、この変換だけ最後にしておく
            sb.Replace("&amp;amp;", "&");
            sb.Replace("&amp;", "&");

            return sb.ToString();

        }

    }

    /// <summary>
    /// Holds one comment line's raw p attribute text and decoded body between the line pass and the
    /// build pass of the parsers.
    /// </summary>
    class HimawariComment
    {
        public string commentInfo{ get; set; }
        public string comment { get; set; }
    }

    // @endcond
}
