/*
 * Implements a MoviePortal for one video site. It recognizes two watch-URL forms, scrapes the
 * watch page for view count, comment count and tags, and fetches, parses, caches and posts
 * comments over HTTP POST. staticInit must run first, because the count and tag regexes stay null
 * until it builds them. login only binds the shared static cookie container. loadComment or
 * loadLocalComment then fill comList and beforeList, and getNewComment later collects only unseen
 * comments into updateList. Every comment source is split on the same record separator and matched
 * by one line pattern, and maxNo carries the numbering so additions continue after the loaded set.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Net;
using System.IO;

using System.Text.RegularExpressions;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player.core {
    public class MomoVideo : MoviePortal {
        /// <summary>
        /// Matches the query-string watch form and captures the numeric id; getMovieInfo rewrites
        /// such URLs to the playback form built from URI_MomoUrl.
        /// </summary>
        private const string REGEX_PTN_momo_uri = "^http://momovideo.net/\\?watchId=(?<videoid>[0-9]+)$";
        /// <summary>
        /// Matches the playback form directly; because of the anchors, a URL in either form must
        /// end right after the digits.
        /// </summary>
        private const string REGEX_PTN_momo_uri2 = "^http://momovideo.net/mediaview/playback/(?<videoid>[0-9]+)$";
        private const string URI_MomoUrl = "http://momovideo.net/mediaview/playback/";
        private const string URI_getCommentData = "http://comment.momovideo.net/COMMENT/";
        private const string URI_writeCommentUrl = "http://comment.momovideo.net/COMMENT/";
        private const string URI_writeRefererUrl = "http://momovideo.net/public/swf/momoplayer/MomoPlayer_4.0.0.0.swf";
        private const string URI_commentRefererUrl = "http://momovideo.net/public/swf/momoplayer/MomoPlayer_4.0.0.0.swf";
        /// <summary>
        /// Parses one comment record into account id, date, position in seconds, the text (a
        /// whitespace character must sit on each side of it) and the command field; for example
        /// "ab1&lt;&gt;D&lt;&gt;12&lt;&gt; hi &lt;&gt;/red" yields text "hi", position 12 and mail
        /// "/red".
        /// </summary>
        private const string REGEX_PTN_Comment = "^\\s*(?<accountId>[0-9^a-z]+)<>(?<Date>.*)<>(?<commentPos>[0-9]+)<>\\s(?<comment>.*)\\s<>(?<mail>.*)\\s*$";
        /// <summary>
        /// Built-in fallbacks for staticInit; each must keep its named group (tag, playCount,
        /// commentCount), because the code reads those groups by name.
        /// </summary>
        public const string REGEX_PTN_momo_tag = "<a href=\"http://momovideo.net/lists/search/video/tagword[^\"]*\\\">(?<tag>[^<]*)</a>";
        public const string REGEX_PTN_viewCount = "閲覧数：</b>(?<playCount>[0-9]+)";
        public const string REGEX_PTN_commentCount = "コメント数：</b>(?<commentCount>[0-9]+)";
        /// <summary>
        /// Base cache file names, e.g. "momo_42_" followed by 14 digits; update file names do not
        /// match, because "update" is not a digit run.
        /// </summary>
        public const string REGEX_PTN_commentFile = "momo_(?<videoid>[0-9]+)_(?<commentDate>[0-9]{14})";
        /// <summary>
        /// Names of update cache files, which getLocalCommentFile applies only on top of a single
        /// base file.
        /// </summary>
        public const string REGEX_PTN_updateCommentFile = "momo_(?<videoid>[0-9]+)_update_(?<commentDate>[0-9]{14})";
        /// <summary>
        /// Form field names and service values sent in the comment requests.
        /// </summary>
        private const string POST_CommentId = "commentId";
        private const string POST_SERVICE = "service";
        private const string POST_Command = "command";
        private const string POST_VPos = "vpos";
        private const string POST_Comment = "comment";
        private const string SERVICE_getCommentData = "getCommentData";
        private const string SERVICE_putCommentData = "putCommentData";

        private static Regex regex_uri = new Regex(REGEX_PTN_momo_uri);
        private static Regex regex_uri2 = new Regex(REGEX_PTN_momo_uri2);
        private static Regex regex_comment = new Regex(REGEX_PTN_Comment);
        private static Regex regex_commentFile = new Regex(REGEX_PTN_commentFile);
        private static Regex regex_updateCommentFile = new Regex(REGEX_PTN_updateCommentFile);
        /// <summary>
        /// Built by staticInit from configurable patterns; they are null until then, so
        /// getMovieInfo would throw if staticInit has not run.
        /// </summary>
        internal static Regex regex_viewCount = null;
        internal static Regex regex_commentCount = null;
        internal static Regex tagReg = null;

        /// <summary>
        /// Refers to the shared CookieControl.momoCookie after login and is passed by ref to every
        /// request.
        /// </summary>
        private CookieContainer cookie_login;
        /// <summary>
        /// Numeric id from the last URL that matched either pattern; it is not cleared when a later
        /// URL fails to match.
        /// </summary>
        private string videoId;
        /// <summary>
        /// Highest comment number handed out; the loaders reset it to 0 and new comments continue
        /// from it, so the third unseen comment after 120 loaded ones gets number 123.
        /// </summary>
        internal int maxNo;

        /// <summary>
        /// For each of the three scraping patterns, tries the configured one and falls back to the
        /// built-in constant when it fails to compile, is null, or lacks the group name read later.
        /// </summary>
        public static void staticInit(RegExpIniInfo regExpIniInfo) {
            try {
                regex_viewCount = new Regex(regExpIniInfo.momoGetCount);
                // GroupNumberFromName returns -1 for an unknown group, so a pattern that compiles
                // but lacks the group is rejected here rather than failing when counts are parsed.
                if (regex_viewCount.GroupNumberFromName("playCount") == -1) {
                    regex_viewCount = new Regex(REGEX_PTN_viewCount);
                }
            } catch {
                regex_viewCount = new Regex(REGEX_PTN_viewCount);
            }
            try {
                regex_commentCount = new Regex(regExpIniInfo.momoGetComment);
                if (regex_commentCount.GroupNumberFromName("commentCount") == -1) {
                    regex_commentCount = new Regex(REGEX_PTN_commentCount);
                }
            } catch {
                regex_commentCount = new Regex(REGEX_PTN_commentCount);
            }
            try {
                tagReg = new Regex(regExpIniInfo.momoTagPattern);
                if (tagReg.GroupNumberFromName("tag") == -1) {
                    tagReg = new Regex(REGEX_PTN_momo_tag);
                }
            } catch {
                tagReg = new Regex(REGEX_PTN_momo_tag);
            }
        }

        /// <summary>
        /// Sets the extension used in local cache file names and hooks setHttpPostHeader into the
        /// base class header event for POST requests.
        /// </summary>
        public MomoVideo(OptionInfo optionInfo, NGCommentList nglist, Control _parent)
            : base(optionInfo, nglist, _parent) {
            saveCommentFileExt = "dat";
            onSetHttpPostHeader += new MoviePortal.SetHttpHeaderDelegate(setHttpPostHeader);
        }

        /// <summary>
        /// Does no network sign-in: it marks the portal as logged in and binds it to the shared
        /// static container, creating that container on first use; stUrl is not read and the result
        /// is always true.
        /// </summary>
        public override bool login(string stUrl) {
            isLogin = true;
            if (CookieControl.momoCookie == null) {
                CookieControl.momoCookie = new CookieContainer();
            }
            cookie_login = CookieControl.momoCookie;
            return true;
        }

        /// <summary>
        /// Resolves the video id from URI and scrapes the watch page. It does nothing unless login
        /// has run and the URI matches one of the two patterns; otherwise playCount, commentCount
        /// and tagList keep their earlier values.
        /// </summary>
        private void getMovieInfo(string URI) {
            if (!isLogin) {
                return;
            }
            Match match = regex_uri.Match(URI);
            if (match.Success) {
                videoId = match.Groups["videoid"].ToString();
                // The query form is rewritten so the page is always fetched from the playback URL;
                // for example, id 42 becomes URI_MomoUrl + "42".
                URI = URI_MomoUrl + videoId;
            } else {
                match = regex_uri2.Match(URI);
                if (match.Success) {
                    videoId = match.Groups["videoid"].ToString();
                } else {
                    return;
                }
            }
            string html = HttpGet(URI, ref cookie_login);
            // Flattens line breaks so patterns using . can match across markup lines, since . does
            // not match a newline by default.
            html = html.Replace('\n', ' ');
            match = regex_viewCount.Match(html);
            if (match.Success) {
                // A count beyond int range makes int.Parse throw, and that exception leaves this
                // method.
                playCount = int.Parse(match.Groups["playCount"].ToString());
            }
            match = regex_commentCount.Match(html);
            if (match.Success) {
                commentCount = int.Parse(match.Groups["commentCount"].ToString());
            }
            // Tags are trimmed and blank ones skipped; they are appended to tagList, which is not
            // cleared here, so a second call adds them again.
            MatchCollection tagMatches = tagReg.Matches(html);
            if (tagMatches != null && tagMatches.Count > 0) {
                foreach (Match tagMatch in tagMatches) {
                    string tag = tagMatch.Groups["tag"].ToString();
                    if (tag != null && tag.Trim().Length > 0) {
                        tagList.Add(tag.Trim());
                    }
                }
            }
        }

        /// <summary>
        /// Re-fetches the full comment set and puts only records not already in comList into
        /// updateList, numbered on from maxNo; comList itself is left unchanged and nCnt is not
        /// read.
        /// </summary>
        public override void getNewComment(int nCnt) {
            try {
                updateList.Clear();
                Hashtable param = new Hashtable(2);
                param[POST_CommentId] = videoId;
                param[POST_SERVICE] = SERVICE_getCommentData;
                string result = HttpPost(URI_getCommentData, param, ref cookie_login);
                // A null, blank or literal NG reply ends the update with updateList empty, since
                // it was cleared first.
                if (result == null) {
                    return;
                }
                if (result.Trim().Length == 0) {
                    return;
                }
                if ("NG".Equals(result)) {
                    return;
                }
                // The raw reply is cached under a name built from the video id before it is
                // parsed.
                if (optionInfo.commentAutoSave) {
                    saveAutoUpdateComment("momo_" + videoId, result);
                }
                // Each record ends with "<>" plus a newline; pieces that are blank or fail
                // regex_comment are skipped below.
                string[] lines = result.Split(new string[] { "<>\n" }, StringSplitOptions.None);
                int no = maxNo;
                TenUtils.getCommentColor(commentColor);
                foreach (string line in lines) {
                    if (line != null && line.Trim().Length > 0) {
                        Match match = regex_comment.Match(line);
                        if (match.Success) {
                            string date = match.Groups["Date"].ToString();
                            string text = match.Groups["comment"].ToString();
                            string mail = match.Groups["mail"].ToString();
                            if (mail != null && mail.StartsWith("/")) {
                                mail = mail.Substring(1);
                            }
                            text = text.Replace('\r', ' ');
                            text = text.Replace('\n', ' ');
                            // Positions arrive in seconds and are stored in hundredths, so 12
                            // becomes 1200; PostComment divides by 100 on the way back.
                            int vpos = int.Parse(match.Groups["commentPos"].ToString()) * 100;
                            string userId = match.Groups["accountId"].ToString();
                            // A record counts as seen when user id, stored vpos and text all equal
                            // those of an existing comment; only comList is searched, not
                            // updateList.
                            bool isNew = true;
                            foreach (nicoComment existing in comList) {
                                if (existing.user_id.Equals(userId) && existing.vpos == vpos && existing.comment.Equals(text)) {
                                    isNew = false;
                                    break;
                                }
                            }
                            if (isNew) {
                                no++;
                                nicoComment newComment = new nicoComment(text, date, no, vpos, mail, userId, _parent, optionInfo);
                                updateList.Add(newComment);
                            }
                            // Processes pending window messages between records so that a long
                            // reply does not freeze the UI.
                            Application.DoEvents();
                        }
                    }
                }
                maxNo = no;
            } catch (Exception ex) {
                // Any failure, including a position that is not a number, is rethrown with the
                // original as InnerException.
                throw new Exception("コメント更新処理中にエラーが発生しました", ex);
            }
        }

        /// <summary>
        /// Calls getMovieInfo first so that videoId and the page counts are set, then requests the
        /// whole comment set; it returns null when no id is known or the reply is null or NG, and
        /// loadComment treats null as failure. commentCount is not read.
        /// </summary>
        private string getCommentData(string URI, int commentCount) {
            getMovieInfo(URI);
            if (videoId == null) {
                return null;
            }
            Hashtable param = new Hashtable(2);
            param[POST_CommentId] = videoId;
            param[POST_SERVICE] = SERVICE_getCommentData;
            string result = HttpPost(URI_getCommentData, param, ref cookie_login);
            if (result == null) {
                return null;
            }
            if ("NG".Equals(result)) {
                return null;
            }
            if (optionInfo.commentAutoSave) {
                saveAutoComment("momo_" + videoId, result);
            }
            return result;
        }

        /// <summary>
        /// Replaces comList with the server's full set, numbered from 1, and adds each comment to
        /// beforeList, sorted by vpos; a blank reply leaves comList as it was. Unlike
        /// parseCommentData, it keeps Date as received rather than turning it into seconds.
        /// </summary>
        public override void loadComment(CommentUrlInfo commentUrlInfo, int nCnt) {
            maxNo = 0;
            string data = getCommentData(commentUrlInfo.commentUrl, nCnt);
            if (data == null) {
                throw new Exception("コメントが取得できませんでした");
            }
            // Stored before the blank check, so even an empty result records which URL was loaded.
            this.commentUrlInfo = commentUrlInfo;
            if (data.Trim().Length == 0) {
                commentGetCount = nCnt;
                return;
            }
            string[] lines = data.Split(new string[] { "<>\n" }, StringSplitOptions.None);
            comList = new List<nicoComment>();
            Color color = TenUtils.getCommentColor(commentColor);
            foreach (string line in lines) {
                if (line != null && line.Trim().Length > 0) {
                    Match match = regex_comment.Match(line);
                    if (match.Success) {
                        maxNo++;
                        string date = match.Groups["Date"].ToString();
                        string text = match.Groups["comment"].ToString();
                        string mail = match.Groups["mail"].ToString();
                        if (mail != null && mail.StartsWith("/")) {
                            mail = mail.Substring(1);
                        }
                        text = text.Replace('\r', ' ');
                        text = text.Replace('\n', ' ');
                        nicoComment comment = new nicoComment(text, date, maxNo, int.Parse(match.Groups["commentPos"].ToString()) * 100, mail, match.Groups["accountId"].ToString(), _parent, optionInfo);
                        comment.init(color);
                        // Applied after init; PostComment passes vpos through backShiftCommentVPos
                        // before dividing by 100.
                        shiftCommentVPos(comment);
                        comList.Add(comment);
                        beforeList.Add(comment);
                        Application.DoEvents();
                    }
                }
            }
            // beforeList is appended to rather than reset here, and it is sorted once after all
            // records are in.
            beforeList.Sort(MoviePortal.comp_vpos);
            commentGetCount = nCnt;
        }

        /// <summary>
        /// Uses cache files only in local mode and only when getLocalCommentFile reports that
        /// something was read; otherwise it falls back to a network load.
        /// </summary>
        public override void loadLocalComment(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo, int nCnt) {
            this.commentUrlInfo = commentUrlInfo;
            bool needLoad = true;
            if (optionInfo.commentMode == LoadCommentMode.local && getLocalCommentFile(commentUrlInfo, favoriteInfo, nCnt)) {
                needLoad = false;
                beforeList.Sort(MoviePortal.comp_vpos);
                commentGetCount = nCnt;
            }
            if (needLoad) {
                loadComment(commentUrlInfo, nCnt);
            }
        }

        /// <summary>
        /// Rebuilds comments from cache files for the video. The first qualifying base file is
        /// parsed as a full set and any later ones as updates, and update files are added only when
        /// exactly one base file qualified. Returns true when any non-blank file was parsed.
        /// </summary>
        public bool getLocalCommentFile(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo, int nCnt) {
            maxNo = 0;
            bool loaded = false;
            List<string> commentFiles = new List<string>();
            List<string> updateFiles = new List<string>();
            // Files older than interval hours are ignored, and 0 accepts every file; favorites
            // registered more than 7 days ago use loadCommentInterval instead. With interval 24, a
            // file stamped 30 hours ago is skipped.
            int interval = optionInfo.recentLoadCommentInterval;
            if (favoriteInfo != null) {
                TimeSpan registered = DateTime.Now - favoriteInfo.registerDate;
                if (registered.TotalDays > 7d) {
                    interval = optionInfo.loadCommentInterval;
                }
            }
            Match match = regex_uri.Match(commentUrlInfo.commentUrl);
            if (match.Success) {
                videoId = match.Groups["videoid"].ToString();
            } else {
                match = regex_uri2.Match(commentUrlInfo.commentUrl);
                if (match.Success) {
                    videoId = match.Groups["videoid"].ToString();
                } else {
                    return false;
                }
            }
            // Lists candidates by id and extension, e.g. momo_42_*.dat; the two regexes then sort
            // them into base and update files.
            string[] files = Directory.GetFiles(optionInfo.commentPath, "momo_" + videoId + "_*." + saveCommentFileExt);
            foreach (string file in files) {
                FileInfo fileInfo = new FileInfo(file);
                Match fileMatch = regex_commentFile.Match(fileInfo.Name);
                if (fileMatch.Success) {
                    if (interval == 0) {
                        commentFiles.Add(file);
                    } else {
                        string commentDate = fileMatch.Groups["commentDate"].ToString();
                        try {
                            // A stamp that TenUtils.getDateTime cannot convert throws, and the
                            // empty catch drops that file.
                            TimeSpan age = DateTime.Now - TenUtils.getDateTime(commentDate);
                            if (age.TotalHours <= interval) {
                                commentFiles.Add(file);
                            }
                        } catch {
                        }
                    }
                } else {
                    fileMatch = regex_updateCommentFile.Match(fileInfo.Name);
                    if (fileMatch.Success) {
                        if (interval == 0) {
                            updateFiles.Add(file);
                        } else {
                            string commentDate = fileMatch.Groups["commentDate"].ToString();
                            try {
                                TimeSpan age = DateTime.Now - TenUtils.getDateTime(commentDate);
                                if (age.TotalHours <= interval) {
                                    updateFiles.Add(file);
                                }
                            } catch {
                            }
                        }
                    }
                }
            }
            for (int i = 0; i < commentFiles.Count; i++) {
                try {
                    using (FileStream fs = new FileStream(commentFiles[i], FileMode.Open, FileAccess.Read))
                    using (StreamReader reader = new StreamReader(fs, Encoding.UTF8)) {
                        string data = reader.ReadToEnd();
                        if (data.Trim().Length == 0) {
                            commentGetCount = nCnt;
                        } else {
                            // Only index 0 goes through parseCommentData, which replaces comList;
                            // later base files are merged without duplicates.
                            if (i == 0) {
                                parseCommentData(this, data, nCnt, ref maxNo);
                            } else {
                                parseUpdateCommentData(this, data, nCnt, ref maxNo);
                            }
                            loaded = true;
                        }
                    }
                } catch {
                }
            }
            // Update files are applied only when exactly one base file was taken.
            if (commentFiles.Count == 1) {
                for (int i = 0; i < updateFiles.Count; i++) {
                    try {
                        using (FileStream fs = new FileStream(updateFiles[i], FileMode.Open, FileAccess.Read))
                        using (StreamReader reader = new StreamReader(fs, Encoding.UTF8)) {
                            string data = reader.ReadToEnd();
                            if (data.Trim().Length != 0) {
                                parseUpdateCommentData(this, data, nCnt, ref maxNo);
                                loaded = true;
                            }
                        }
                    } catch {
                    }
                }
            }
            if (loaded) {
                // The page is fetched only after a successful local load, to refresh tags and
                // counts; the commentCount it scrapes is then overwritten with the local count.
                getMovieInfo(commentUrlInfo.commentUrl);
            }
            commentGetCount = nCnt;
            commentCount = comList.Count;
            return loaded;
        }

        /// <summary>
        /// Merges one cached update into portal.comList and beforeList, skipping records whose user
        /// id, vpos and text match an existing comment and numbering the rest on from maxNo, which
        /// is written back. It does not re-sort beforeList, and nCnt is not read.
        /// </summary>
        private static void parseUpdateCommentData(MoviePortal portal, string comment, int nCnt, ref int maxNo) {
            string[] lines = comment.Split(new string[] { "<>\n" }, StringSplitOptions.None);
            try {
                int no = maxNo;
                Color color = TenUtils.getCommentColor(portal.commentColor);
                foreach (string line in lines) {
                    if (line != null && line.Trim().Length > 0) {
                        Match match = regex_comment.Match(line);
                        if (match.Success) {
                            string date = match.Groups["Date"].ToString();
                            try {
                                // A parseable Date becomes the seconds elapsed since the fixed
                                // 1970-01-01 09:00 DateTime, so one minute after it gives "60"; if
                                // parsing fails, the raw text is kept.
                                DateTime posted = DateTime.Parse(match.Groups["Date"].ToString());
                                DateTime epoch = new DateTime(1970, 1, 1, 9, 0, 0);
                                TimeSpan span = posted - epoch;
                                date = span.TotalSeconds.ToString();
                            } catch {
                            }
                            string text = match.Groups["comment"].ToString();
                            string mail = match.Groups["mail"].ToString();
                            if (mail != null && mail.StartsWith("/")) {
                                mail = mail.Substring(1);
                            }
                            text = text.Replace('\r', ' ');
                            text = text.Replace('\n', ' ');
                            int vpos = int.Parse(match.Groups["commentPos"].ToString()) * 100;
                            string userId = match.Groups["accountId"].ToString();
                            bool isNew = true;
                            foreach (nicoComment existing in portal.comList) {
                                if (existing.user_id.Equals(userId) && existing.vpos == vpos && existing.comment.Equals(text)) {
                                    isNew = false;
                                    break;
                                }
                            }
                            if (isNew) {
                                no++;
                                nicoComment newComment = new nicoComment(text, date, no, vpos, mail, userId, portal._parent, portal.optionInfo);
                                newComment.init(color);
                                portal.shiftCommentVPos(newComment);
                                portal.comList.Add(newComment);
                                portal.beforeList.Add(newComment);
                                Application.DoEvents();
                            }
                            Application.DoEvents();
                        }
                    }
                }
                maxNo = no;
            } catch (Exception ex) {
                throw new Exception("コメント更新処理中にエラーが発生しました", ex);
            }
        }

        /// <summary>
        /// Replaces portal.comList with every record in comment, numbered from maxNo + 1, adds them
        /// to beforeList and sorts it; it is static and works on any MoviePortal passed in.
        /// </summary>
        public static void parseCommentData(MoviePortal portal, string comment, int nCnt, ref int maxNo) {
            string[] lines = comment.Split(new string[] { "<>\n" }, StringSplitOptions.None);
            portal.comList = new List<nicoComment>();
            Color color = TenUtils.getCommentColor(portal.commentColor);
            foreach (string line in lines) {
                if (line != null && line.Trim().Length > 0) {
                    Match match = regex_comment.Match(line);
                    if (match.Success) {
                        maxNo = maxNo + 1;
                        string date = match.Groups["Date"].ToString();
                        try {
                            DateTime posted = DateTime.Parse(match.Groups["Date"].ToString());
                            DateTime epoch = new DateTime(1970, 1, 1, 9, 0, 0);
                            TimeSpan span = posted - epoch;
                            date = span.TotalSeconds.ToString();
                        } catch {
                        }
                        string text = match.Groups["comment"].ToString();
                        string mail = match.Groups["mail"].ToString();
                        if (mail != null && mail.StartsWith("/")) {
                            mail = mail.Substring(1);
                        }
                        text = text.Replace('\r', ' ');
                        text = text.Replace('\n', ' ');
                        nicoComment newComment = new nicoComment(text, date, maxNo, int.Parse(match.Groups["commentPos"].ToString()) * 100, mail, match.Groups["accountId"].ToString(), portal._parent, portal.optionInfo);
                        newComment.init(color);
                        portal.shiftCommentVPos(newComment);
                        portal.comList.Add(newComment);
                        portal.beforeList.Add(newComment);
                        Application.DoEvents();
                    }
                }
            }
            portal.beforeList.Sort(MoviePortal.comp_vpos);
            portal.commentGetCount = nCnt;
        }

        /// <summary>
        /// Asks for gzip or deflate decoding, disables caching, and sends the player page as
        /// Referer along with an Origin header.
        /// </summary>
        protected void setHttpPostHeader(HttpWebRequest req) {
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            req.Headers.Add("Pragma", "no-cache");
            req.Referer = URI_commentRefererUrl;
            req.Headers.Add("Origin", "http://momovideo.net");
        }

        /// <summary>
        /// Posts one comment at the given vpos and returns 0 only when the reply is exactly "OK",
        /// otherwise -1; videoId must already have been set by a load.
        /// </summary>
        public override int PostComment(string mail, string comment, int vpos) {
            vpos = backShiftCommentVPos(vpos);
            // Integer division truncates, so vpos 1250 is sent as position 12.
            int pos = vpos / 100;
            Hashtable param = new Hashtable(5);
            // Restores the leading slash that the parsers strip from the command field; an empty
            // mail is sent empty.
            if (mail.Length > 0 && !mail.StartsWith("/")) {
                mail = "/" + mail;
            }
            // Only the command and comment values are URL-encoded; the id, position and fixed
            // service name are sent as they are.
            param[POST_Command] = System.Web.HttpUtility.UrlEncode(mail);
            param[POST_CommentId] = videoId;
            param[POST_VPos] = pos.ToString();
            param[POST_Comment] = System.Web.HttpUtility.UrlEncode(comment);
            param[POST_SERVICE] = SERVICE_putCommentData;
            string postData = "";
            // Pairs are joined with "&" in Hashtable enumeration order, which is not defined, e.g.
            // "vpos=12&service=putCommentData&...".
            foreach (string key in param.Keys) {
                if (postData.Length > 0) {
                    postData += "&";
                }
                postData += string.Format("{0}={1}", key, param[key]);
            }
            // Sends the prebuilt body as UTF-8 with the player page as referer and the shared
            // cookies.
            string result = HttpPostUTF8(URI_writeCommentUrl, postData, URI_writeRefererUrl, ref cookie_login);
            if (!"OK".Equals(result)) {
                return -1;
            }
            return 0;
        }
    }
}
