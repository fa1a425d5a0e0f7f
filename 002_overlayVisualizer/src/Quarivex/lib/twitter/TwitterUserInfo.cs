/*
 * Holds a tweet author's account data, filled by one of two constructors. The XML constructor
 * reads only id, name, screen_name, url and profile_image_url and leaves every other property at
 * its default. The JSON constructor reads a Dictionary from a JSON deserializer and casts strings
 * directly. Numbers, booleans, the id and the background image URL sit in try/catch blocks that
 * substitute 0, false, "0" or an empty string when a value is missing, null or of another type.
 */
using System;
using System.Collections.Generic;
using Quarivex.lib.twitter;

namespace Quarivex.lib.twitter
{
    /**
     * Twitterアカウント情報の保持クラス.
     */
    public class TwitterUserInfo
    {
        
        /* 投稿ユーザID数値（数値型にしているが、文字列でも可） */
        public string Id { get; set; }

        /* 投稿ユーザの名称 */
        public string UserName { get; set; }

        /* 投稿ユーザのスクリーン名 */
        public string ScreenName { get; set; }

        /* 投稿ユーザのロケーション設定 */
        public string Location { get; set; }

        /* 投稿ユーザのプロフィールの自己紹介（プロフィール画像の隣にある設定） */
        public string Description { get; set; }

        /* 投稿ユーザのプロフィールイメージのURL */
        public string ProfileImageUrl { get; set; }

        /* 投稿ユーザのプロフィールにあるホームページ設定 */
        public string Url { get; set; }

        /* 投稿ユーザのツイート保護（Protected Account）状態 */
        public bool ProtectedFlg { get; set; }

        /* 投稿ユーザのフォロワ（ Follower、フォローされた人）数 */
        public int FollowersCount { get; set; }

        /* 投稿ユーザが設定しているプロフィール背景色指定 */
        public string ProfileBackgroundColor { get; set; }

        /* 投稿ユーザが設定しているプロフィール文字色指定 */
        public string ProfileTextColor { get; set; }

        /* 投稿ユーザが設定しているプロフィールリンク色指定 */
        public string ProfileLinkColor { get; set; }

        /* 投稿ユーザが設定しているプロフィールサイドバー背景色指定 */
        public string ProfileSidebarFillColor { get; set; }

        /* 投稿ユーザが設定しているプロフィールサイドバーループ色指定 */
        public string ProfileSidebarBorderColor { get; set; }

        /*
         * 投稿ユーザがフレンド（Friend）として認識している数
         * フレンドとは、自分がフォローしている人で、自分がフォローされているから認識しているわけではない。
         */
        public int FriendsCount { get; set; }

        /* 投稿ユーザのユーザID登録日 */
        public DateTime CreatedTime { get; set; }

        /* お気に入り（Favourites）数 */
        public int FavouritesCount { get; set; }

        /* UTCのオフセット */
        public int UtcOffset { get; set; }

        /* 投稿ユーザのタイムゾーン */
        public string TimeZone { get; set; }

        /* 投稿ユーザが設定しているプロフィールの背景に画像*/
        public string ProfileBackgroundImageUrl { get; set; }

        /* 投稿ユーザが設定しているプロフィールの背景が背景画像よりも大きい場合の配置方法指定（trueならタイル表示） */
        public bool ProfileBackgroundTile { get; set; }

        /* 投稿ユーザが設定しているプロフィールの背景に画像使用指定 */
        public bool ProfileUseBackgroundImage { get; set; }

        /* Notifications（友達の通知設定ミニアイコン）アイコンがハイライトされているかどうか */
        public bool Notifications { get; set; }

        /* Twitterが位置情報の送信を検知したとき、ユーザのプロフィールに指定するジオロケーション */
        public bool GeoEnabled { get; set; }

        /* Twitterが確認したユーザアカウント */
        public bool Verified { get; set; }

        /* ログインしているユーザが、このユーザをフォローしているかどうか（true、false） */
        public bool Following { get; set; }

        /* 投稿ユーザの現在までの投稿数 */
        public int StatusesCount { get; set; }

        /**
         * Twitterがサポートする言語コード（lang）です。
         * コードはISO639-1です。
         */
        public string Lang { get; set; }

        /// <summary>
        /// The JSON constructor reads this from contributors_enabled, using false when the value is
        /// absent or not a boolean; the XML constructor never sets it.
        /// </summary>
        public bool ContributorsEnabled { get; set; }

