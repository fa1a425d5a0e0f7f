/*
 * Supplies the ad overlay with items to show, drawn from two pools: a schedule list that a
 * background thread fetches as JSON from the ad server, and Amazon product items fetched through
 * AmazonLib. init starts the thread that reloads the schedule whenever the clock hour changes, and
 * end stops it. initOverlay loads the overlay keyword list that amazonSearchWithOverlay later
 * matches against search words. Search words are stripped and split into keywords, items whose
 * titles hold a blocked word are dropped, and the rest are wrapped as TCAmazonInfo. select picks
 * one item across both pools, and lockObj guards the shared pool and schedule between the worker
 * thread and callers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Net;
using System.IO;
using System.Web;

using System.Runtime.Serialization.Json;
using System.Xml;
using System.Text.RegularExpressions;

using Quarivex.lib.amazon;

namespace DalvoDex.share.advertise
{
    public class AdsenseWorker
    {
        /// <summary>
        /// Schedule endpoint; getJson POSTs the date and hour here and deserializes the JSON reply.
        /// </summary>
        private const string json_url = "http://ads.example/tclist.php";
        /// <summary>
        /// XML file whose keyword elements initOverlay loads.
        /// </summary>
        private const string overlay_keywords_url = "http://ads.example/keywords.xml";

        /// <summary>
        /// Delimiter runs used to split a keyword: whitespace, underscore, #, dot, comma, &amp;,
        /// CR/LF, the full-width wave dash and apostrophe; consecutive delimiters count as one
        /// split.
        /// </summary>
        private const string regex_splitstr = "[\\s_#\\.,&\\n\\r～']+";
        /// <summary>
        /// Matches episode markers of the form 第N話 or 第N回 and bare digits, so removing its matches
        /// strips numbering; for example 第12話 and 2 both vanish.
        /// </summary>
        private const string regex_exceptstr = "(第[\\d\\.]*(話|回)|\\d)+";

        /// <summary>
        /// Guards jsonObj and amazonList; getJson runs under it on the worker thread, so readers
        /// block for the whole schedule download.
        /// </summary>
        private object lockObj;

        /// <summary>
        /// Latest deserialized schedule reply, replaced on every fetch that gets as far as
        /// deserializing.
        /// </summary>
        private JsonAdsenseList jsonObj = null;
        private Thread jsonThread = null;
        /// <summary>
        /// Polled by run every second; end sets it to stop the loop.
        /// </summary>
        private bool bTerminated = false;

        private List<TCAmazonInfo> amazonList = null;
        private AmazonLib amazonLib = null;

        /// <summary>
        /// Every keyword from the overlay XML, kept whole for matching.
        /// </summary>
        private List<string> overlayKeywordList = null;
        /// <summary>
        /// Pool for the random fallback in amazonSearchWithOverlay; drawn keywords are removed, and
        /// the pool is refilled from overlayKeywordList once it is empty.
        /// </summary>
        private List<string> randomKeywordList = null;

        /// <summary>
        /// Every keyword already searched through amazonSearchWithOverlay over this worker's
        /// lifetime; it is only ever added to, so each overlay keyword is split out at most once.
        /// </summary>
        private List<string> amazonKeywordList = null;

        private Regex regSplitter;
        private Regex regExcept;

        /// <summary>
        /// Reads under lockObj, so it waits while getJson holds the lock during a download.
        /// </summary>
        public JsonAdsenseList JsonObject
        {
            get
            {
                JsonAdsenseList obj = null;
                lock (lockObj)
                {
                    obj = this.jsonObj;
                }
                return obj;
            }
        }

        /// <summary>
        /// Store-name markers cut out of item titles by clearNgWords; the bracketed form is listed
        /// first so it is removed whole before the bare name inside it.
        /// </summary>
        private string[] except_urlstr =
        {
	        "【Amazon.co.jp限定】",
            "Amazon.co.jp",
            "amazon.co.jp"
        };
        /// <summary>
        /// Blocked words; a keyword or item title containing any of them after lowercasing is
        /// discarded, so an entry with uppercase letters could never match.
        /// </summary>
        private string[] ng_item_words =
        {
	        "sex" ,   
            "セックス" ,   
            "18禁" ,   
            "オナニー" ,   
            "クンニ" ,   
            "まんこ" ,   
            "マンコ" ,   
            "レイプ" ,   
            "ちんこ" ,   
            "チンコ" ,   
            "すけべ" ,   
            "スケベ" ,   
            "中出し" ,   
            "生ハメ"
        };


        /// <summary>
        /// The overlay lists stay null until initOverlay runs.
        /// </summary>
        public AdsenseWorker()
        {
            this.lockObj = new object();

            this.amazonLib = new AmazonLib();

            this.amazonList = new List<TCAmazonInfo>();
            this.regSplitter = new Regex(AdsenseWorker.regex_splitstr);
            this.regExcept = new Regex(regex_exceptstr);

            this.amazonKeywordList = new List<string>();
        }

        /// <summary>
        /// The flag is reset first so a worker stopped with end can be started again.
        /// </summary>
        public void init()
        {
            bTerminated = false;
            jsonThread = new Thread(new ThreadStart(run));
            jsonThread.Start();
        }

        /// <summary>
        /// Replaces both overlay lists with new ones, then fills them from the keyword XML. Any
        /// network or parse failure is swallowed, leaving the lists empty or holding what was read
        /// before the error. It must run before amazonSearchWithOverlay, which reads both lists.
        /// </summary>
        public void initOverlay()
        {
            WebResponse webRes = null;
            overlayKeywordList = new List<string>();
            randomKeywordList = new List<string>();

            try
            {
                //サーバーのネットにつなぐ
                WebRequest webReq = WebRequest.Create(overlay_keywords_url);

                webRes = webReq.GetResponse();

                XmlDocument doc = new XmlDocument();
                // With no resolver, the parser fetches no external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(webRes.GetResponseStream());

                // Keyword elements are taken at any depth, and each text goes into both lists.
                XmlNodeList nodeList = doc.GetElementsByTagName("keyword");
                string text;
                foreach (XmlNode node in nodeList)
                {
                    text = node.InnerText;
                    overlayKeywordList.Add(text);
                    randomKeywordList.Add(text);
                }
            }
            catch
            {
                //エラー時は何もしない
            }
            finally
            {
                // Closing here releases the connection even when parsing threw.
                if (webRes != null)
                {
                    try { webRes.Close(); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Picks one item with a chance proportional to pool size. With 3 Amazon items and 7
        /// schedule entries, a draw below 3 (30%) chooses an Amazon item uniformly; otherwise
        /// JsonAdsenseList.select chooses by its own rule. Returns null before the first schedule
        /// has loaded. With both pools empty, Next(0) gives 0, the Amazon branch is skipped and the
        /// schedule's select returns null.
        /// </summary>
        public TCScheduleInfo select()
        {
            TCScheduleInfo item = null;
            int max;
            Random rand;
            int index;

            if (jsonObj != null)
            {
                lock (lockObj)
                {
                    max = amazonList.Count + jsonObj.scheduleList.Count;
                    rand = new Random();
                    index = rand.Next(max);
                    if (index < amazonList.Count)
                    {
                        index = rand.Next(amazonList.Count);
                        item = amazonList[index];
                    }
                    else
                    {
                        item = jsonObj.select();
                    }
                }
            }

            return item;
        }

        /// <summary>
        /// Downloads the schedule for one date and hour into jsonObj, with lockObj held by the
        /// caller. Exceptions from the request or the deserializer reach run, which retries on its
        /// next pass.
        /// </summary>
        private void getJson(string dateStr, int time)
        {
            Stream stream = null;
            try
            {
                StringBuilder sbuf;
                sbuf = new StringBuilder();
                // The body reads appId=&date=<encoded yyyy/MM/dd>&hour=<0-23>; the slashes are
                // percent-encoded, so ASCII bytes are enough.
                sbuf.Append("appId=").Append("");
                sbuf.Append("&");
                sbuf.Append("date=").Append(HttpUtility.UrlEncode(dateStr, Encoding.UTF8)).Append("&");
                sbuf.Append("hour=").Append(time);

                byte[] postData = Encoding.ASCII.GetBytes(sbuf.ToString());

                WebRequest webReq = WebRequest.Create(json_url);

                webReq.Method = "POST";
                webReq.ContentType = "application/x-www-form-urlencoded";
                // ContentLength must equal the byte count written below.
                webReq.ContentLength = postData.Length;

                // POST送信するデータを書き込む
                System.IO.Stream reqStream = webReq.GetRequestStream();
                reqStream.Write(postData, 0, postData.Length);
                reqStream.Close();

                //サーバーから応答を受信
                WebResponse webRes = webReq.GetResponse();

                //応答データを受信するストリームを取得
                stream = webRes.GetResponseStream();

                //JSONデシリアライザ
                DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(JsonAdsenseList));
                // Assigned before the status check, so a reply whose status is not success still
                // replaces the previous schedule.
                jsonObj = (JsonAdsenseList)json.ReadObject(stream);
                // Only a success reply gets its display counters built; init must run before that
                // object's select is used.
                if (jsonObj != null && jsonObj.status.Equals("success"))
                {
                    jsonObj.init();
                }
            }
            finally
            {
                //閉じる
                if (stream != null)
                {
                    try { stream.Close(); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Checks the clock about once a minute and refetches whenever the hour differs from the
        /// last one fetched, so the schedule changes at hour boundaries. A failure resets hour to
        /// -1, which forces a retry on the next pass.
        /// </summary>
        public void run()
        {
            string dateStr = null;
            int hour = -1;
            DateTime dt;
            for (; !bTerminated; )
            {
                try
                {
                    //リモートサーバーにjsonリストを取りに行く
                    dt = DateTime.Now;
                    if (hour == -1 || hour != dt.Hour)
                    {
                        // Same format that getJson sends. hour is stored before the fetch, so a
                        // successful fetch is not repeated within that hour.
                        dateStr = dt.ToString("yyyy/MM/dd");
                        hour = dt.Hour;
                        lock (lockObj)
                        {
                            getJson(dateStr, hour);
                        }
                    }
                }
                catch (System.Exception)
                {
                    // 取得できなかった時間は次の周期で取り直す
                    hour = -1;
                }

                //スリープ
                for (int i = 0; i < 60; i++)
                {
                    // Sleeping in one-second steps lets end stop the loop within about a second
                    // instead of a minute.
                    Thread.Sleep(1000);
                    System.Windows.Forms.Application.DoEvents();
                    if (bTerminated)
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the stop flag and pumps the caller's message queue until the thread exits; it does
        /// nothing if init never ran.
        /// </summary>
        public void end()
        {
            if (jsonThread == null)
                return;

            bTerminated = true;
            while (jsonThread.IsAlive)
            {
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Refills the Amazon pool from an advertising search with no keywords; the pool is cleared
        /// even when the search returns nothing.
        /// </summary>
        public void amazonSearch()
        {
            List<AmazonItemInfo> searchList = 
                amazonLib.searchAdvertise(null);

            TCAmazonInfo amazonInfo;
            lock (lockObj)
            {
                amazonList.Clear();
                foreach (AmazonItemInfo itemInfo in searchList)
                {
                    if (clearNgWords(itemInfo)) continue;

                    amazonInfo = new TCAmazonInfo(itemInfo);
                    amazonList.Add(amazonInfo);
                }
            }
        }

        /// <summary>
        /// Splits and filters the keywords first, and, unlike the form with no keywords, keeps the
        /// current pool when the search finds nothing.
        /// </summary>
        public void amazonSearch(string[] keywords)
        {
            string []curKeywords = analyzeKeywords(keywords);

            List<AmazonItemInfo> searchList =
                amazonLib.searchAdvertise(curKeywords);
            if (searchList.Count == 0)
                return;

            TCAmazonInfo amazonInfo;
            lock (lockObj)
            {
                amazonList.Clear();
                foreach (AmazonItemInfo itemInfo in searchList)
                {
                    if (clearNgWords(itemInfo)) continue;

                    amazonInfo = new TCAmazonInfo(itemInfo);
                    amazonList.Add(amazonInfo);
                }
            }
        }

        /// <summary>
        /// Runs analyzeKeyword on each non-blank keyword, all into one shared list, so duplicates
        /// across keywords are dropped. Because every accepted string is inserted at the front, the
        /// result ends with the first keyword's strings and begins with the last keyword's.
        /// </summary>
        private string[] analyzeKeywords(string[] keywords)
        {
            List<string> keywordList = new List<string>();
            //最初の配列から優先しつつ切れるだけ切る
            foreach (string keyword in keywords)
            {
                if (keyword != null
                    && keyword.Trim().Length > 0)
                {
                    analyzeKeyword(keyword, keywordList);
                }
            }
            return keywordList.ToArray();
        }

        /// <summary>
        /// Single-keyword form of the same analysis.
        /// </summary>
        private string[] analyzeKeyword(string keyword)
        {
            List<string> keywordList = new List<string>();
            if (keyword != null
                && keyword.Trim().Length > 0)
            {
                analyzeKeyword(keyword, keywordList);
            }
            return keywordList.ToArray();
        }

        /// <summary>
        /// Adds the keyword with episode markers and digits removed, then each delimiter-separated
        /// piece with the same removal, skipping empties, duplicates and anything holding a blocked
        /// word. Example: "Show_Name 第3話" gives "Show_Name " (the whole form is not trimmed), then
        /// "Show" and "Name", while "第3話" becomes empty. Because each string goes to the front, the
        /// list reads Name, Show, "Show_Name ".
        /// </summary>
        private void analyzeKeyword(string keyword, List<string> keywordList)
        {
            string analyzeStr = regExcept.Replace(keyword, "");
            if (analyzeStr.Length > 0)
            {
                bool isNgWord = false;
                foreach (string word in ng_item_words)
                {
                    // Lowercasing makes Latin blocked words match in any case, while the duplicate
                    // check compares the original casing.
                    string text = analyzeStr.ToLower();
                    if (text.IndexOf(word) != -1)
                    {
                        isNgWord = true;
                        break;
                    }
                }
                if (!isNgWord && !keywordList.Contains(analyzeStr))
                {
                    if (keywordList.Count == 0)
                    {
                        keywordList.Add(analyzeStr);
                    }
                    else
                    {
                        keywordList.Insert(0, analyzeStr);
                    }
                }
            }

            // The original keyword is split, not the stripped form, so each piece is stripped on
            // its own below.
            string[] wordList = regSplitter.Split(keyword);
            foreach (string word in wordList)
            {
                if (word != null
                    && word.Trim().Length > 0)
                {
                    analyzeStr = word.Trim();
                    //数値を除く
                    analyzeStr = regExcept.Replace(analyzeStr, "");
                    if (analyzeStr.Length > 0 && !keywordList.Contains(analyzeStr))
                    {
                        bool isNgWord = false;
                        foreach (string eachWord in ng_item_words)
                        {
                            string text = analyzeStr.ToLower();
                            if (text.IndexOf(eachWord) != -1)
                            {
                                isNgWord = true;
                                break;
                            }
                        }
                        if (!isNgWord)
                        {
                            if (keywordList.Count == 0)
                            {
                                keywordList.Add(analyzeStr);
                            }
                            else
                            {
                                keywordList.Insert(0, analyzeStr);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the title holds a blocked word and leaves the title unchanged.
        /// Otherwise it removes the store-name markers from the title in place and trims it, so the
        /// TCAmazonInfo built next gets the cleaned title.
        /// </summary>
        private bool clearNgWords(AmazonItemInfo itemInfo)
        {
            bool isNgItem = false;
            foreach (string ngWord in ng_item_words)
            {
                string text = itemInfo.Title.ToLower();
                if (text.IndexOf(ngWord) != -1)
                {
                    isNgItem = true;
                    break;
                }
            }
            if (!isNgItem)
            {
                for (int i = 0; i < except_urlstr.Length; i++)
                {
                    itemInfo.Title = itemInfo.Title.Replace(except_urlstr[i], "");
                }
                itemInfo.Title = itemInfo.Title.Trim();
            }

            return isNgItem;
        }

        /// <summary>
        /// Finds overlay keywords inside the search words, splits each search word around a match
        /// and queues the leftover pieces too, then appends Amazon items for the whole set.
        /// Example: overlay "abc" and word "xxabcyy" give the search set abc, xx, yy. When nothing
        /// new is found, one unused keyword is drawn at random instead.
        /// </summary>
        public void amazonSearchWithOverlay(string[] searchWords)
        {
            List<string> analyzedWords = new List<string>();
            analyzedWords.AddRange(searchWords);

            //オーバレイワードにマッチするものをカット
            List<string> overlayList = new List<string>();
            int i, index, startIndex;
            string text, curOverlay;
            string preStr, postStr;
            foreach (string overlayWord in overlayKeywordList)
            {
                //再度確認用として配列の個数が増えるので
                for (i = 0; i < analyzedWords.Count; i++)
                {
                    text = analyzedWords[i];
                    // Only the search word is lowercased, so an overlay keyword with uppercase
                    // letters never matches; the index found is applied to the original text.
                    curOverlay = text.ToLower();
                    index = curOverlay.IndexOf(overlayWord);
                    // A keyword already in amazonKeywordList, from this call or an earlier one, is
                    // not split out again.
                    if (index != -1 && !amazonKeywordList.Contains(overlayWord))
                    {
                        //オーバレイ候補に追加
                        if (!overlayList.Contains(overlayWord))
                        {
                            overlayList.Add(overlayWord);

                            amazonKeywordList.Add(overlayWord);
                        }
                        preStr = text.Substring(0, index);
                        postStr = text.Substring(index + overlayWord.Length);
                        // Pieces of one character are dropped. A short prefix leaves the original
                        // word in its slot, and because i is not stepped back, that slot is not
                        // rechecked against this keyword.
                        if (preStr.Length > 1)
                        {
                            //再解析対象に追加（１文字では解析しない）
                            analyzedWords[i] = preStr;
                        }
                        if (postStr.Length > 1)
                        {
                            if (i == analyzedWords.Count - 1)
                            {
                                analyzedWords.Add(postStr);
                            }
                            else
                            {
                                analyzedWords.Insert(i + 1, postStr);
                            }
                        }
                        if (preStr.Length > 1)
                        {
                            //前置詞が開いたインデックスを再度確認
                            i--;
                        }
                    }
                }
            }

            // Each remaining word of two or more characters that is new joins the search set, so
            // unmatched search words are searched as they are.
            foreach (string analyzedWord in analyzedWords)
            {
                if (analyzedWord.Length > 1
                    && !amazonKeywordList.Contains(analyzedWord)
                    && !overlayList.Contains(analyzedWord))
                {
                    overlayList.Add(analyzedWord);
                    amazonKeywordList.Add(analyzedWord);
                }
            }

            // The pool is refilled from the full keyword list when empty. A drawn keyword that was
            // already searched stays in the pool, and nothing is searched on this call.
            if (overlayList.Count == 0)
            {
                //見つからなかった場合はランダムに取る
                if (randomKeywordList.Count == 0)
                {
                    randomKeywordList.AddRange(overlayKeywordList);
                }
                if (randomKeywordList.Count > 0)
                {
                    Random r = new Random();
                    int index2 = r.Next(randomKeywordList.Count);
                    string randomOverlay = randomKeywordList[index2];
                    if (!amazonKeywordList.Contains(randomOverlay))
                    {
                        randomKeywordList.RemoveAt(index2);
                        overlayList.Add(randomOverlay);
                        amazonKeywordList.Add(randomOverlay);
                    }
                }
            }

            // amazonSearchAddItem appends to the pool, so repeated calls keep growing it.
            if (overlayList.Count > 0)
            {
                amazonSearchAddItem(overlayList.ToArray());
            }
        }

        /// <summary>
        /// Appends results for the analyzed keywords without clearing the pool; an empty result
        /// leaves the pool unchanged. New items are not checked against items already in the pool.
        /// </summary>
        public void amazonSearchAddItem(string[] keywords)
        {
            //キーワードを分析
            string[] curKeywords = analyzeKeywords(keywords);

            List<AmazonItemInfo> searchList =
                amazonLib.searchAdvertise(curKeywords);
            if (searchList.Count == 0)
                return;

            TCAmazonInfo amazonInfo;
            lock (lockObj)
            {
                foreach (AmazonItemInfo itemInfo in searchList)
                {
                    if (clearNgWords(itemInfo)) continue;

                    amazonInfo = new TCAmazonInfo(itemInfo);
                    amazonList.Add(amazonInfo);
                }
            }
        }
    }
}
