/*
 * Holds the fields of one channel-info response and fills them from query-string style text.
 * analyze splits the text on '&', splits each piece on '=', URL-decodes the value and stores it in
 * the property whose key matches. Ports and numbers are parsed as int, and times are parsed as
 * Unix seconds and turned into DateTime through NicoLiveUtils.getUnixDateTime. A bad port, number
 * or time stops analyze with a plain Exception, while a bad done or is_premium value falls back to
 * a default. Unknown keys are ignored, and properties whose key is absent keep their earlier
 * values, so a second analyze on the same object overwrites only what the new text carries.
 */
using System;
using System.Web;

namespace DalvoDex.overlay.NicoLiveAPI
{
    public class NicoChannelInfo
    {

        public bool done { get; set; }
        public string threadId { get; set; }
        public string messageServer { get; set; }
        public int messagePort { get; set; }
        public int httpPort { get; set; }
        public int channelNo { get; set; }
   	    public string channelName { get; set; }
	

	    public string twitterHashTag { get; set; }

        /// <summary>
        /// 開始日時（予想）
        /// </summary>
        public DateTime baseTime { get; set; }

        //一般解放（おそらく匿名コメに昇格？した日時）
        public DateTime openTime { get; set; }

	    /// <summary>
        /// 開始日時
        /// </summary>
        public DateTime startTime { get; set; }

        /// <summary>
        /// 終了日時
        /// </summary>
        public DateTime endTime { get; set; }

        /// <summary>
        /// ユーザID
        /// </summary>
        public string userId { get; set; }

        /// <summary>
        /// プレミアム会員かどうか
        /// </summary>
        public bool isPremium { get; set; }


        /// <summary>
        /// ニックネーム
        /// </summary>
        public string nickName { get; set; }

        /// <summary>
        /// レスポンスを解析する
        /// </summary>
        /// <param name="res"></param>
        public void analyze(string res)
        {

            //&done=true
            //&thread_id=235677029
            //&ms=msg65.live.nicovideo.jp%3A2808
            //&ms_port=2808
            //&http_port=8080
            //&channel_no=9
            //&channel_name=%E8%87%AA%E4%BD%9C%E3%83%BB%E3%81%91%E9%87%91%E6%94%BE%E9%80%81%E4%B8%83%E3%80%95%E4%B8%AD%E8%A6%8B%E5%87%8F%E3%82%89%E3%81%99%E3%80%95%E9%81%BA%E8%A8%80%E3%80%95
            //&twitter_hashtag=
            //&base_time=1269507615
            //&open_time=1269507015
            //&start_time=1269507615
            //&end_time=1269515815
            //&user_id=0000000000

            String[] lines = res.Split('&');
            foreach (string line in lines)
            {
                // A piece with no '=' or with more than one '=' does not give exactly two parts,
                // so it is skipped. For example "channel_no=9" gives ["channel_no", "9"], while a
                // bare "done" is ignored.
                String[] nameValue = line.Split('=');
                if (nameValue.Length == 2)
                {
                    String value = null;
                    // An empty value such as "twitter_hashtag=" leaves value null. String
                    // properties then become null rather than empty, and the parsers below receive
                    // null.
                    if (nameValue[1] != null && nameValue[1].Length > 0)
                    {
                        // HttpUtility.UrlDecode turns %-escapes (read as UTF-8) and '+' into
                        // characters, so "%3A" in the ms value becomes ':'.
                        value = HttpUtility.UrlDecode(nameValue[1]);
                    }

                    if ("done".Equals(nameValue[0]))
                    {
                        try
                        {
                            // bool.Parse accepts only "true" or "false" in any letter case. Any
                            // other text, including a null value, throws and is treated as done =
                            // true.
                            this.done = bool.Parse(value);
                        }
                        catch (Exception)
                        {
                            this.done = true;
                        }
                    }
                    else if ("thread_id".Equals(nameValue[0]))
                    {
                        // The thread id is kept as the decoded string and is not checked as a
                        // number.
                        this.threadId = value;
                    }
                    else if ("ms".Equals(nameValue[0]))
                    {
                        this.messageServer = value;
                    }
                    else if ("ms_port".Equals(nameValue[0]))
                    {
                        try
                        {
                            // A null or non-numeric value makes int.Parse throw. That exception is
                            // dropped and a plain Exception with a fixed message is thrown
                            // instead, so the caller sees no detail about the failing key.
                            this.messagePort = int.Parse(value);
                        }
                        catch (Exception)
                        {
                            throw new Exception("チャンネル情報が不正です。");
                        }
                    }
                    else if ("http_port".Equals(nameValue[0]))
                    {
                        try
                        {
                            this.httpPort = int.Parse(value);
                        }
                        catch (Exception)
                        {
                            throw new Exception("チャンネル情報が不正です。");
                        }
                    }
                    else if ("channel_no".Equals(nameValue[0]))
                    {
                        try
                        {
                            this.channelNo = int.Parse(value);
                        }
                        catch (Exception)
                        {
                            throw new Exception("チャンネル情報が不正です。");
                        }
                    }
                    else if ("channel_name".Equals(nameValue[0]))
                    {
                        this.channelName = value;
                    }
                    else if ("twitter_hashtag".Equals(nameValue[0]))
                    {
                        this.twitterHashTag = value;
                    }
                    else if ("base_time".Equals(nameValue[0]))
                    {
                        try
                        {
                            // The value is seconds since the Unix epoch, for example 1269507615. A
                            // parse failure ends analyze: keys earlier in the text stay assigned,
                            // and keys after it are never read.
                            long unixTime = long.Parse(value);
                            this.baseTime = NicoLiveUtils.getUnixDateTime(unixTime);
                        }
                        catch (Exception)
                        {
                            throw new Exception("チャンネル情報が不正です。");
                        }
                    }
                    else if ("open_time".Equals(nameValue[0]))
                    {
                        try
                        {
                            long unixTime = long.Parse(value);
                            this.openTime = NicoLiveUtils.getUnixDateTime(unixTime);
                        }
                        catch (Exception)
                        {
                            throw new Exception("チャンネル情報が不正です。");
                        }
                    }
                    else if ("start_time".Equals(nameValue[0]))
                    {
                        try
                        {
                            long unixTime = long.Parse(value);
                            this.startTime = NicoLiveUtils.getUnixDateTime(unixTime);
                        }
                        catch (Exception)
                        {
                            throw new Exception("チャンネル情報が不正です。");
                        }
                    }
                    else if ("end_time".Equals(nameValue[0]))
                    {
                        try
                        {
                            long unixTime = long.Parse(value);
                            this.endTime = NicoLiveUtils.getUnixDateTime(unixTime);
                        }
                        catch (Exception)
                        {
                            throw new Exception("チャンネル情報が不正です。");
                        }
                    }
                    else if ("user_id".Equals(nameValue[0]))
                    {
                        this.userId = value;
                    }
                    else if ("is_premium".Equals(nameValue[0]))
                    {
                        try
                        {
                            // Only the exact value 1 sets premium. 0, any other number, and an
                            // empty or unparsable value (caught below) all give false.
                            int premiumInt = int.Parse(value);
                            if (premiumInt == 1)
                            {
                                this.isPremium = true;
                            }
                            else
                            {
                                this.isPremium = false;
                            }
                        }
                        catch (Exception)
                        {
                            this.isPremium = false;
                        }
                    }
                    else if ("nickname".Equals(nameValue[0]))
                    {
                        this.nickName = value;
                    }
                }
            }//end of loop

        }//end of analyze

    }//end of NicoChannelInfo
}