        /* 初期化処理 */
        public TwitterUserInfo()
        {

        }
        /**
         * XMLのuser情報を取得したときに使用する初期化処理
         * @param userNode user情報のXmlNode
         */
        public TwitterUserInfo(System.Xml.XmlNode userNode)
        {
            // Text and whitespace nodes have the LocalName #text, so they never match and need no
            // NodeType check. A repeated element overwrites the earlier value.
            foreach (System.Xml.XmlNode node in userNode.ChildNodes)
            {
                if (node.LocalName == "id")
                {
                    Id = node.InnerText;
                }
                else if (node.LocalName == "name")
                {
                    UserName = node.InnerText;
                }
                else if (node.LocalName == "screen_name")
                {
                    ScreenName = node.InnerText;
                }
                else if (node.LocalName == "url")
                {
                    Url = node.InnerText;
                }
                else if (node.LocalName == "profile_image_url")
                {
                    ProfileImageUrl = node.InnerText;
                }
            }
        }
        /**
         * user情報を取得したときに使用する初期化処理
         * @param userJson JSONから変換したuser情報
         */
        public TwitterUserInfo(Dictionary<string, object> userJson)
        {
            try {
                // Parsing and printing back normalizes the id, so "00123" becomes "123"; a
                // missing, null or non-numeric id_str becomes "0".
                Id = long.Parse((string)userJson["id_str"]).ToString();
            }
            catch
            {
                Id = "0";
            }
            // String fields are cast directly: null stays null, but a missing key throws and
            // aborts construction.
            UserName = (string)userJson["name"];
            ScreenName = (string)userJson["screen_name"];
            Location = (string)userJson["location"];
            Description = (string)userJson["description"];
            ProfileImageUrl = (string)userJson["profile_image_url"];
            Url = (string)userJson["url"];
            try {
                // Each boolean is unboxed in its own try block, so one bad flag falls back to
                // false without affecting the others.
                ProtectedFlg = (bool)userJson["protected"];
            }
            catch
            {
                ProtectedFlg = false;
            }
            try {
                // Counts unbox to Int32 exactly, so a value that is missing, null or boxed as
                // another type becomes 0.
                FollowersCount = (Int32)userJson["followers_count"];
            }
            catch
            {
                FollowersCount = 0;
            }
            ProfileBackgroundColor = (string)userJson["profile_background_color"];
            ProfileTextColor = (string)userJson["profile_text_color"];
            ProfileLinkColor = (string)userJson["profile_link_color"];
            ProfileSidebarFillColor = (string)userJson["profile_sidebar_fill_color"];
            ProfileSidebarBorderColor = (string)userJson["profile_sidebar_border_color"];
            try
            {
                FriendsCount = (Int32)userJson["friends_count"];
            }
            catch
            {
                FriendsCount = 0;
            }
            // Uses the same exact date format as TwitterStatus, and a missing or differently
            // formatted created_at throws.
            CreatedTime = DateTime.ParseExact((string)userJson["created_at"],
                "ddd MMM dd HH:mm:ss K yyyy",
                System.Globalization.DateTimeFormatInfo.InvariantInfo);
            try
            {
                FavouritesCount = (Int32)userJson["favourites_count"];
            }
            catch
            {
                FavouritesCount = 0;
            }
            try
            {
                // A null or missing utc_offset fails the unbox and becomes 0.
                UtcOffset = (Int32)userJson["utc_offset"];
            }
            catch
            {
                UtcOffset = 0;
            }
            TimeZone = (string)userJson["time_zone"];
            try
            {
                // ToString is used instead of a cast, so any non-null value becomes text; a null
                // or missing value throws and is replaced by an empty string.
                ProfileBackgroundImageUrl = userJson["profile_background_image_url"].ToString();
            }
            catch
            {
                ProfileBackgroundImageUrl = "";  
            }
            try
            {
                ProfileBackgroundTile = (bool)userJson["profile_background_tile"];
            }
            catch
            {
                ProfileBackgroundTile = false;
            }
             
            try
            {
                ProfileUseBackgroundImage = (bool)userJson["profile_use_background_image"];
            }
            catch
            {
                ProfileUseBackgroundImage = false;
            }
            
            try
            {
                Notifications = (bool)userJson["notifications"];
            }
            catch
            {
                Notifications = false;
            }
             
            try
            {
                GeoEnabled = (bool)userJson["geo_enabled"];
            }
            catch
            {
                GeoEnabled = false;
            }
            
            try
            {
                Verified = (bool)userJson["verified"];
            }
            catch
            {
                Verified = false;
            }
             
            try
            {
                Following = (bool)userJson["following"];
            }
            catch
            {
                Following = false;
            }
             
            try
            {
                StatusesCount = (Int32)userJson["statuses_count"];
            }
            catch
            {
                StatusesCount = 0;
            }
             
            Lang = (string)userJson["lang"];
            
            try
            {
                ContributorsEnabled = (bool)userJson["contributors_enabled"];
            }
            catch
            {
                ContributorsEnabled = false;
            }
             
        }
    }
}
