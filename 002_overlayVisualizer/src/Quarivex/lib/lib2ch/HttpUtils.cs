/*
 * Carries the HTTP traffic of the board library: plain GETs, conditional and ranged GETs for
 * thread data, and form POSTs for writing, with each body decoded using docEncode. One instance
 * keeps state between calls. The first ETag it receives is sent back as If-None-Match on every
 * later read, and range grows after each ranged read so the next request asks only for bytes not
 * yet received. writeContent builds per-host cookies from the Cookie2chList singleton, posts the
 * form and classifies the reply by its marker text; the private cookie helpers then copy cookies
 * and the hidden form field into that host's entry and save the list. HttpGetThreadList and
 * HttpGetResList turn a WebException into a null result, while HttpGet and writeContent let it
 * propagate.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.Web;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

namespace Quarivex.lib.lib2ch
{
    public class HttpUtils
    {

        private const string USERAGENT_QUARIVEX = "Monazilla/1.00(Quarivex/1.00)";

        /// <summary>
        /// Captures everything between the first and the last double quote of the ETag header. A
        /// quoted "abc123" is therefore stored as abc123 without quotes, and that unquoted form is
        /// what later goes into If-None-Match.
        /// </summary>
        private const string ETAG_PATTERN = "\"(?<ETag>.*)\".*";

        /// <summary>
        /// Name takes everything before the last '=' of a cookie piece and Value takes the rest. So
        /// "HAP=xyz" gives HAP and xyz, and a piece without '=' does not match.
        /// </summary>
        private const string PARAM_PATTERN = "(?<Name>.*)=(?<Value>.*)";

        /// <summary>
        /// The tag must appear exactly as written here. Name and value may hold only lowercase
        /// letters, digits and '^', so any other character in the page's field makes the match
        /// fail.
        /// </summary>
        private const string PARAM_HIDDEN_PATTERN =
            "<input type=hidden name=\"(?<name>[a-z^0-9]*)\" value=\"(?<value>[a-z^0-9]*)\">";

        /// <summary>
        /// writeContent looks for this marker in the reply; combined with COMMENT_CONFIRM or
        /// COMMENT_NINPOU it selects WRITE_CONFIRM or WRITE_NINPOU.
        /// </summary>
        private const string COMMENT_COOKIE = "<!-- 2ch_X:cookie -->";

        private const string COMMENT_ERROR = "<!-- 2ch_X:error -->";

        private const string COMMENT_CONFIRM = "書き込み確認";

        private const string COMMENT_NINPOU = "貴方の忍法帖を作成します";

        /// <summary>
        /// Result codes of writeContent. WRITE_OK is also returned for every reply not classified
        /// as confirm, ninpou or error.
        /// </summary>
        public const int WRITE_OK = 0;
        public const int WRITE_CONFIRM = 1;
        public const int WRITE_NINPOU = 2;
        public const int WRITE_ERROR = (-1);


        //2ch書き込み用CookieContainer
        private CookieContainer cc;
        /// <summary>
        /// Set from the first read whose ETag header matches ETAG_PATTERN and never replaced
        /// afterwards. HttpGetThreadList and HttpGetResList share it.
        /// </summary>
        private String ETag;
        private HttpStatusCode statusCode;
        private String errorCode;
        private String errorMessage;



        /// <summary>
        /// Entry from Cookie2chList for the host of the last writeContent call. The cookie helpers
        /// write into it, so they can run only after writeContent has assigned it.
        /// </summary>
        private Cookie2chInfo cookie2chInfo = null;
        /// <summary>
        /// Hidden form field taken from a confirmation page. Once set it stays on this instance and
        /// is appended to every later POST body built by writeContent.
        /// </summary>
        private string hiddenParamName;
        private string hiddenParamValue;

        private string[] hiddenExcept = new string[] { "subject", "FROM", "mail", "bbs", "time",
            "key", "MESSAGE" };


        public Encoding docEncode { 
            set; 
            get; 
        }


        //dat差分取得用
        public int range { 
            set; 
            get; 
        }


        /// <summary>
        /// Starts with an empty cookie jar, UTF-8 decoding, no ETag and range 0, so the first read
        /// is unconditional and complete.
        /// </summary>
        public HttpUtils()
        {
            this.cc = new CookieContainer();
            this.docEncode = Encoding.UTF8;
            this.ETag = null;
            this.range = 0;
            this.cookie2chInfo = null;
        }//end of HttpUtils




        /// <summary>
        /// Unconditional GET that asks intermediate caches not to answer and decodes the whole body
        /// with docEncode. HTTP and network errors reach the caller as WebException.
        /// </summary>
        public string HttpGet(string url) 
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = USERAGENT_QUARIVEX;
            req.CookieContainer = cc;
            req.AutomaticDecompression = DecompressionMethods.GZip;
            req.KeepAlive = false;
            req.Headers.Add("Pragma", "no-cache");
            req.Headers.Add("Cache-Control", "no-cache");

            WebResponse resp = req.GetResponse();
            Stream stream = resp.GetResponseStream();
            StreamReader sr = new StreamReader(stream, docEncode);
            string resText = sr.ReadToEnd();

            sr.Close();
            stream.Close();

            return resText;
        }//end of HttpGet


        /// <summary>
        /// ThreadListのdatを取得します
        /// Etag対応
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string HttpGetThreadList(string url) 
        {
            HttpWebResponse resp = null;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = USERAGENT_QUARIVEX;
            req.CookieContainer = cc;
            req.AutomaticDecompression = DecompressionMethods.GZip;
            // The request becomes conditional only after an earlier read stored an ETag. An
            // unchanged resource then comes back as 304.
            if(ETag != null)
            {
                req.Headers.Add("If-None-Match", ETag);
            }
            req.KeepAlive = false;
            req.Headers.Add("Pragma", "no-cache");
            req.Headers.Add("Cache-Control", "no-cache");
            try 
            {
                resp = (HttpWebResponse)req.GetResponse();
            } 
            catch (WebException e)
            {
                // GetResponse reports HTTP error statuses such as 304 Not Modified and 416 Range
                // Not Satisfiable as a ProtocolError exception. Their status and description are
                // recorded, and null is returned for them just as for any other failure.
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse hres = (HttpWebResponse)e.Response;
                    statusCode = hres.StatusCode;

                    if (statusCode == HttpStatusCode.NotModified)
                    {
                        //304だとしてもエラーメッセージは
                    }
                    else if (statusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                    {
                        errorMessage = "あぼーん発生によるエラー";
                    }

                    errorCode = hres.StatusDescription.ToString();
                    hres.Close();
                }
                else 
                {
                    // Failures without an HTTP reply, such as connection or name errors, get a
                    // fixed error code and the exception message.
                    errorCode = "GOL0000";
                    errorMessage = e.Message;
                }
                return null;
            }


            // The ETag is captured only once per instance; a later reply with a different ETag
            // does not replace it.
            if(ETag == null)
            {
                String rh = resp.Headers["ETag"];
                Regex r1 = new Regex(ETAG_PATTERN);
                Match m1 = r1.Match(rh ?? String.Empty);
                if (m1.Success)
                {
                    ETag = m1.Groups["ETag"].ToString();
                }
            }

            Stream stream = resp.GetResponseStream();
            StreamReader sr = new StreamReader(stream, docEncode);
            string resText = sr.ReadToEnd();

            sr.Close();
            stream.Close();

            return resText;

        }//end of HttpGetThreadList


        /// <summary>
        /// 本文取得用メソッド
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public string HttpGetResList(string url)
        {
            HttpWebResponse resp = null;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.UserAgent = USERAGENT_QUARIVEX;
            req.CookieContainer = cc;
            if (ETag != null)
            {
                req.Headers.Add("If-None-Match", ETag);
            }
            // With range above 0, the request asks for bytes from that offset to the end, so only
            // data added since the last read is downloaded.
            if (range > 0)
            {
                req.AddRange(range);
            }
            req.KeepAlive = false;
            req.Headers.Add("Pragma", "no-cache");
            req.Headers.Add("Cache-Control", "no-cache");
            try
            {
                resp = (HttpWebResponse)req.GetResponse();

            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    HttpWebResponse hres = (HttpWebResponse)e.Response;
                    statusCode = hres.StatusCode;

                    if (statusCode == HttpStatusCode.NotModified)
                    {
                        //304だとしてもエラーメッセージは
                    }
                    else if (statusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                    {
                        errorMessage = "あぼーん発生によるエラー";
                    }

                    errorCode = hres.StatusDescription.ToString();
                    hres.Close();
                }
                else
                {
                    errorCode = "GOL0000";
                    errorMessage = e.Message;
                }
                return null;
            }

            statusCode = resp.StatusCode;

            if (ETag == null)
            {
                String rh = resp.Headers["ETag"];
                Regex r1 = new Regex(ETAG_PATTERN);
                Match m1 = r1.Match(rh ?? String.Empty);
                if (m1.Success)
                {
                    ETag = m1.Groups["ETag"].ToString();
                }
            }

            // range grows by the body length minus one, so the next request starts at the last
            // byte already received. Example: a first reply of 1000 bytes sets range to 999; a
            // later 201-byte reply covers bytes 999 to 1199 and raises range to 1199. An unknown
            // length (-1), or a length of 0 or 1, leaves range unchanged.
            if (resp.ContentLength > 1)
            {
                range += (int)resp.ContentLength - 1;
            }

            Stream stream = resp.GetResponseStream();
            StreamReader sr = new StreamReader(stream, docEncode);
            string resText = sr.ReadToEnd();
            // Trim removes the overlapping first byte when it is whitespace, such as the line
            // break that ended the previous chunk.
            resText = resText.Trim();

            sr.Close();
            stream.Close();

            return resText;
        }


        /// <summary>
        /// 書き込み先にpostとしてアクセスする。
        /// </summary>
        /// <param name="url"></param>
        /// <param name="args"></param>
        /// <param name="refererUrl"></param>
        /// <returns></returns>
        public int writeContent(Control control, string url, Hashtable args, string refererUrl, out string response)
        {

            // res starts as WRITE_OK and keeps that value unless one of the markers checked below
            // changes it.
            int res = 0;
            HttpWebResponse resp = null;
            Cookie c;

            Uri u = new Uri(url);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Referer = refererUrl;
            req.UserAgent = USERAGENT_QUARIVEX;
            req.KeepAlive = false;

            // Each host has its own cookie entry. When none exists, a new entry is made for this
            // host, copying every value except the domain from defaultCookie when one exists, and
            // added to the shared list so later posts to the host reuse it.
            cookie2chInfo = Cookie2chList.getInstance()[u.Host];
            if (cookie2chInfo == null)
            {
                if (Cookie2chList.getInstance().defaultCookie == null)
                {//デフォルトもnullであるなら作る
                    cookie2chInfo = new Cookie2chInfo();
                    cookie2chInfo.Domain = u.Host;
                }
                else
                {//デフォルトが存在するならそれを流用する、ホスト名以外
                    Cookie2chInfo dc = Cookie2chList.getInstance().defaultCookie;
                    cookie2chInfo = new Cookie2chInfo();
                    cookie2chInfo.Domain = u.Host;
                    cookie2chInfo.Hap = dc.Hap;
                    cookie2chInfo.ParamName = dc.ParamName;
                    cookie2chInfo.ParamValue = dc.ParamValue;
                    cookie2chInfo.Pon = dc.Pon;
                    cookie2chInfo.Pren = dc.Pren;
                }
                Cookie2chList.getInstance().Add(cookie2chInfo);
            }


            // The fresh container holds only the stored HAP, PON, PREN and named-parameter cookies
            // for this host. The local cc hides the instance field of the same name.
            CookieContainer wc = new CookieContainer();
            CookieCollection cc = new CookieCollection();

            if (cookie2chInfo.Hap != null)
            {
                c = new Cookie("HAP", cookie2chInfo.Hap);
                cc.Add(c);
            }
            if (cookie2chInfo.Pon != null)
            {
                c = new Cookie("PON", cookie2chInfo.Pon);
                cc.Add(c);
            }
            if (cookie2chInfo.Pren != null)
            {
                c = new Cookie("PREN", cookie2chInfo.Pren);
                cc.Add(c);
            }
            if (cookie2chInfo.ParamName != null)
            {
                c = new Cookie(cookie2chInfo.ParamName, cookie2chInfo.ParamValue);
                cc.Add(c);
            }
            wc.Add(u, cc);

            StringBuilder sb = new StringBuilder();
            // Each value is URL-encoded as Shift_JIS, while keys are written as they are.
            // Hashtable enumeration order is unspecified, so {bbs=news, time=100} may become
            // "bbs=news&time=100" or "time=100&bbs=news".
            foreach (String key in args.Keys)
            {
                if (sb.Length > 0)
                {
                    sb.Append("&");
                }
                string hash = (String)args[key];
                hash = HttpUtility.UrlEncode(hash, Encoding.GetEncoding("shift_jis"));
                sb.Append(
                    String.Format(
                    "{0}={1}"
                    , key
                    , hash
                    )
                    );       
            }//end key loop



            // The hidden field is appended without encoding; the pattern that captured it allows
            // only lowercase letters, digits and '^', all of which are ASCII.
            if (hiddenParamName != null)
            {
                sb.Append("&").Append(hiddenParamName).Append("=").Append(hiddenParamValue);
            }

            byte[] postData = Encoding.ASCII.GetBytes(sb.ToString());
            
            // Pauses briefly and then pumps pending messages on the calling thread before the
            // request is sent, so a UI thread stays responsive during the post.
            Thread.Sleep(250);
            
            Application.DoEvents();
                 
            req.Method = "POST";
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = postData.Length;
            req.CookieContainer = wc;
            Stream repStrm = req.GetRequestStream();
            repStrm.Write(postData, 0, postData.Length);
            repStrm.Close();

            // An HTTP error status or a network failure throws WebException to the caller; unlike
            // the read methods, nothing is caught here.
            resp = (HttpWebResponse)req.GetResponse();

            Stream stream = resp.GetResponseStream();
            StreamReader sr = new StreamReader(stream, docEncode);
            response = sr.ReadToEnd();            
            sr.Close();
            stream.Close();


            // A cookie marker with the confirmation text gives WRITE_CONFIRM, and a cookie marker
            // with the ninpou text gives WRITE_NINPOU. The error marker gives WRITE_ERROR. Any
            // other reply is treated as accepted after its cookies are stored. A cookie marker
            // with neither text returns WRITE_OK without any cookie handling.
            if (response.IndexOf(COMMENT_COOKIE) != (-1))
            {//書き込み確認モード
             
                if (response.IndexOf(COMMENT_CONFIRM) != (-1))
                {
                    setConfirmCookieInfo(resp, response);
                    res = WRITE_CONFIRM;
                }
                else if (response.IndexOf(COMMENT_NINPOU) != (-1))
                {//二分後に再度お書き込みしてください
                 //忍者化失敗です
                    setNinpouCookieInfo(resp, response);
                    res = WRITE_NINPOU;
                }//end ninpou

            }
            else if (response.IndexOf(COMMENT_ERROR) != (-1))
            {//回線が混んでいます　などエラーが発生した場合の
                res = WRITE_ERROR;
            }
            else
            {//イレギュラー
                setSecondResponseCookieInfo(resp);
            }

            return res;
        }//end of writeContet

        /// <summary>
        /// Reads PON and HAP from Set-Cookie into the host entry and remembers the page's hidden
        /// input field for the retry post. Without a Set-Cookie header it returns before looking
        /// for the hidden field.
        /// </summary>
        private void setConfirmCookieInfo(HttpWebResponse res, string content) 
        {
            string paramName, paramValue;
            Match m;

            Regex r = new Regex(PARAM_PATTERN);
            Regex r2 = new Regex(PARAM_HIDDEN_PATTERN);

            string setCookie = res.Headers[HttpResponseHeader.SetCookie];
            if (setCookie == null)
            {
                return;
            }

            char[] delimiter = { ';', ',' };

            // Splitting on ';' and ',' yields name=value pieces and also attribute pieces such as
            // path or expires. Those attribute pieces simply fail to equal PON or HAP.
            string[] cookies = setCookie.Split(delimiter);
            foreach (string cookieInfo in cookies)
            {
                m = r.Match(cookieInfo);
                if (m.Success)
                {
                    paramName = m.Groups["Name"].ToString();
                    paramValue = m.Groups["Value"].ToString();
                    if ("PON".Equals(paramName))
                    {
                        cookie2chInfo.Pon = paramValue;
                    }
                    else if ("HAP".Equals(paramName))
                    {
                        cookie2chInfo.Hap = paramValue;
                    }
                }//end match success if

            }//end loop


            //hiddenパラメータの抜き出し
            m = r2.Match(content);
            if (m.Success)
            {
                this.hiddenParamName = m.Groups["name"].ToString();
                this.hiddenParamValue = m.Groups["value"].ToString();
            }



        }//end of setConfirmCookieInfo

        /// <summary>
        /// Stores HAP, PREN and any cookie named like the hidden field. The hidden field's value
        /// from the page then takes precedence over that cookie, and the cookie list is saved only
        /// when one of the header cookies matched.
        /// </summary>
        private void setNinpouCookieInfo(HttpWebResponse res, string content)
        {
            string paramName, paramValue;
            Match m;

            Regex r = new Regex(PARAM_PATTERN);
            Regex r2 = new Regex(PARAM_HIDDEN_PATTERN);

            string setCookie = res.Headers[HttpResponseHeader.SetCookie];

            char[] delimiter = { ';', ',' };

            string[] cookies = setCookie == null ? new string[0] : setCookie.Split(delimiter);

            bool saveflag = false;
            foreach (string cookieInfo in cookies)
            {
                m = r.Match(cookieInfo);
                if (m.Success)
                {
                    paramName = m.Groups["Name"].ToString();
                    paramValue = m.Groups["Value"].ToString();
                    if ("HAP".Equals(paramName))
                    {
                        cookie2chInfo.Hap = paramValue;
                        saveflag = true;
                    }
                    else if ("PREN".Equals(paramName))
                    {
                        cookie2chInfo.Pren = paramValue;
                        saveflag = true;
                    }
                    else if (hiddenParamName != null && hiddenParamName.Equals(paramName))
                    {
                        cookie2chInfo.ParamName = hiddenParamName;
                        cookie2chInfo.ParamValue = paramValue;
                        saveflag = true;
                    }
                }//end match success if

            }//end loop
            // This assignment does not set saveflag, so on its own it reaches the file only at a
            // later SaveFile call.
            if (hiddenParamName != null && hiddenParamValue != null)
            {
                cookie2chInfo.ParamName = hiddenParamName;
                cookie2chInfo.ParamValue = hiddenParamValue;
            }
            if (saveflag)
            {
                 Cookie2chList.getInstance().SaveFile();               
            }
        }//end of setNinpouCookieInfo


        /// <summary>
        /// Handles an accepted reply. PREN is updated when it differs, and the hidden-field cookie
        /// is taken only if none is stored yet. If no defaultCookie exists, this host's values are
        /// copied into a new default. SaveFile runs only if something changed.
        /// </summary>
        private void setSecondResponseCookieInfo(HttpWebResponse res)
        {
            string paramName, paramValue;
            Match m;
            bool saveFlag = false;
            Regex r = new Regex(PARAM_PATTERN);

            string setCookie = res.Headers[HttpResponseHeader.SetCookie];

            char[] delimiter = { ';', ',' };

            string[] cookies = setCookie == null ? new string[0] : setCookie.Split(delimiter);
            foreach (string cookieInfo in cookies)
            {
                m = r.Match(cookieInfo);
                if (m.Success)
                {//テンポラリ以外のパラメータ取得に変更
                    paramName = m.Groups["Name"].ToString();
                    paramValue = m.Groups["Value"].ToString();
                 

                    // PREN is replaced only when it is new or different, so an identical cookie
                    // does not trigger a save.
                    if ("PREN".Equals(paramName) && (cookie2chInfo.Pren == null || !cookie2chInfo.Pren.Equals(paramValue)))
                    {
                        cookie2chInfo.Pren = paramValue;
                        saveFlag = true;
                    }
                   
                    
                    if (cookie2chInfo.ParamName == null && hiddenParamName != null && hiddenParamName.Equals(paramName))
                    {
                        cookie2chInfo.ParamName = hiddenParamName;
                        cookie2chInfo.ParamValue = paramValue;
                        saveFlag = true;
                    }
                

                }//end match success if

            }//end loop

            //静的パラメータ保存
            if (Cookie2chList.getInstance().defaultCookie == null)
            {
                // The first accepted post creates this default, which writeContent then copies
                // into entries for hosts that have no cookies of their own.
                Cookie2chInfo dfCookie = new Cookie2chInfo();
                dfCookie.Hap = this.cookie2chInfo.Hap;
                dfCookie.ParamName = this.cookie2chInfo.ParamName;
                dfCookie.ParamValue = this.cookie2chInfo.ParamValue;
                dfCookie.Pon = this.cookie2chInfo.Pon;
                dfCookie.Pren = this.cookie2chInfo.Pren;
                Cookie2chList.getInstance().defaultCookie = dfCookie;
                saveFlag = true;
            }

            if(saveFlag)
            {
                Cookie2chList.getInstance().SaveFile();               
            }

        }//end of setSecondResponsetCookieInfo

        /// <summary>
        /// Returns whole seconds since 1970-01-01, truncated. The input is first converted to UTC,
        /// and a Local or Unspecified value is treated as local time. Example: 1970-01-01
        /// 00:01:40.9 UTC gives 100.
        /// </summary>
        public long getUnixTime(DateTime dateTime)
        {
            dateTime = dateTime.ToUniversalTime();
            TimeSpan ts = dateTime - HttpUtils.UNIX_EPOCH;
            return (long)ts.TotalSeconds;
        }


        /// <summary>
        /// The Kind is Unspecified, but subtraction ignores Kind, so it acts as the UTC epoch for
        /// the UTC values it is subtracted from.
        /// </summary>
        private static DateTime UNIX_EPOCH 
            = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        public delegate void HttpDelegate();
    }//end of class
}//end of namespace
