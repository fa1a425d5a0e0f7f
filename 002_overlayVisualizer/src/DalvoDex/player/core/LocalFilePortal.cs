/*
 * Loads comment files from disk into the portal's comment state, with no network step: login
 * always succeeds, getNewComment does nothing and PostComment returns a fixed value. loadComment
 * picks a reader by the file type in CommentUrlInfo. The nico and nosub readers parse XML
 * themselves, build nicoComment objects and add each to comList and beforeList, while the himawari
 * and momo readers pass the whole text to Himawari.parseCommentInfo or MomoVideo.parseCommentData
 * along with this portal. Each reader throws before opening when the file is absent and records
 * commentUrlInfo and commentGetCount only after parsing finishes. Streams are closed in finally
 * blocks, and errors from closing are ignored.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Timers;

using System.Xml;
using System.Xml.Serialization;
using System.Drawing;


using DalvoDex.player.data;
using DalvoDex.player.utils;

using DalvoDex.overlay.utils;

namespace DalvoDex.player.core
{
    //----------------------------------------------------------
    // ローカルファイル用の通信クラス
    //
    //----------------------------------------------------------
    public class LocalFilePortal : MoviePortal
    {
        private int readCount;
        /// <summary>
        /// Passed by reference to MomoVideo.parseCommentData so the parser can carry a value back.
        /// It is reset to 0 in the constructor and at the start of every momo load.
        /// </summary>
        private int maxNo;

        public LocalFilePortal(OptionInfo optionInfo, NGCommentList nglist, Control parent)
            : base(optionInfo, nglist, parent)
        {
            maxNo = 0;
        }

        public override bool login(string stUrl)
        {
            // The URL is ignored; a local source has nothing to authenticate, so the flag is
            // simply raised.
            isLogin = true;
            return true;
        }

        public override void loadComment(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            // Any file type not listed here falls through the switch, and nothing is loaded and
            // nothing is thrown.
            switch (commentUrlInfo.commentFileType)
            {
                case CommentFileType.nico:
                    loadNicoFile(commentUrlInfo, nCnt);
                    break;
                case CommentFileType.himawari:
                    loadHimawariFile(commentUrlInfo, nCnt);
                    break;
                case CommentFileType.momo:
                    loadMomoFile(commentUrlInfo, nCnt);
                    break;
                case CommentFileType.nosub:
                    loadNosubFile(commentUrlInfo, nCnt);
                    break;
            }
        }

        public override void loadLocalComment(CommentUrlInfo commentUrlInfo, FavoriteInfo favoriteInfo, int nCnt)
        {
            // Stored before loading, so the field holds the new info even if the reader throws;
            // favoriteInfo is not used.
            this.commentUrlInfo = commentUrlInfo;
            loadComment(commentUrlInfo, nCnt);
            return;
        }
        
        public override void getNewComment(int nCnt)
        {
            // Returns immediately; a file source never produces further comments after the first
            // load.
            return;
        }

        public override int PostComment(string mail, string comment, int vpos)
        {
            // Nothing is sent; every call gets the same fixed -96.
            return -96;
        }
        
        //--------------------------------------------------
        // ニコ形式コメントファイルの読み込み処理
        //--------------------------------------------------
        private void loadNicoFile(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            FileStream fs = null;
            XmlNode node = null;

            string buf;
            nicoComment comment;

            // The existence check runs before any stream opens, so a missing file fails with a
            // message naming the path rather than a FileStream error.
            if (!File.Exists(commentUrlInfo.commentFilePath))
            {
                throw new Exception("ファイル（" + commentUrlInfo.commentFilePath + "）がありません。");
            }

            // The default colour is taken once and passed to every comment's init call.
            Color dColor = TenUtils.getCommentColor(commentColor);

            try
            {
                fs = new FileStream(
                    commentUrlInfo.commentFilePath,
                    FileMode.Open,
                    FileAccess.Read);

                // Setting XmlResolver to null on both the reader and the document stops either one
                // from fetching external resources referenced by the file.
                XmlTextReader xtr = new XmlTextReader(fs);
                xtr.XmlResolver = null;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(xtr);

                XmlNodeList nl = xmldoc.GetElementsByTagName("thread");
                if ((nl != null) && (nl.Count > 0))
                {
                    node = nl[0];
                    try
                    {
                        // A missing attribute makes Attributes["last_res"] null and .Value throw;
                        // the catch turns that, or a non-numeric value, into 0, which is replaced
                        // later by the loaded count.
                        buf = node.Attributes["last_res"].Value;
                        commentCount = Int32.Parse(buf);
                    }
                    catch (Exception ex) { commentCount = 0;}
                }

                nl = xmldoc.GetElementsByTagName("view_counter");
                if ((nl != null) && (nl.Count > 0))
                {
                    node = nl[0];
                    try
                    {
                        // The video and mylist attributes are parsed separately, so a bad value in
                        // one resets only its own counter to 0.
                        buf = node.Attributes["video"].Value;
                        playCount = Int32.Parse(buf);
                    }
                    catch (Exception ex) { playCount = 0; }
                    try
                    {
                        buf = node.Attributes["mylist"].Value;
                        myListCount = Int32.Parse(buf);
                    }
                    catch (Exception ex) { myListCount = 0; }
                }

                int no = 0;

                nl = xmldoc.GetElementsByTagName("chat");
                Console.WriteLine("load start:" + DateTime.Now.ToString());
                foreach (XmlNode n in nl)
                {
                    comment = new nicoComment(n, _parent, optionInfo);
                    // -1 marks a chat with no number of its own; such chats get sequential numbers
                    // starting at 0. For example, if only the first and third chats lack numbers,
                    // they get 0 and 1.
                    if (comment.no == -1)
                    {
                        comment.no = no++;
                    }
                    comment.init(dColor);
                    shiftCommentVPos(comment);
                    comList.Add(comment);
                    beforeList.Add(comment);
                    // DoEvents processes pending window messages after each comment, so the UI
                    // keeps responding during a long load.
                    System.Windows.Forms.Application.DoEvents();
                }
                Console.WriteLine("load end:" + DateTime.Now.ToString());
                // Both lists hold the same comment objects: beforeList is ordered with comp_vpos
                // and comList with comp_no.
                beforeList.Sort(comp_vpos);

                comList.Sort(comp_no);

                // These are set only after every chat has been added, so a parse exception leaves
                // the previous values in place.
                this.commentUrlInfo = commentUrlInfo;
                this.commentGetCount = nCnt;

                // When the thread had no usable last_res, the number of chats actually read is
                // used instead.
                if (commentCount == 0) commentCount = comList.Count;
            }
            finally
            {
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

        //--------------------------------------------------
        // ひまわり形式コメントファイルの読み込み処理
        //--------------------------------------------------
        private void loadHimawariFile(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            FileStream fs = null;
            StreamReader sr = null;

            if (!File.Exists(commentUrlInfo.commentFilePath))
            {
                throw new Exception("ファイル（" + commentUrlInfo.commentFilePath + "）がありません。");
            }

            try
            {
                fs = new FileStream(
                    commentUrlInfo.commentFilePath,
                    FileMode.Open,
                    FileAccess.Read);

                sr = new StreamReader(fs, System.Text.Encoding.UTF8);
                string data = sr.ReadToEnd();
                // A newline is inserted after every closing tag and self-closing tag, so
                // "<c>a</c><c>b</c>" becomes "<c>a</c>\n<c>b</c>\n", with each element ending its
                // own line before parsing.
                data = data.Replace("</c>", "</c>\n");
                data = data.Replace("/>", "/>\n");

                Himawari.parseCommentInfo(data, this);

                this.commentUrlInfo = commentUrlInfo;
                this.commentGetCount = nCnt;
                commentCount = comList.Count;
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

        //--------------------------------------------------
        // ももたろう形式コメントファイルの読み込み処理
        //--------------------------------------------------
        private void loadMomoFile(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            FileStream fs = null;
            StreamReader sr = null;

            maxNo = 0;

            if (!File.Exists(commentUrlInfo.commentFilePath))
            {
                throw new Exception("ファイル（" + commentUrlInfo.commentFilePath + "）がありません。");
            }

            try
            {
                fs = new FileStream(
                    commentUrlInfo.commentFilePath,
                    FileMode.Open,
                    FileAccess.Read);

                sr = new StreamReader(fs, System.Text.Encoding.UTF8);
                string data = sr.ReadToEnd();
                // An empty or whitespace-only file returns early. Only commentGetCount is updated,
                // and commentUrlInfo and commentCount are left unchanged; the finally block still
                // closes both streams.
                if (data.Trim().Length == 0)
                {
                    this.commentGetCount = nCnt;
                    return;
                }

                // maxNo goes in as 0 from the reset above, and whatever the parser writes back
                // stays in the field.
                MomoVideo.parseCommentData(this, data, nCnt, ref maxNo);

                this.commentUrlInfo = commentUrlInfo;
                this.commentGetCount = nCnt;
                commentCount = comList.Count;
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

        //--------------------------------------------------
        // ナナメニ形式コメントファイルの読み込み処理
        //--------------------------------------------------
        private void loadNosubFile(CommentUrlInfo commentUrlInfo, int nCnt)
        {
            string buf;
            nicoComment comment;

            FileStream fs = null;
            XmlTextReader xtr = null;

            if (!File.Exists(commentUrlInfo.commentFilePath))
            {
                throw new Exception("ファイル（" + commentUrlInfo.commentFilePath + "）がありません。");
            }

            try
            {
                fs = new FileStream(
                    commentUrlInfo.commentFilePath,
                    FileMode.Open,
                    FileAccess.Read);

                xtr = new XmlTextReader(fs);
                xtr.XmlResolver = null;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.Load(xtr);

                Color dColor = TenUtils.getCommentColor(commentColor);

                int no = 0;

                XmlNodeList nl = xmldoc.GetElementsByTagName("data");

                int vpos;
                string body;
                string mail;
                string restime;

                // Each data element becomes one comment. Children other than playTime, message and
                // times are ignored, and a missing child leaves vpos at 0 or body, mail or restime
                // at null.
                foreach (XmlNode n in nl)
                {
                    vpos = 0;
                    body = null;
                    mail = null;
                    restime = null;

                    // The counter advances before the comment is built, so numbering here starts
                    // at 1, unlike the nico reader, which starts at 0.
                    no++;

                    foreach (XmlNode childNode in n.ChildNodes)
                    {
                        if ("playTime".Equals(childNode.LocalName))
                        {
                            buf = childNode.InnerText;

                            try
                            {
                                buf = buf.Trim();
                                decimal playtime = decimal.Parse(buf);
                                // playTime is in seconds and vpos in hundredths; the cast
                                // truncates, so "12.349" gives 1234.
                                vpos = (int)(playtime * 100);
                            }
                            catch
                            {
                                throw new Exception("ファイルフォーマット不正");
                            }
                        }
                        else if ("message".Equals(childNode.LocalName))
                        {
                            body = childNode.InnerText;

                            try
                            {
                                // The mail string is built from font size, colour and mode, joined
                                // by single spaces. For example, fontsize 32, color 16777215 and
                                // mode 5 give "big ue". Sizes 20 to 29 add no size word.
                                buf = childNode.Attributes["fontsize"].Value;
                                int fontsize = Int32.Parse(buf);

                                mail = "";
                                if (fontsize >= 30)
                                {
                                    mail = "big";
                                }
                                else if (fontsize < 20)
                                {
                                    mail = "small";
                                }

                                buf = childNode.Attributes["color"].Value;
                                int color = Int32.Parse(buf);
                                // White (0xffffff) is left out of mail; any other colour is
                                // appended as "#" followed by TenUtils.IntToN(color, 16, 6).
                                if (color != 0xffffff)
                                {
                                    buf = "#" + TenUtils.IntToN(color, 16, 6);
                                    if (mail.Length > 0) mail += " ";
                                    mail += buf;
                                }

                                buf = childNode.Attributes["mode"].Value;
                                int mode = Int32.Parse(buf);

                                // Only modes 4 and 5 add a position word; every other mode leaves
                                // mail unchanged.
                                switch (mode)
                                {
                                    case 4:
                                        if (mail.Length > 0) mail += " ";
                                        mail += "shita";
                                        break;
                                    case 5:
                                        if (mail.Length > 0) mail += " ";
                                        mail += "ue";
                                        break;
                                }
                            }
                            catch
                            {
                                // A missing fontsize, color or mode attribute, or any non-numeric
                                // value, ends the whole load with the same generic format error.
                                throw new Exception("ファイルフォーマット不正");
                            }
                        }
                        else if ("times".Equals(childNode.LocalName))
                        {
                            buf = childNode.InnerText;

                            try
                            {
                                // The timestamp must match "yyyy-MM-dd HH:mm:ss" exactly under the
                                // invariant culture, or the load fails. The parsed time is stored
                                // as the string form of IdUtils.getUnixTime.
                                DateTime dt = DateTime.ParseExact(buf, "yyyy-MM-dd HH:mm:ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
                                restime = IdUtils.getUnixTime(dt).ToString();
                            }
                            catch
                            {
                                throw new Exception("ファイルフォーマット不正");
                            }
                        }
                    }

                    comment = new nicoComment(body, restime, no, vpos, mail, "", _parent, optionInfo);

                    comment.init(dColor);
                    shiftCommentVPos(comment);
                    comList.Add(comment);
                    beforeList.Add(comment);
                    System.Windows.Forms.Application.DoEvents();
                }

                // Only beforeList is re-sorted here; comList keeps document order, which matches
                // the numbering from 1 upward.
                beforeList.Sort(comp_vpos);

                this.commentUrlInfo = commentUrlInfo;
                this.commentGetCount = nCnt;

                commentCount = comList.Count;
            }
            finally
            {
                // The reader is closed before the underlying stream, and an exception from either
                // Close is swallowed so it cannot replace an exception from parsing.
                if (xtr != null)
                {
                    try
                    {
                        xtr.Close();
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


    }
}
