/*
 * Represents one thread and handles reading and posting its messages. Reading builds the dat URL
 * from boardInfo, or from threadUrl when boardInfo is null, and downloads it through a lazily
 * created HttpUtils whose ETag and range persist. Each dat line is parsed into an ArticleInfo
 * numbered by a running counter, so repeated calls return only newly added posts, with numbers
 * that continue. Posting uses a separate HttpUtils aimed at the host's bbs.cgi, resends with the
 * acceptance submit text when the server asks for confirmation, and turns ninpou and error replies
 * into ErrorMessage. bbsName, datFile and refererUrl are derived from the URLs the first time they
 * are needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Quarivex.lib.lib2ch
{
    public class ThreadInfo
    {



        //[0]<>sage<>2009/10/11(日) 20:38:07.46<> ほほうｗ<> （゜Д゜）
        private const string CONTENTS_PATTERN_LIST =
            "(?<articleName>.*)<>(?<mail>.*)<>(?<dateStr>.*\\s\\d\\d:\\d\\d:\\d\\d.\\d\\d)\\s?(ID:)?(?<id>.*)(\\sBE:(?<beId>.*))?<>(?<contents>.*)<>(?<threadTitle>.*)";

        /// <summary>
        /// 板情報（nullの場合、threadUrlを提供しなければならない）
        /// </summary>
        public Board2chInfo boardInfo { get; set; }

        /// <summary>
        /// datファイルの名称
        /// </summary>
        public string datFile { get; set; }

        /// <summary>
        /// スレッドタイトル
        /// </summary>
        public string threadTitle { get; set; }
        /// <summary>
        /// レス数
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// スレッドURL（２ちゃんねる以外を使用する場合はこちらを使用する）
        /// </summary>
        public string threadUrl { get; set; }

        /// <summary>
        /// write only ever assigns this value and never clears it.
        /// </summary>
        public string ErrorMessage { get; private set; }

        private const string NINPOU_MESSAGE = "忍法帖を作成しています。２分後に再度書き込んでください。";

        private const string ERROR_HEADER = "ＥＲＲＯＲ -";

        private const string ERROR_HEADER2 = "ＥＲＲＯＲ：";



        /// <summary>
        /// The reader instance keeps its ETag and range across getArticleInfoList calls.
        /// </summary>
        HttpUtils httpUtils;

        /// <summary>
        /// The writer instance keeps the cookie entry and hidden form field across write calls,
        /// apart from the reader's state.
        /// </summary>
        HttpUtils writeHttp;

        private String bbsName;

        private String refererUrl;

        /// <summary>
        /// Number given to the last parsed post. It only increases, across getArticleInfoList and
        /// loadFile calls alike.
        /// </summary>
        private int currentNo;

        public Quarivex.lib.log.Logger logger { set; get; }

        public ThreadInfo(String threadTitle,String url)
        {
            this.threadTitle = threadTitle;
            this.threadUrl = url;
            this.boardInfo = null;
            this.logger = null;
            // The returned URL is discarded. The call is made for its effect of setting bbsName
            // and datFile, and both stay null if the URL lacks read.cgi/.
            getThreadDatUrl(this.threadUrl);//これをしないと writeContent が出来ない

            currentNo = 0;

        }//end constructor

        /// <summary>
        /// スレッド一覧の情報から作成する
        /// </summary>
        /// <param name="listInfo"></param>
        public ThreadInfo(ThreadListInfo listInfo)
        {
            this.datFile = listInfo.datFile;
            this.threadTitle = listInfo.threadTitle;
            this.count = listInfo.count;
            // threadUrl stays null here, so reading and writing rely on boardInfo and datFile.
            this.boardInfo = listInfo.boardInfo;
            this.logger = null;
            currentNo = 0;
        }//end constructor



        /// <summary>
        /// 洩れなく全部取得できる差分取得メソッド
        /// </summary>
        /// <returns></returns>
        public List<ArticleInfo> getArticleInfoList()
        {
            String datUrl = null;
            if (boardInfo != null)
            {
                datUrl = boardInfo.boardUrl + "dat/" + datFile;
            }
            else
            {
                datUrl = getThreadDatUrl(this.threadUrl);
            }
            createHttpUtils();
            // Returns null on 304 or on any read failure. Otherwise it returns only the bytes from
            // the stored range onward, which parse to an empty list or to the new posts.
            string responseText = httpUtils.HttpGetResList(datUrl);
            if (responseText != null)
            {
                responseText = responseText.Trim();
            }
            if (logger != null)
            {
                logger.info(responseText);
            }
            List<ArticleInfo> articleList = createArticleInfoList(responseText);
            return articleList;
        }//end of getArticleList

        /// <summary>
        /// レス情報の配列を作成する
        /// </summary>
        /// <param name="responseText"></param>
        /// <returns></returns>
        private List<ArticleInfo> createArticleInfoList(string responseText)
        {
            string errorText = "";

            bool firstFlag = true;
            List<ArticleInfo> articleList = new List<ArticleInfo>();

            // Null text (from 304 or a failed read) and empty text both yield an empty list
            // without touching currentNo.
            if (responseText == null || responseText.Length == 0)
            {
                return articleList;
            }

            //解析して、配列に放り込んで返す
            String[] lines = responseText.Split('\n');
            Regex r = new System.Text.RegularExpressions.Regex(CONTENTS_PATTERN_LIST);

            foreach (String line in lines)
            {
                Match m = r.Match(line);
                // Lines that do not match, such as an empty or truncated line, produce no article
                // and do not advance currentNo.
                if (m.Success)
                {
                    currentNo++;

                    ArticleInfo article = new ArticleInfo(this);
                    article.no = currentNo;
                    article.articleName = m.Groups["articleName"].ToString();
                    article.mail = m.Groups["mail"].ToString();
                    article.dateStr = m.Groups["dateStr"].ToString();
                    article.id = m.Groups["id"].ToString();
                    article.beId = m.Groups["beId"].ToString();
                    article.contents = m.Groups["contents"].ToString();
                    // Only the first matched line of this call is checked for a title. It is used
                    // only while threadTitle is still empty, so a title given to the constructor
                    // is kept.
                    if (firstFlag)
                    {
                        String tt = m.Groups["threadTitle"].ToString();
                        if (this.threadTitle == null || this.threadTitle.Length == 0)
                        {
                            this.threadTitle = tt;
                        }
                        firstFlag = false;
                    }

                    articleList.Add(article);
                }
                else
                {
                    if (errorText.Length > 0)
                    {
                        errorText += "\n";
                    }
                    errorText += line;
                }
            }//end of loop


            return articleList;
        }//end of createArticleInfoList


        /// <summary>
        /// 外部ファイルとしてdatを起動時に読み込みたい場合のメソッド
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public List<ArticleInfo> loadFile(string fileName)
        {
            // The file is read as UTF-8, whereas network data is decoded as Shift_JIS. Posts
            // parsed here take numbers from currentNo, and later network posts continue from
            // there.
            using (StreamReader sr = new StreamReader(fileName, Encoding.UTF8))
            {
                string responseText = sr.ReadToEnd();

                return createArticleInfoList(responseText);
            }

        }//end of loadFile


        public override string ToString()
        {
            // Example: threadTitle "abc" with count 12 gives "abc(12)".
            StringBuilder sb = new StringBuilder();
            sb.Append(this.threadTitle);
            sb.Append("(").Append(this.count).Append(")");
            return sb.ToString();
        }


        private void createHttpUtils()
        {
            // Created once per ThreadInfo, so the ETag and range learned on one read apply to the
            // next.
            if (httpUtils == null)
            {
                httpUtils = new HttpUtils();
                httpUtils.docEncode = Encoding.GetEncoding("shift_jis");
            }
        }

        private void createWriteHttpUtils()
        {
            if (writeHttp == null)
            {
                writeHttp = new HttpUtils();
                writeHttp.docEncode = Encoding.GetEncoding("shift_jis");
            }
        }


        private String createRefererUrl()
        {
            StringBuilder sb = new StringBuilder();
            // Requires a non-null boardInfo; the referer produced is just the board URL.
            sb.Append(this.boardInfo.boardUrl);

            return sb.ToString();
        }

        /// <summary>
        /// datファイルの名称を取得して各種情報をセットする
        /// </summary>
        /// <returns></returns>
        private String getThreadDatUrl(String threadUrl)
        {
            StringBuilder sb = new StringBuilder();
            Uri u = new Uri(threadUrl);
            sb.Append("http://").Append(u.Host).Append("/");
            String path = u.AbsolutePath;

            int pos = path.IndexOf("read.cgi/");
            // Without read.cgi/, or without the slash after the board code, null is returned and
            // bbsName and datFile keep their previous values.
            if (pos == -1)
            {
                return null;
            }
            // 9 is the length of "read.cgi/", so path now starts at the board code.
            path = path.Substring(pos + 9);
            pos = path.IndexOf("/");
            if (pos == -1)
            {
                return null;
            }
            String bbsCode = path.Substring(0, pos);
            this.bbsName = bbsCode;
            sb.Append(bbsCode).Append("/dat/");

            path = path.Substring(pos + 1);
            pos = path.IndexOf("/");
            if (pos == -1)
            {
                sb.Append(path).Append(".dat");
                this.datFile = path + ".dat";
            }
            else
            {
                String dn = path.Substring(0, pos);
                this.datFile = dn + ".dat";
                sb.Append(dn).Append(".dat");
            }

            return sb.ToString();
        }//end of getThreadDatUrl


        private String writeUrlString()
        {
            Uri u = null;
            StringBuilder sb = new StringBuilder();
            if (this.boardInfo != null)
            {
                u = new Uri(this.boardInfo.boardUrl);

            }
            else
            {
                u = new Uri(this.threadUrl);
            }

            sb.Append("http://").Append(u.Host);
            sb.Append("/test/bbs.cgi");


            return sb.ToString();
        }//end of writeContentUrlString

        /// <summary>
        /// 書き込みメソッド
        /// 
        /// </summary>
        /// <param name="title">df名（何も書いていないとき空欄を送ること、nullはエラーとなる</param>
        /// <param name="mail">メール欄（同上）</param>
        /// <param name="content">書き込み本文</param>
        /// <returns></returns>
        public int write(Control control,String title, String mail, String content,long time)
        {

            // writeHttp is reused so that cookies and the hidden field from a confirmation reply
            // carry into the second post.
            createWriteHttpUtils();
            string response;
            string url = writeUrlString();
            // createPostParams runs before this.refererUrl is read in the next statement, because
            // on the first call it fills refererUrl through getBbsName.
            Hashtable postData = createPostParams(title, mail, content, time, "書き込む");
            int res = writeHttp.writeContent(control,url,postData,this.refererUrl, out response);

            // In the confirmation round the same values are resent with the acceptance submit text
            // after a wait that blocks the calling thread. The second post's result replaces res
            // and is checked below like the first.
            if (res == HttpUtils.WRITE_CONFIRM)
            {
                //パラメータを作成しなおす
                postData = createPostParams(title, mail, content, time, "上記全てを承諾して書き込む");
                //5秒待つ
                Thread.Sleep(5000);
                //書き込み
                res = writeHttp.writeContent(control,url, postData, this.refererUrl, out response);

            }
            if (res == HttpUtils.WRITE_NINPOU)
            {
                this.ErrorMessage = NINPOU_MESSAGE;

            }

            if (res == HttpUtils.WRITE_ERROR)
            {
               // The error text starts at either header form and runs to the next '<'. For
               // example, "ＥＲＲＯＲ - message<br>" yields "ＥＲＲＯＲ - message". If neither header is
               // found, ErrorMessage is left unchanged.
               int pos = response.IndexOf(ERROR_HEADER);
               if (pos == (-1))
               {//ＥＲＲＯＲ：対応
                   pos = response.IndexOf(ERROR_HEADER2);
                   
               }
                if (pos != (-1))
               {
                   String sub = response.Substring(pos);
                   pos = sub.IndexOf("<");
                   if (pos != (-1))
                   {
                       sub = sub.Substring(0, pos);
                   }
                   this.ErrorMessage = sub;
               }
            }

            return res;
        }//end of write

        /// <summary>
        /// Used for both rounds of write and needs datFile to be set. bbsName and refererUrl are
        /// derived on the first call and again whenever either is still null.
        /// </summary>
        public Hashtable createPostParams(String title, String mail, String content, long time, string submit)
        {
            Hashtable postData = new Hashtable();
            if (bbsName == null || refererUrl == null)
            {
                getBbsName();
            }
            postData.Add("bbs", bbsName);
            postData.Add("key", this.datFile.Replace(".dat", ""));
            postData.Add("time", time.ToString());
            postData.Add("FROM", title);
            postData.Add("mail", mail);
            postData.Add("MESSAGE", content);
            postData.Add("submit", submit);
            
            return postData;
        }


        private void getBbsName()
        {
            string bbsCode = null;

            if (this.boardInfo != null)
            {
                Uri u = new Uri(this.boardInfo.boardUrl);
                bbsCode = u.AbsolutePath;
                this.bbsName = bbsCode.Replace("/", "");

                StringBuilder sb = new StringBuilder();
                sb.Append("http://").Append(u.Host).Append("/test/read.cgi/");
                String dn = this.datFile.Replace(".dat", "");
                sb.Append(this.bbsName).Append("/").Append(dn).Append("/");
                this.refererUrl = sb.ToString();
 
                return;
            }

            //threadUrlから
            Uri u2 = new Uri(this.threadUrl);
            String path = u2.AbsolutePath;

            int pos = path.IndexOf("read.cgi/");
            if (pos == -1)
            {
                // Without read.cgi/, refererUrl stays null, so createPostParams calls this method
                // again on the next write.
                return;
            }
            path = path.Substring(pos + 9);
            pos = path.IndexOf("/");
            if (pos == -1)
            {
                return;
            }
            bbsCode = path.Substring(0, pos);
            this.bbsName = bbsCode;

            path = path.Substring(pos + 1);
            pos = path.IndexOf("/");
            if (pos == -1)
            {
                this.datFile = path + ".dat";
            }
            else
            {
                String dn = path.Substring(0, pos);
                this.datFile = dn + ".dat";
            }


            // When the URL contains /l50, its last three characters are dropped, for example
            // .../123/l50 becomes .../123/. Otherwise the thread URL itself becomes the referer.
            pos = threadUrl.LastIndexOf("/l50");
            if (pos != (-1))
            {
                this.refererUrl = threadUrl.Substring(0, threadUrl.Length - 3);
                return;
            }

            this.refererUrl = this.threadUrl;
        }//end of getBbsName
  }//end of class ThreadInfo

}
