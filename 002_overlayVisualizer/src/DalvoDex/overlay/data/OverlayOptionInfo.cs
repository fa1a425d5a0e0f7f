/*
 * Gathers the overlay's settings in one object: comment fonts and sizes, scroll speed, save
 * options, display time, color and shadow, plus nested option objects for 2ch, Twitter, Realive,
 * Nico login and the graph. The constructor gives every field a default and creates each nested
 * object, so none is null on a fresh instance. Clone builds a new default instance, copies the
 * scalar fields and replaces each nested object with that object's own copy. The result can
 * therefore be changed without touching the source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quarivex.lib.lib2ch;

namespace DalvoDex.overlay.data
{
	/// <summary>
	/// Overlay向けのオプション情報
	/// （オーバーレイだけでなく、一般的な設定もここで扱う）
	/// </summary>
	public class OverlayOptionInfo
	{
		private const string option_file = "overlayoption.xml";

		/// <summary>
		/// The constructor writes this number into fileVersion; current_version_str is the same
		/// version as text.
		/// </summary>
		private const decimal current_version = 3M;
		private const string current_version_str = "3.0";

		public const String default_commentpath = "\\liveComment";
		public const decimal defalutUpdownViewTime = 2.5M;
		private const int default_twitter_interval = 5000;

		//スレッド取得設定
		public const string threadselect_newest = "newest";
		public const string threadselect_oldest = "oldest";
		public const string threadselect_most = "most";
		public const string threadselect_fewest = "fewest";

		// フォント情報
		public string smallFont { get; set; }
		public decimal smallSize { get; set; }
		public string normalFont { get; set; }
		public decimal normalSize { get; set; }
		public string largeFont { get; set; }
		public decimal largeSize { get; set; }

		// オーバーレイ速度
		public decimal commentSpeed { get; set; }

		// コメント保存オプション
		public bool commentAutoSave { get; set; }
		public string commentPath { get; set; }
		public bool commentAutoDelete { get; set; }

		// 上下表示時間
		public decimal upDownViewTime { get; set; }

		// 設定ファイルの版
		public decimal fileVersion { get; set; }

		/// <summary>
		/// コメントの色
		/// </summary>
		public String commentColor { get; set; }

		/// <summary>
		/// コメントへシャドウを掛ける
		/// </summary>
		public bool commentShadow { get; set; }

		/// <summary>
		/// 2ch関連
		/// </summary>
		public Option2ch option2ch { get; set; }

		/// <summary>
		/// Twitter情報
		/// </summary>
		public OptionTwitter twitter { get; set; }

		/// <summary>
		/// Realive情報
		/// </summary>
		public OptionRealive realive { get; set; }

		/// <summary>
		/// ニコ生API情報
		/// </summary>
		public OptionNico optionNico { get; set; }

		/// <summary>
		/// グラフ関連
		/// </summary>
		public GraphViewOption graphViewOption { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OverlayOptionInfo()
		{
			smallFont = "ＭＳ Ｐゴシック";
			smallSize = 12.0M;

			normalFont = "ＭＳ Ｐゴシック";
			normalSize = 20.0M;

			largeFont = "ＭＳ Ｐゴシック";
			largeSize = 28.0M;

			commentSpeed = 100;

			upDownViewTime = OverlayOptionInfo.defalutUpdownViewTime;

			commentAutoSave = false;
			// Left null instead of default_commentpath, so code reading commentPath must cope with
			// null.
			commentPath = null;
			commentAutoDelete = false;
			
			option2ch = new Option2ch();

			twitter = new OptionTwitter();
			optionNico = new OptionNico();
			realive = new OptionRealive();

			fileVersion = OverlayOptionInfo.current_version;

			// Comments start white with no shadow; the color is kept as a name in a string, like
			// the graph colors.
			commentColor = "white";
			commentShadow = false;

			graphViewOption = new GraphViewOption();
		}

		/// <summary>
		/// クローン
		/// </summary>
		/// <returns></returns>
		public OverlayOptionInfo Clone()
		{
			// Starting from a new instance means any property not copied below keeps its
			// constructor default; a new property must be copied here too.
			OverlayOptionInfo info = new OverlayOptionInfo();
			info.commentAutoSave = this.commentAutoSave;
			info.commentColor = this.commentColor;
			info.commentShadow = this.commentShadow;
			info.commentPath = this.commentPath;
			info.commentSpeed = this.commentSpeed;
			info.commentAutoDelete = this.commentAutoDelete;
			info.fileVersion = this.fileVersion;
			info.largeFont = this.largeFont;
			info.largeSize = this.largeSize;
			info.normalFont = this.normalFont;
			info.normalSize = this.normalSize;
			// Each nested object is copied through its own clone method; if a nested property was
			// set to null, this call throws.
			info.option2ch = this.option2ch.Clone();
			info.realive = this.realive.Clone();
			info.smallFont = this.smallFont;
			info.smallSize = this.smallSize;

			info.commentAutoSave = this.commentAutoSave;

			info.twitter = this.twitter.Clone();
			info.optionNico = this.optionNico.clone();

			info.graphViewOption = this.graphViewOption.clone();
			info.upDownViewTime = this.upDownViewTime;

			return info;
		}
	}

	#region 2ch
	/// <summary>
	/// Holds the 2ch settings: list position, timeline interval and range, an optional board filter
	/// and the thread auto-select mode.
	/// </summary>
	public class Option2ch
	{
		public int nextListViewPos { get; set; }
		public int TimeLineInterval { get; set; }
		public int TimeLineRange { get; set; }
		/// <summary>
		/// 有効な板を絞る
		/// </summary>
		public bool viewSelectBoard { get; set; }
		/// <summary>
		/// 絞った板一覧
		/// </summary>
		public List<Board2chInfo> selectList { get; set; }
		/// <summary>
		/// スレッド自動選択モード
		/// </summary>
		public overlay.data.AutoThreadSelectMode autoThreadSelectMode { get; set; }

		public Option2ch()
		{
			nextListViewPos = 900;
			TimeLineInterval = 5000;
			TimeLineRange = 0;
			viewSelectBoard = false;
			// Created empty, so boards can be added at once and Clone can append to the copy's
			// list.
			selectList = new List<Board2chInfo>();
			autoThreadSelectMode = overlay.data.AutoThreadSelectMode.none;
		}

		public Option2ch Clone()
		{
			Option2ch info = new Option2ch();
			info.nextListViewPos = this.nextListViewPos;
			info.TimeLineInterval = this.TimeLineInterval;
			info.TimeLineRange = this.TimeLineRange;
			info.viewSelectBoard = this.viewSelectBoard;
			// Copies the board list item by item with Board2chInfo.clone, so the two lists hold
			// separate entries; a null list or a null entry throws here.
			foreach ( Board2chInfo item in this.selectList )
			{
				Board2chInfo item2 = item.clone();
				info.selectList.Add( item2 );
			}
			info.autoThreadSelectMode = this.autoThreadSelectMode;
			return info;
		}
	}
	#endregion

	#region Twitter
	/// <summary>
	/// Holds the Twitter settings: the access token pair, plus how often and how far the timeline
	/// is read.
	/// </summary>
	public class OptionTwitter
	{
		/// <summary>
		/// アクセストークン
		/// </summary>
		public String accessToken { get; set; }
		/// <summary>
		/// アクセスシークレットトークン
		/// </summary>
		public String accessTokenSecret { get; set; }
		//実況
		//タイムラインの更新間隔
		public int TimeLineInterval { get; set; }

		/// <summary>
		/// タイムラインのデータ取得範囲
		///  0:すべて 1:10件 2:20件 3:50件 4:100件
		///  5:200件 6:300件 7:400件 8:500件
		/// </summary>
		public int TimeLineRange { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OptionTwitter()
		{
			//アクセストークンなど
			accessToken = null;
			accessTokenSecret = null;
			//タイムラインの更新間隔 5秒
			TimeLineInterval = 5000;
			//取得範囲 0:すべて
			TimeLineRange = 0;
		}

		/// <summary>
		/// 深いコピー
		/// </summary>
		/// <returns></returns>
		public OptionTwitter Clone()
		{
			// All four properties are strings or ints, so this copy shares nothing that can
			// change.
			return new OptionTwitter()
			{
				accessToken = accessToken,
				accessTokenSecret = accessTokenSecret,
				TimeLineInterval = TimeLineInterval,
				TimeLineRange = TimeLineRange,
			};
		}
	}
	#endregion

	#region Realive
	/// <summary>
	/// Holds the settings for saving live comments, the countdown, the comment list box limit and
	/// ASCII-art detection.
	/// </summary>
	public class OptionRealive
	{
		public String LiveCommentPath { get; set; }
		public int LiveCommentFileSize { get; set; }		//ライブ用コメント保存ファイルの制限サイズ
		public int CountDownInterval { get; set; }			//カウントダウン引数

		public int CommentListboxLimit { get; set; }		//コメントリストボックスの通常コメ数の制限値
		public bool NotVisibleAAFlag { get; set; }			//アスキーアートを無視するかどうか

		public String AAChars { get; set; }				//AA検出時に使用する文字リスト
		public int LeastAACharCount { get; set; }			//AAかどうか判定する際の最低文字数

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OptionRealive()
		{
			LiveCommentPath = "";
			LiveCommentFileSize = 10;
			CountDownInterval = 60;
			CommentListboxLimit = 1000;
			NotVisibleAAFlag = false;
			AAChars = "";
			LeastAACharCount = 10;
		}

		/// <summary>
		/// 深いコピー
		/// </summary>
		/// <returns></returns>
		public OptionRealive Clone()
		{
			// Copies all seven properties; none of them is a mutable reference type.
			return new OptionRealive()
			{
				CommentListboxLimit = this.CommentListboxLimit,
				CountDownInterval = this.CountDownInterval,
				LeastAACharCount = this.LeastAACharCount,
				LiveCommentFileSize = this.LiveCommentFileSize,
				LiveCommentPath = this.LiveCommentPath,
				NotVisibleAAFlag = this.NotVisibleAAFlag,
				AAChars = this.AAChars,
			};
		}
	}
	#endregion

	#region NicoAPI
	/// <summary>
	/// Holds the login mail address and password for Nico Live. No constructor assigns them, so
	/// both are null until set, and clone copies them into a new instance.
	/// </summary>
	public class OptionNico
	{
		/// <summary>
		/// ニコ生へのログインで使う
		/// </summary>
		public String loginMailAddress { get; set; }

		/// <summary>
		/// ニコ生へのログインで使う
		/// </summary>
		public String password { get; set; }

		public OptionNico clone()
		{
			return new OptionNico()
			{
				loginMailAddress = this.loginMailAddress,
				password = this.password
			};
		}
	}
	#endregion
}
