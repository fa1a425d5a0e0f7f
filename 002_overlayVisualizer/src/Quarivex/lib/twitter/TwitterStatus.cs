/*
 * Holds one tweet, filled either from a JSON object decoded into a Dictionary by reading fixed
 * keys, or from an XML status element by matching child element names. The JSON path wraps numeric
 * and boolean fields in try/catch, so a missing, null or differently typed value falls back to 0
 * or false. String keys and created_at are read there without a fallback, and UserInfo is built
 * from the nested user object. The XML path sets only the fields whose elements are present and
 * leaves the rest at their defaults.
 */
using System;
using System.Collections.Generic;
using Quarivex.lib.twitter;

namespace Quarivex.lib.twitter {
    /**
     * Twitter投稿を取得したものの保持クラス.
     */
    public class TwitterStatus
    {
        /* 投稿日時 */
        public DateTime CreateDate { get; set; }

        /*  投稿の投稿ID（Twitter。APIを使ったときの投稿番号、または一意の識別ID） */
        public decimal Id { get; set; }

        /* 投稿したテキスト本文（140文字で自動切捨て） */
        public String Text { get; set; }

        /* ツイートソース*/
        public String source { get; set; }

        /* 長くなるので後半略 */
        public Boolean truncated { get; set; }

        /* Favorite（お気に入り登録）してある投稿かどうか*/
        public Boolean favorited { get; set; }

        /*
         * 返信（リプライ）ツイートの返信先元になる投稿のIDが返ってきます
         * 返信（リプライ）してきたツイート（元のツイートではなくて、返信してきたツイート）について返ってきます
         */
        public String in_reply_to_status_id { get; set; }

        /* 元ツイートをした人のID */
        public String in_reply_to_user_id { get; set; }

        /* 元ツイートをした人の名前（@の部分） */
        public String in_reply_to_screen_name { get; set; }

        /* リツイートされた回数 */
        public int RetweetCount { get; set; }

        /* リツイートかどうか */
        public Boolean Retweeted { get; set; }

        /* Twitterアカウント情報 */
        public TwitterUserInfo UserInfo { get; set; }

        /* Constructor */
        public TwitterStatus()
        {

        }

        /**
         * Twitter情報を設定するConstructor.
         * @param statusList JSONから変換したstatus情報
         */
        public TwitterStatus(Dictionary<string, object> statusList)
        {
            
            // The format matches weekday and month abbreviations, the day, 24-hour time, a zone
            // offset and a four-digit year. Invariant culture makes the English names parse under
            // any system locale.
            this.CreateDate = DateTime.ParseExact((string)statusList["created_at"], 
                "ddd MMM dd HH:mm:ss K yyyy",
                System.Globalization.DateTimeFormatInfo.InvariantInfo);
            try
            {
                
                // The string form of the id is parsed to decimal, which holds a 64-bit id exactly.
                // A missing or non-numeric value leaves Id at 0.
                this.Id = decimal.Parse((string)statusList["id_str"]);
            
            }
            catch
            {
                this.Id = 0;
            }
            // A null JSON value casts to a null string, but a missing key throws
            // KeyNotFoundException here.
            this.Text = (String)statusList["text"];
            this.source = (String)statusList["source"];
            
            try
            {
                // Unboxing to bool fails for a missing key, a null value or a non-boolean value,
                // and each of these cases becomes false.
                this.truncated = (bool)statusList["truncated"];
            }
            catch
            {
                this.truncated = false;
            }
             
            try 
	        {
                this.favorited = (bool)statusList["favorited"];
	        }
	        catch
	        {
                this.favorited = false;
	        }
            
            // The _str variants are read so reply ids stay text; a null reply target stays null.
            in_reply_to_status_id = (String)statusList["in_reply_to_status_id_str"];
            in_reply_to_user_id = (String)statusList["in_reply_to_user_id_str"];
            in_reply_to_screen_name = (String)statusList["in_reply_to_screen_name"];
             
            try
            {
                // The cast unboxes to Int32 exactly, so a count that is missing, null or boxed as
                // any other numeric type ends up as 0.
                this.RetweetCount = (Int32)statusList["retweet_count"];
            }
            catch
            {
                this.RetweetCount = 0;
            }
             
            try
            {
                this.Retweeted = (bool)statusList["retweeted"];
            }
            catch
            {
                this.Retweeted = false;
            }
             
            // The nested user object must be present; the TwitterUserInfo dictionary constructor
            // parses its fields.
            this.UserInfo = new TwitterUserInfo((Dictionary<string, object>)statusList["user"]);
        }

        /**
         * Twitter情報を設定するConstructor.
         * @param statusNode tweet情報のXmlNode
         */
        public TwitterStatus(System.Xml.XmlNode statusNode)
        {
            // Only element children are considered, so whitespace and comments are skipped, and
            // unrecognized element names are ignored.
            foreach (System.Xml.XmlNode node in statusNode.ChildNodes)
            {
                if (node.NodeType == System.Xml.XmlNodeType.Element)
                {
                    if (node.LocalName == "created_at")
                    {
                        this.CreateDate = DateTime.ParseExact(node.InnerText,
                            "ddd MMM dd HH:mm:ss K yyyy",
                            System.Globalization.DateTimeFormatInfo.InvariantInfo);
                    }
                    else if (node.LocalName == "id")
                    {
                        try
                        {
                            // An unparsable id becomes 0. TwitterLib raises sinceId only for a
                            // larger Id, so such a status never moves it.
                            this.Id = decimal.Parse(node.InnerText);
                        }
                        catch
                        {
                            this.Id = 0;
                        }
                    }
                    else if (node.LocalName == "text")
                    {
                        this.Text = node.InnerText;
                    }
                    else if (node.LocalName == "source")
                    {
                        this.source = node.InnerText;
                    }
                    else if (node.LocalName == "truncated")
                    {
                        // bool.Parse accepts "true" or "false" in any letter case, with
                        // surrounding whitespace.
                        this.truncated = bool.Parse(node.InnerText);
                    }
                    else if (node.LocalName == "favorited")
                    {
                        this.favorited = bool.Parse(node.InnerText);
                    }
                    else if (node.LocalName == "in_reply_to_status_id")
                    {
                        // Reply fields keep the raw element text, so an empty element yields an
                        // empty string rather than null.
                        in_reply_to_status_id = node.InnerText;
                    }
                    else if (node.LocalName == "in_reply_to_user_id")
                    {
                        in_reply_to_user_id = node.InnerText;
                    }
                    else if (node.LocalName == "in_reply_to_screen_name")
                    {
                        in_reply_to_screen_name = node.InnerText;
                    }
                    else if (node.LocalName == "retweet_count")
                    {
                        try
                        {
                            // A non-integer count falls back to 0.
                            this.RetweetCount = int.Parse(node.InnerText);
                        }
                        catch
                        {
                            this.RetweetCount = 0;
                        }
                    }
                    else if (node.LocalName == "retweeted")
                    {
                        this.Retweeted = bool.Parse(node.InnerText);
                    }
                    else if(node.LocalName == "user")
                    {
                        // The nested user element goes to the XML constructor of TwitterUserInfo,
                        // which reads only a few of its fields.
                        this.UserInfo = new TwitterUserInfo(node);
                    }
                }
            }
        }
    }
}
