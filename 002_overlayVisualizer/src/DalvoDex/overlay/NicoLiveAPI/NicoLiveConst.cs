using System;

namespace DalvoDex.overlay.NicoLiveAPI
{
	#region データ参照用Const
	/// <summary>
	/// Names of the channel information fields, kept in one place so every caller uses the same
	/// spelling. Changing a value changes the name looked up, not the field it refers to. The time
	/// fields hold UNIX seconds, and getUnixDateTime converts them to DateTime.
	/// </summary>
	public class NicoLiveConst
	{
		//取得
		public const String CHANNELINFO_DONE = "done";
		//false:取得失敗 true:取得成功
		public const bool DEFAULT_CHANNELINFO_DONE = true;

		//チャンネルID
		public const String CHANNELINFO_THREAD_ID = "thread_id";
		//コメントサーバー
		public const String CHANNELINFO_MS = "ms";
		//WebSocketコメントポート
		public const String CHANNELINFO_MS_PORT = "ms_port";
		//Http配信ポート
		public const String CHANNELINFO_HTTP_PORT = "http_port";
		//チャンネル
		public const String CHANNELINFO_CHANNEL_NO = "channel_no";
		//ch名
		public const String CHANNELINFO_CHANNEL_NAME = "channel_name";
		//ジャンル
		public const String CHANNELINFO_GENRE_ID = "genre_id";

		//Twitter投稿の有無
		public const String CHANNELINFO_TWITTER_ENABLED = "twitter_enabled";
		//ファンクラブ限定の有無
		public const String CHANNELINFO_VIP_FOLLOWER_DISABLED = "vip_follower_disabled";
		//連続モードの初期連続投稿数
		public const String CHANNELINFO_TWITTER_VIP_MODE_COUNT = "twitter_vip_mode_count";
		//Twitterハッシュタグ
		public const String CHANNELINFO_TWITTER_HASHTAG = "twitter_hashtag";
		//Twitter投稿用URL(?をURLエンコードしたもの)
		public const String CHANNELINFO_TWITTER_API_URL = "twitter_api_url";

		//コメントの基準時間UNIXTIME (誤差プラスマイナス10秒程度の範囲となります)
		public const String CHANNELINFO_BASE_TIME = "base_time";
		//放送開始UNIXTIME
		public const String CHANNELINFO_OPEN_TIME = "open_time";
		//放送時間UNIXTIME
		public const String CHANNELINFO_START_TIME = "start_time";
		//放送終了UNIXTIME
		public const String CHANNELINFO_END_TIME = "end_time";
		//ユーザーID 未ログイン時: 数値ではない固有文字列
		public const String CHANNELINFO_USER_ID = "user_id";
		//プレミアム判定 bool型で is_premium 属性が上記 WebSocket URL の後に付加されます
		public const String CHANNELINFO_IS_PREMIUM = "is_premium";
		//ニックネーム 未ログイン時: "ゲスト"　未設定ユーザー時: "未設定ユーザー"
		public const String CHANNELINFO_NICKNAME = "nickname";
	}
	#endregion
}
