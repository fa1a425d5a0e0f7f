/*
 * Plays media in a Windows Media Player control and overlays timed viewer comments on it. OpenFile
 * builds a MoviePortal (nico) for the current favorite, fills the comment and NG lists, and sets
 * the player URL. Play-state events then start or stop a background loop (ThreadProc) that uses
 * Invoke to run Timer1Tick on the UI thread. Timer1Tick moves comments between the portal's
 * before, view and after sets and invalidates the overlay form tForm1, whose painting calls back
 * into LabelPaint. Seeks and comment-shift edits rebuild the whole layout through labelReview. NG
 * rules, penalty-out, group playback, posting and the graph view all share currentFavorInfo and
 * nico, and saved favorite or group file changes are announced to the main process over TCP.
 */
namespace DalvoDex.player
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.IO;
	using System.Text;
	using System.Threading;
	using System.Windows.Forms;
	using DalvoDex.player.core;
	using DalvoDex.player.data;
	using DalvoDex.player.message;
	using DalvoDex.player.utils;
	using DalvoDex.share.advertise;
	using DalvoDex.overlay.data;
	
	public partial class MediaPlayerForm : Form
	{
		/// <summary>
		/// Placeholder shown in the comment column in place of the text of any comment whose ngFlag
		/// is set. modifyCommentList and modifyCommentNGCheck compare cells against it so that they
		/// only rewrite rows that actually change.
		/// </summary>
		private const string NG_COMMENT = "###このコメントは表示されません###";
		
		/// <summary>
		/// Sleep in milliseconds between ticks of the drawing loop. Timer1Tick advances its clocks
		/// by the same amount in seconds (0.125), so the two values must change together.
		/// </summary>
		private const int timer_interval = 125;
		/// <summary>
		/// Longer tick used while comment shadows are on, paired with the 0.150 s step in
		/// Timer1Tick; with shadows, LabelPaint draws every comment twice.
		/// </summary>
		private const int timer_interval_shadow			= 150;
		/// <summary>
		/// Base travel distance for scrolling comments: a comment of width w moves 640 + 2w pixels
		/// over view_time seconds at 100% comment speed.
		/// </summary>
		private const int standard_width	 = 640;
		/// <summary>
		/// Earliest offset, in seconds relative to a comment's time, at which the comment is placed
		/// on screen; a comment timed at 10.0 s becomes eligible from 9.8 s.
		/// </summary>
		private const double min_range = -0.2;
		private const double max_range = 0.5;
		
		/// <summary>
		/// Seconds a scrolling comment takes to cover its travel distance at 100% speed. Timer1Tick
		/// also uses it as the upper end of the window in which waiting comments are picked up.
		/// </summary>
		private const int view_time = 5;
		/* メンバ変数の宣言 */
		private PlayerMode playerMode;
		
		/// <summary>
		/// Row-placement tracker for scrolling comments over the overlay area. It is null until
		/// initBackCommentList runs from CommentStart or labelReview, and initParam clears it
		/// again.
		/// </summary>
		private CommentBackPositionList backPosList;
				
		private Pen rectPen;
		/// <summary>
		/// Near-black brush for the shadow drawn 2 px right and down of each comment;
		/// MainForm_FormClosed disposes it.
		/// </summary>
		private SolidBrush shadowBrush;
		
		/// <summary>
		/// Seconds of ticks accumulated since the last decay of row crowding in Timer1Tick; it is
		/// reset to 0 once it reaches 0.5.
		/// </summary>
		private double dInterval;
		/// <summary>
		/// Comment source for the open favorite. It is null when nothing is open or loading failed,
		/// and most methods return early on null.
		/// </summary>
		private MoviePortal nico;
		/// <summary>
		/// Run flag of the drawing thread. Only CommentStart sets it; CommentStop, most play-state
		/// changes and form closing clear it, and ThreadProc reads it on the other thread.
		/// </summary>
		private bool bTimer;
		
		/// <summary>
		/// The current drawing thread. ThreadProc stops when this field points at a newer thread,
		/// so a restart retires an older loop.
		/// </summary>
		private Thread thread1;
		/// <summary>
		/// Reference time for the drawing loop. labelReview sets it to the new position, Timer1Tick
		/// adds the time each tick takes, and for DVDs ThreadProc compares it with the player
		/// position.
		/// </summary>
		private double beforetime;
		/// <summary>
		/// Player time at which the current stack of top comments (viewmode 1) began; once
		/// upDownViewTime seconds have passed, upPos restarts at 0.
		/// </summary>
		private double upstarttime;
		/// <summary>
		/// Player time at which the current stack of bottom comments (viewmode 2) began, reset the
		/// same way as upstarttime.
		/// </summary>
		private double bottomstarttime;
		/// <summary>
		/// Pixel offset of the next top comment below backPosList.Top; it grows by height + 5 for
		/// each comment placed.
		/// </summary>
		private int upPos;
		/// <summary>
		/// Pixel offset of the next bottom comment above backPosList.Bottom; it grows by height + 5
		/// for each comment placed.
		/// </summary>
		private int bottomPos;
		/// <summary>
		/// Always-on-top form kept over the player panel on which the comments are painted.
		/// setTransFormPos positions it, and it is hidden while this form is minimized.
		/// </summary>
		private TransForm tForm1;
		/// <summary>
		/// True while the form is minimized, so that MainFormResize restores and refits the overlay
		/// only once, on the first non-minimized resize.
		/// </summary>
		private bool bMinimize;
		
		/// <summary>
		/// Options shared through MediaPlayerControl; onOptionModify copies new values into this
		/// same instance rather than replacing it.
		/// </summary>
		private OptionInfo optionInfo;
		private MediaPlayerControl mediaPlayerControl;
		
		/// <summary>
		/// Set by the DVD menu buttons. ThreadProc clears it and re-lays out the comments once.
		/// </summary>
		private bool bDVDMenu;
		/// <summary>
		/// Index in lstContinuousFavorite of the favorite now playing in group mode, or -1 when
		/// none is playing.
		/// </summary>
		private int playIndex;
		/// <summary>
		/// True while group playback should advance by itself at media end; autoPlay sets it and
		/// continuousEnd clears it.
		/// </summary>
		private bool bContinuous;
		
		/// <summary>
		/// DVD tracks whose comments are shown. trackListCopy fills it with the tracks the favorite
		/// flags as commentTarget, and DVDTrackCheck looks URLs up in it.
		/// </summary>
		private List<TrackInfo> commentTarget;
		private List<TrackInfo> DVDAllTrack;
		private List<TrackInfo> DVDAllTrackOld;
		
		/// <summary>
		/// Receives commands from the main process on the TCP port given on the command line.
		/// </summary>
		private PlayerMessageWorker messageWorker;
		/// <summary>
		/// Penalty-out evaluator for the current comment load. setCommentList and setNGCommentList
		/// create a new one on each pass, and it stays null unless share level 6 applies and the
		/// favorite enables penalty-out.
		/// </summary>
		private PenaltyOutLogic penaltyOutLogic ;
		private AdsenseWorker adsenseWorker;
		/// <summary>
		/// Set when loading comments failed in OpenFile; CommentStart and CommentStop then return
		/// early until a later load succeeds.
		/// </summary>
		private bool isError;
		
		/// <summary>
		/// Sorter for ListViewComment; its sortInfo holds the column and order that
		/// ListViewComment_ColumnClick cycles through.
		/// </summary>
		private CommentListViewSorter commentSorter;
		
		private delegate void CommentDelegate();
		private delegate void dvdLabelReviewDelegate();
		
		#region Property
		/// <summary>
		/// Length of the current media in seconds, or 0 when no media is loaded.
		/// </summary>
		public double duration {
			get {
				if (axWindowsMediaPlayer1.currentMedia != null) {
					return axWindowsMediaPlayer1.currentMedia.duration;
				}
				return 0;
			} 
		}
		
		/// <summary>
		/// Playback position in seconds as the player control reports it.
		/// </summary>
		public double currentPosition {
			get {
				return axWindowsMediaPlayer1.Ctlcontrols.currentPosition;
			} 
		}
		
		// コマンドライン引数情報
		public CommandLineInfo commandLineInfo {			
			get;			
			private set;		
		}
		
		// グラフビュー
		public GraphView graphView {
			// Created on demand by setGraphView, btnGraph_Click or setShareWareForm, and only at
			// share level 5.
			get;
			private set;
		}
		
		// コメントシフト編集ダイアログ
		public EditCommentShiftForm commentShiftForm {
			// Non-null while the shift dialog is open. btnCommentShift_Click opens at most one,
			// and viewClear closes it when another favorite is opened.
			get;
			set;
		}
		
		// 現在のお気に入り情報
		public FavoriteInfo currentFavorInfo {			
			// Read by NG editing, penalty-out, posting and the layout saving on close; in group
			// mode it changes with each favorite played.
			get;
			set;	
		}
		
		// 現在の連続再生リスト
		public ContinuousGroupInfo currentGroupInfo {
			get;
			set;
		}
		#endregion
		
		/// <summary>
		/// Connects the form to the shared MediaPlayerControl, reads the player mode from the
		/// command line, builds the overlay form and helpers, and applies mode and share-level
		/// visibility. It starts the TCP message worker last; loading the favorite itself waits for
		/// MainFormShown.
		/// </summary>
		public MediaPlayerForm()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			mediaPlayerControl = MediaPlayerControl.getInstance();
			optionInfo = mediaPlayerControl.optionInfo;
			commandLineInfo = mediaPlayerControl.commandLineInfo;
			
			playerMode = commandLineInfo.playerMode;
			
			// No group entry is playing yet.
			playIndex = -1;

			try {
				// Reads the session user agent from URL monikers into a 1024-character buffer and
				// hands it to MoviePortal for its requests. Any failure is ignored and MoviePortal
				// keeps whatever value it had.
				StringBuilder uaBuffer=new StringBuilder(1024);
				int length=0;				
				WinApiUtils.UrlMkGetSessionOption(WinApiUtils.URLMON_OPTION_USERAGENT,uaBuffer,uaBuffer.Capacity,ref length,0);
				MoviePortal.userAgent=uaBuffer.ToString();
			} catch (Exception) {

			}
			
			// Without a share code, the status bar warns once the trial date has passed. At share
			// level 5, setShareWareForm, called below, clears that label again.
			if (optionInfo.shareCodeAnalyze == null) {
				TimeSpan diff = optionInfo.trialDate - DateTime.Now;
				if (diff.TotalMilliseconds < 0) {
					toolStripStatusLabel1.Text = "試用期間が終了しています。シェアウェアの機能を継続して使用する場合はライセンスを取得してください。";
				}
			}
			
			rectPen = new Pen(Color.FromArgb(128, Color.Gray));
			shadowBrush = new SolidBrush(Color.FromArgb(7, 7, 7));
			
			// The overlay keeps a reference back to this form through mainForm and stays top-most.
			tForm1 = new TransForm();
			tForm1.mainForm = this;
			tForm1.TopMost = true;
			
			commentTarget = new List<TrackInfo>();
			DVDAllTrack = new List<TrackInfo>();
			
			commentSorter = new CommentListViewSorter();
			
			// The NG target defaults to the first entry, user ID.
			cmbNGTarget.SelectedIndex = 0;
			
			backPosList = null;
			
			adsenseWorker= new AdsenseWorker();
			
			isError = false;

			// Must run after InitializeComponent because it changes designer controls.
			// setShareWareForm may also load the overlay history file at this point.
			setPlayerModeForm();
			
			setShareWareForm();
			
			// 外部プロセスからのコマンドを処理するワーカーを作成する
			messageWorker = new PlayerMessageWorker(this, commandLineInfo.tcpPort);
			
			// Handlers for the favorite-saved, player-end and option-changed messages from the
			// main process.
			messageWorker.onFavoriteAdd += onFavoriteAdd;
			messageWorker.onPlayerEnd += onPlayerEnd;
			messageWorker.onOptionModify += onOptionModify;
			
			// コマンド受信を開始する
			messageWorker.doStart();
		}
		
		/// <summary>
		/// Shows the continuous-play list, its splitter and its toolbar buttons only in GROUP mode,
		/// where the show button also starts checked. MEDIA, FAVORITE and TCPEDIT hide all of them;
		/// any other mode keeps the designer defaults.
		/// </summary>
		private void setPlayerModeForm()
		{
			switch (playerMode) {
				case PlayerMode.MEDIA:
					panelGroupBox.Visible = false;
					btnShowGroupBox.Visible = false;
					splitterGroup.Visible = false;
					btnGroupSave.Visible = false;
					btnGroupListDown.Visible = false;
					btnGroupListUp.Visible = false;
					btnGroupListDelete.Visible = false;
					btnGroupListAdd.Visible = false;
				
					break;
				case PlayerMode.GROUP:
					panelGroupBox.Visible = true;
					btnShowGroupBox.Visible = true;
					btnShowGroupBox.Checked = true;
					btnGroupSave.Visible = true;
					btnGroupListDown.Visible = true;
					btnGroupListUp.Visible = true;
					btnGroupListDelete.Visible = true;
					btnGroupListAdd.Visible = true;
					splitterGroup.Visible = true;
					break;
				case PlayerMode.FAVORITE:
					panelGroupBox.Visible = false;
					btnShowGroupBox.Visible = false;
					splitterGroup.Visible = false;
					btnGroupSave.Visible = false;
					btnGroupListDown.Visible = false;
					btnGroupListUp.Visible = false;
					btnGroupListDelete.Visible = false;
					btnGroupListAdd.Visible = false;
					break;
				case PlayerMode.TCPEDIT:
					panelGroupBox.Visible = false;
					btnShowGroupBox.Visible = false;
					splitterGroup.Visible = false;
					btnGroupSave.Visible = false;
					btnGroupListDown.Visible = false;
					btnGroupListUp.Visible = false;
					btnGroupListDelete.Visible = false;
					btnGroupListAdd.Visible = false;
					break;
			}
		}
		
		private bool trackListCheck(FavoriteInfo favorInfo)
		{
			// Returns true only when the favorite's DVD track list has the same count as
			// DVDAllTrack and every position has an equal SourceURL. A count mismatch returns
			// false without comparing any tracks.
			bool bRet = true;

			// トラック数が異なる場合はチェックを行わない
			if (favorInfo.playMediaInfo.trackList.Count != DVDAllTrack.Count) {
				bRet = false;
			} else {
				for (int cnt = 0; cnt < favorInfo.playMediaInfo.trackList.Count; cnt++) {
					TrackInfo trackF = favorInfo.playMediaInfo.trackList[cnt];
					TrackInfo trackP = DVDAllTrack[cnt];
					
					if (trackF.SourceURL != trackP.SourceURL) {
						bRet = false;
						break;
					}
				}
			}
			
			return bRet;
		}
		
		private void trackListCopy(FavoriteInfo favorInfo)
		{
			// Appends to commentTarget a fresh TrackInfo for each favorite track flagged
			// commentTarget, copying URL, name and flag. The list is not cleared here; in
			// OpenFile, mediaInfoClear clears it first.
			for (int cnt = 0; cnt < favorInfo.playMediaInfo.trackList.Count; cnt++) {
				TrackInfo track = favorInfo.playMediaInfo.trackList[cnt];
				
				if (track.commentTarget) {
					TrackInfo track2 = new TrackInfo();
					track2.SourceURL = track.SourceURL;
					track2.TrackName = track.TrackName;
					track2.commentTarget = track.commentTarget;
					
					commentTarget.Add(track2);
				}
			}
		}
		
		private void initParam()
		{
			// Resets the drawing loop's clocks and stacking offsets and drops backPosList, so the
			// next CommentStart or labelReview rebuilds row placement from scratch.
			beforetime = 0;
			upstarttime = 0;
			bottomstarttime = 0;
			bTimer = false;
			dInterval = 0;
			upPos = 0;
			bottomPos = 0;
			backPosList = null;
		}
		
		private void setSiteInfo()
		{
			lblCommentCount.Text = nico.commentCount.ToString();
			lblPlayCount.Text = nico.playCount.ToString();
			lblMyList.Text = nico.myListCount.ToString();
		}
		
		private void setCommentList()
		{
			nicoComment comment;
			
			int ngCount = 0;
			
			ListViewItem item;
			
			// Rebuilds ListViewComment from every comment in nico. The sorter is detached during
			// the inserts and reattached at the end, and assigning ListViewItemSorter sorts the
			// list once.
			ListViewComment.Items.Clear();
			
			ListViewComment.ListViewItemSorter = null;
					
			if (nico == null) {
				return;
			}

			// NG flags are computed in passes. Each pass creates a fresh PenaltyOutLogic and
			// checks every comment against the favorite's NG rules and then penalty-out. While a
			// pass reports a positive ngCount, that count is added to ngCount and the loop runs
			// again; it ends at the first pass with no new NG entries, or at once when penalty-out
			// is off.
			bool bPenaltyOutCheck = false;
			while (bPenaltyOutCheck == false) {
				
				penaltyOutLogic = null;
				
				// Penalty-out applies only at share level 6, with a favorite open whose
				// isPenaltyOutUsed is set.
				if (ShareCodeUtils.isShareLevel6(mediaPlayerControl.optionInfo)) {
					if (currentFavorInfo != null) {
						if (currentFavorInfo.isPenaltyOutUsed) {
							penaltyOutLogic = new PenaltyOutLogic(currentFavorInfo, mediaPlayerControl.optionInfo);
						}
					}
				}
				
				for (int cnt = 0; cnt < nico.Count ;cnt++) {
					comment = nico.nicocomment(cnt);
					comment.ngFlag = PlayerNGUtils.ngCheck(currentFavorInfo, optionInfo, comment);
					
					// Penalty-out only judges comments that the NG rules let through.
					if (comment.ngFlag == false && penaltyOutLogic != null) {
						comment.ngFlag = penaltyOutLogic.checkCommentNGCheck(comment);
					}
				}
				
				if (penaltyOutLogic != null && penaltyOutLogic.ngCount > 0) {
					bPenaltyOutCheck = false;
					ngCount += penaltyOutLogic.ngCount;
				} else {
					bPenaltyOutCheck = true;
				}
			}
			
			for (int cnt = 0; cnt < nico.Count ;cnt++) {
				comment = nico.nicocomment(cnt);
				
				if (comment.ngFlag) {
					item = ListViewComment.Items.Add(comment.viewPosText);
					item.SubItems.Add(NG_COMMENT);
					item.SubItems.Add(comment.date);
				} else {
					item = ListViewComment.Items.Add(comment.viewPosText);
					item.SubItems.Add(comment.comment);
					item.SubItems.Add(comment.date);
				}
				// Each row keeps its comment in Tag; later refreshes read the comment back from
				// the row instead of from nico.
				item.Tag = comment;
			}
			
			ListViewComment.ListViewItemSorter = commentSorter;
			
			// When penalty-out produced NG entries in FAVORITE or GROUP mode, the favorite is
			// written to disk. Unlike setNGCommentList, a save failure here is not caught and
			// reaches the caller.
			if (ngCount > 0) {
				if (commandLineInfo.playerMode == PlayerMode.FAVORITE ||
				    commandLineInfo.playerMode == PlayerMode.GROUP) {
					currentFavorInfo.saveToFile(mediaPlayerControl.optionInfo.favoritePath);
				}
			}
		}

		private void setNGCommentList()
		{
			// Re-evaluates NG flags for the comments already in ListViewComment after the NG rules
			// change. It uses the same repeat-until-no-penalty passes as setCommentList and
			// rewrites only the comment cells whose flag differs from before.
			nicoComment comment;
			
			int ngCount = 0;
			
			ListViewItem item;
			// Flags are captured on the first pass only, so later passes are compared with the
			// state before this call. The array is sized from the list before the null check.
			bool[] oldNG = new bool[ListViewComment.Items.Count];
			
			if (nico == null) {
				return;
			}
			
			bool bPenaltyOutCheck = false;
			bool bFirst = true;
			while (bPenaltyOutCheck == false) {
				
				penaltyOutLogic = null;
				
				if (ShareCodeUtils.isShareLevel6(mediaPlayerControl.optionInfo)) {
					if (currentFavorInfo != null) {
						if (currentFavorInfo.isPenaltyOutUsed) {
							penaltyOutLogic = new PenaltyOutLogic(currentFavorInfo, mediaPlayerControl.optionInfo);
						}
					}
				}
				
				for (int cnt = 0; cnt < ListViewComment.Items.Count ;cnt++) {
					item = ListViewComment.Items[cnt];
					comment = (nicoComment)item.Tag;
					
					if (bFirst) {
						oldNG[cnt] = comment.ngFlag;
					}
					comment.ngFlag = PlayerNGUtils.ngCheck(currentFavorInfo, optionInfo, comment);
					
					if (comment.ngFlag == false && penaltyOutLogic != null) {
						comment.ngFlag = penaltyOutLogic.checkCommentNGCheck(comment);
					}
				}
				bFirst = false;
				
				if (penaltyOutLogic != null && penaltyOutLogic.ngCount > 0) {
					bPenaltyOutCheck = false;
					ngCount += penaltyOutLogic.ngCount;
				} else {
					bPenaltyOutCheck = true;
				}
			}
			
			// After sorting, row order can differ from nico's order, so indexes here refer to list
			// rows and each comment comes from its row's Tag.
			for (int cnt = 0; cnt < ListViewComment.Items.Count ;cnt++) {
				item = ListViewComment.Items[cnt];
				comment = (nicoComment)item.Tag;
				
				if (comment.ngFlag != oldNG[cnt] ) {
					if (comment.ngFlag) {
						item.SubItems[1].Text = NG_COMMENT;
					} else {
						item.SubItems[1].Text = comment.comment;
					}
				}
			}
			
			// Penalty-out additions are saved in FAVORITE and GROUP mode; a save failure here is
			// ignored silently.
			if (ngCount > 0) {
				if (commandLineInfo.playerMode == PlayerMode.FAVORITE ||
				    commandLineInfo.playerMode == PlayerMode.GROUP) {
					try {
						currentFavorInfo.saveToFile(mediaPlayerControl.optionInfo.favoritePath);
					} catch (Exception) {
					}
				}
			}
		}
		
		/// <summary>
		/// Refreshes the time, text and date cells of every row from its Tag comment and writes a
		/// cell only when its text differs. changeCommentShift uses it after shifts have changed
		/// viewPosText.
		/// </summary>
		private void modifyCommentList()
		{
			nicoComment comment;
			
			if (nico == null) {
				return;
			}
			
			ListViewItem item;
			
			for (int cnt = 0; cnt < ListViewComment.Items.Count; cnt++) {
				item = ListViewComment.Items[cnt];
				
				comment = (nicoComment)item.Tag;
				if (item.Text != comment.viewPosText) {
					item.Text = comment.viewPosText;
				}
				if (comment.ngFlag) {
					if (item.SubItems[1].Text.Equals(NG_COMMENT) == false) {
						item.SubItems[1].Text = NG_COMMENT;
					}
				} else {
					if (item.SubItems[1].Text.Equals(comment.comment) == false) {
						item.SubItems[1].Text = comment.comment;
					}
				}
				if (item.SubItems[2].Text.Equals(comment.date) == false) {
					item.SubItems[2].Text = comment.date;
				}
			}
		}

		
		/// <summary>
		/// Appends the comments in portal.updateList to ListViewComment after NG and penalty-out
		/// checks, then refreshes the graph and the counters. If penalty-out raised its count while
		/// appending, setNGCommentList re-checks every row, because new NG IDs can also hide
		/// earlier comments.
		/// </summary>
		private void addCommentList(MoviePortal portal)
		{
			nicoComment comment;
			ListViewItem item;
			
			int ngCount = 0;
			int before = 0;
			
			// ペナルティアウトチェック
			if (penaltyOutLogic == null) {
				if (ShareCodeUtils.isShareLevel6(mediaPlayerControl.optionInfo)) {
					if (currentFavorInfo != null) {
						if (currentFavorInfo.isPenaltyOutUsed) {
							penaltyOutLogic = new PenaltyOutLogic(currentFavorInfo, mediaPlayerControl.optionInfo);
						}
					}
				}
				if (penaltyOutLogic != null) {
					// Records the ngCount that a logic created here starts with, so that the
					// difference below counts only the entries these new comments added.
					before = penaltyOutLogic.ngCount;
				}
			}
			
			for (int cnt = 0; cnt < portal.updateList.Count ;cnt++) {
				comment = portal.updateList[cnt];
				
				item = new ListViewItem(comment.viewPosText);
				
				comment.ngFlag = PlayerNGUtils.ngCheck(currentFavorInfo, optionInfo, comment);
	
				if (comment.ngFlag == false && penaltyOutLogic != null) {
						comment.ngFlag = penaltyOutLogic.checkCommentNGCheck(comment);
				}
				
				if (comment.ngFlag) {
					item.SubItems.Add(NG_COMMENT);
				} else {
					item.SubItems.Add(comment.comment);
				}
				
				item.SubItems.Add(comment.date);
				item.Tag = comment;
				ListViewComment.Items.Add(item);
			}
			
			if (penaltyOutLogic != null) {
				ngCount = penaltyOutLogic.ngCount - before;
				if (ngCount > 0) {
					// Re-checks the whole list only when this batch added penalty-out NG entries.
					setNGCommentList();
				}
			}
			
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				if (graphView != null) {
					graphView.init();
				}
			}
			
			setSiteInfo();
		}
		
		/// <summary>
		/// Fills lstNGComment from the favorite's NG list, showing the type as comment or id and
		/// the regex column as used or unused. It requires currentFavorInfo to be set.
		/// </summary>
		private void setNGList()
		{
			lstNGComment.Items.Clear();
			
			NGInfo ngInfo;
			for (int cnt = 0; cnt < currentFavorInfo.ngList.count; cnt++) {
				ngInfo = currentFavorInfo.ngList.get(cnt);
				
				string ngType = null;
				switch (ngInfo.ngType) {
					case NGInfoType.comment:
						ngType = "comment";
						break;
						
					case NGInfoType.id:
						ngType = "id";
						break;
				}
				
				ListViewItem item = lstNGComment.Items.Add(ngType);
				item.SubItems.Add(ngInfo.text);
				if (ngInfo.isRegExp) {
					item.SubItems.Add("使用");
				} else {
					item.SubItems.Add("未使用");
				}
			}
			
			// Changing Checked here raises chkPenaltyOut_CheckedChanged, which writes the favorite
			// in FAVORITE and GROUP mode.
			chkPenaltyOut.Checked = currentFavorInfo.isPenaltyOutUsed;
		}
		
		private void setTagList()
		{
			// Appends one white label for each tag of nico. viewClear empties the strip first,
			// which also removes the designer's fixed label and tag slots.
			for (int cnt = 0; cnt < nico.tags.Count; cnt++) {
				ToolStripLabel label = new ToolStripLabel();
				
				label.ForeColor = Color.White;
				label.Text = nico.tags[cnt];
				
				tagToolStrip.Items.Add(label);
			}
		}
		
		private void viewClear()
		{
			// Empties the tag strip and comment list and closes any open shift dialog, since that
			// dialog edits the previous portal.
			tagToolStrip.Items.Clear();
			ListViewComment.Items.Clear();
			ListViewComment.ListViewItemSorter = null;
			if (commentShiftForm != null) {
				commentShiftForm.Close();
				commentShiftForm = null;
			}
		}
		
		private void mediaInfoClear()
		{
			// Drops the DVD comment tracks, title, DVD menu flag and graph data of the previous
			// media.
			commentTarget.Clear();
			
			tslblTitle.Text = "";
			
			// DVDメニューは初期化
			bDVDMenu = false;
			
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				if (graphView != null) {
					graphView.clearGraph();
				}
			}
		}
		
		public void LabelPaint(PaintEventArgs e)
		{
			// Paints every non-NG, visible comment in nico's view set. Scrolling comments
			// (viewmode 0) are drawn in a first pass and top or bottom comments (1 and 2) in a
			// second, so fixed comments end up over scrolling ones. Comments with empty text are
			// skipped.
			if (nico == null) {
				return;
			}
			
			SolidBrush brush;
			nicoComment comment;

			for (int cnt = 0; cnt < nico.viewCount;cnt++) {
				comment = nico.viewcomment(cnt);
				
				if (comment.ngFlag == false && comment.viewFlag == true) {
					if (comment.viewmode == 0) {
						if (comment.text != "") {
							// A comment is skipped when its left or top edge falls outside the
							// clip rectangle and the tests below put it beyond that edge.
							if (comment.left < e.ClipRectangle.Left || comment.left > e.ClipRectangle.Right) {
								if (e.ClipRectangle.Left < comment.left) {
									continue;
								}
								if (e.ClipRectangle.Left > comment.left + comment.width) {
									continue;
								}
							}
							
							if (comment.top < e.ClipRectangle.Top || comment.top > e.ClipRectangle.Bottom) {
								if (e.ClipRectangle.Top < comment.top) {
									continue;
								}
								if (e.ClipRectangle.Top > comment.top + comment.height) {
									continue;
								}
							}
							
							if (nico.commentShadow) {
								// With shadows on, the text is first drawn in the shadow brush 2
								// px right and down, then in its own colour on top.
								e.Graphics.DrawString(comment.text, comment.font, shadowBrush, comment.left + 2, comment.top + 2);
							}
							
							// A new brush is made for each comment because each comment has its
							// own colour; it is disposed right after drawing.
							brush = new SolidBrush(comment.foreColor);												
							e.Graphics.DrawString(comment.text, comment.font, brush, comment.left, comment.top);
							brush.Dispose();
						}
					}
				}
			}
			
			for (int cnt = 0; cnt < nico.viewCount; cnt++) {
				comment = nico.viewcomment(cnt);
				
				if (comment.ngFlag == false && comment.viewFlag == true) {
					if (comment.viewmode == 1 || comment.viewmode == 2) {
						if (comment.text != "") {
							if (comment.left < e.ClipRectangle.Left || comment.left > e.ClipRectangle.Right) {
								if (e.ClipRectangle.Left < comment.left) {
									continue;
								}
								if (e.ClipRectangle.Left > comment.left + comment.width) {
									continue;
								}
							}
							
							if (comment.top < e.ClipRectangle.Top || comment.top > e.ClipRectangle.Bottom) {
								if (e.ClipRectangle.Top < comment.top) {
									continue;
								}
								if (e.ClipRectangle.Top > comment.top + comment.height) {
									continue;
								}
							}
							
														
							if (nico.commentShadow) {
								e.Graphics.DrawString(comment.text, comment.font, shadowBrush, comment.left + 2, comment.top + 2);
							}
							
							brush = new SolidBrush(comment.foreColor);
							e.Graphics.DrawString(comment.text, comment.font, brush, comment.left, comment.top);
							brush.Dispose();
						}
					}
				}
			}
			
			// Each paint also moves the graph view's play line to the player position, at share
			// level 5 and only while the graph is visible.
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				if (graphView != null && graphView.Visible) {
					graphView.movePlayLine(axWindowsMediaPlayer1.Ctlcontrols.currentPosition);
				}
			}
		}
		
		void MainFormFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Saves the window and column layout into the favorite or group and sends
			// PlayerEndMessage to the main process's TCP port. If either step throws, an error is
			// shown and closing is cancelled before anything else is torn down.
			try {
				setPlayerInfo();
				PlayerEndMessage playerEndMessage = new PlayerEndMessage(commandLineInfo.tcpPort);
				playerEndMessage.sendTcp(mediaPlayerControl.iniFileInfo.mainTcpPort);
			} catch {
				MessageDlgUtil.ShowErrorMessage(this, "終了処理に失敗しました。");
				e.Cancel = true;
				return;
			}
			
			if (adsenseWorker != null) {
				adsenseWorker.end();
			}
			
			tcAdsenseControl1.Enabled = false;
			
			// Clearing bTimer makes ThreadProc's loop end after its current sleep; the join below
			// waits for that.
			if (thread1 != null && bTimer) {
				bTimer = false;
				// 描画スレッドはUIスレッドに処理を渡すので、メッセージを処理しながら終了を待つ
				while (!thread1.Join(10)) {
					Application.DoEvents();
				}
			}
			
			// The message worker is ended last, after the drawing thread has stopped.
			messageWorker.doEnd();
		}
		
		void CloseMenuItemClick(object sender, EventArgs e)
		{
			this.Close();
		}
		
		private void setShareWareForm()
		{
			// At share level 5 the graph buttons are enabled, and penalty-out is enabled only at
			// level 6; below level 5 all three are disabled. This runs at construction and again
			// from onOptionModify, so it may load the overlay history and create the graph view
			// when nico is already open.
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				// With overlays enabled, the history file is loaded into mediaPlayerControl;
				// otherwise any loaded history is dropped.
				if (optionInfo.overlayOption.isOverlayEnabled) {
					loadOverlayFile();
				} else {
					mediaPlayerControl.realiveHistoryList = null;
				}
				
				btnGraph.Enabled = true;
				btnEditGraphView.Enabled = true;
				toolStripStatusLabel1.Text = "";
				
				if (nico != null && graphView == null) {
					graphView = new GraphView(this, nico);
					graphView.init();
				}
				
				if (ShareCodeUtils.isShareLevel6(optionInfo)) {
					chkPenaltyOut.Enabled = true;
				} else {
					chkPenaltyOut.Enabled = false;
				}
			} else {
				btnGraph.Enabled = false;
				btnEditGraphView.Enabled = false;
				chkPenaltyOut.Enabled = false;
			}
		}
		
		// コメントを投稿する
		public void PostComment(double currentPosition, string stCommand, string stComment, PostCommentResult resultCall)
		{
			// Runs on the thread started by btnComment_Click. It picks the portal to post to,
			// posts, refreshes comments from that portal on success, and always reports a result
			// code to resultCall on the UI thread through Invoke: -100 when no media is open, -98
			// when no destination covers the position.
			int nRet = -100; // 動画未再生

			CommentUrlInfo commentUrlInfo;
			MoviePortal postPortalInfo;
			
			if (nico == null) {
				this.Invoke(new PostCommentInvoke(delegate() { resultCall.Invoke(-100); })); // 動画未再生
				return;
			}
			
			// For a combined portal, the destination depends on the position; when no part covers
			// it the result is -98.
			if (nico is ComplexPortal) {
				ComplexPortal complexPortal = (ComplexPortal)nico;
				
				postPortalInfo = complexPortal.getPostPortalInfo(currentPosition);
				if (postPortalInfo == null) {
					this.Invoke(new PostCommentInvoke(delegate() {
					                                  	resultCall.Invoke(-98); // 投稿先なし
					                                  }));
					return;
				}
				commentUrlInfo = postPortalInfo.commentUrlInfo;
			} else {
				commentUrlInfo = nico.commentUrlInfo;
				
				// コメント投稿禁止時間の設定がある場合の処理
				if (commentUrlInfo.isPostCommentRange) {
					if (!(currentPosition >= commentUrlInfo.postCommentRange.startTime &&
					      currentPosition <= commentUrlInfo.postCommentRange.endTime)) {
						this.Invoke(new PostCommentInvoke(delegate() {
						                                  	resultCall.Invoke(-98); // 投稿先なし
						                                  }));
						return;
					}
				}
				
				postPortalInfo = nico;
			}
			
			try {
				// The position is passed in hundredths of a second, so 12.345 s becomes 1234. Any
				// exception turns into -1, and a non-negative result triggers commentUpdate on
				// this same worker thread.
				nRet = postPortalInfo.PostComment(stCommand, stComment, (int)(currentPosition * 100));
				if (nRet >= 0) {
					commentUpdate(postPortalInfo);
				}
			} catch (Exception) {
				nRet = -1;			
			}
			this.Invoke(new PostCommentInvoke(delegate() { resultCall.Invoke(nRet); }));
		}
				
		private void BtnNGAddClick(object sender, EventArgs e)
		{
			// Builds an NGInfo from the target combo (index 0 user ID, 1 comment), the regex box
			// and the text, adds it to the favorite and saves the favorite when it has an ID. It
			// then adds the row, re-checks the comment list and redraws the graph. A save failure
			// keeps the rule and only changes the final message.
			bool bException = false;
			if (currentFavorInfo == null) {
				MessageDlgUtil.ShowErrorMessage(this, "お気に入りが選択されていません。");
				return;
			}

			NGInfo ngInfo = new NGInfo();
			
			// Empty text is refused for comment targets and for regex rules; an empty user-ID rule
			// without regex is accepted.
			if (cmbNGTarget.SelectedIndex == 1 || this.chkRegExp.Checked) {
				if (txtNGValue.Text.Length == 0) {
					MessageDlgUtil.ShowErrorMessage(this, "NGコメントを指定してください。");
					return;
				}
			}
			
			switch (cmbNGTarget.SelectedIndex) {
				case 0:
					ngInfo.ngType = NGInfoType.id;
					break;
				case 1:
					ngInfo.ngType = NGInfoType.comment;
					break;
			}
			
			ngInfo.isRegExp = chkRegExp.Checked;
			ngInfo.text = txtNGValue.Text;
			
			// NGコメント情報を追加する
			currentFavorInfo.ngList.add(ngInfo);

			if (currentFavorInfo.favoriteId != null) {
				// NGコメント情報が追加されたことを設定情報ファイルに反映する
				try {
					currentFavorInfo.saveToFile(optionInfo.favoritePath);
					
					// When the save set isFavoriteFileChange, the main process is told through
					// FavoriteModifyMessage and the flag is cleared, so the message is sent once
					// per change.
					if (currentFavorInfo.isFavoriteFileChange) {
						FavoriteModifyMessage modifyMessage = new FavoriteModifyMessage(commandLineInfo.tcpPort);
						modifyMessage.favoriteId = currentFavorInfo.favoriteId;
						modifyMessage.favoriteName = currentFavorInfo.favoriteName;
						modifyMessage.fileName = currentFavorInfo.favoriteFileName;
						modifyMessage.sendTcp(mediaPlayerControl.iniFileInfo.mainTcpPort);
						currentFavorInfo.isFavoriteFileChange = false;
					}
				} catch (Exception) {
					bException = true;
				}
			}
			
			string ngType = null;
			switch (ngInfo.ngType) {
				case NGInfoType.comment:
					ngType = "comment";
					break;
					
				case NGInfoType.id:
					ngType = "id";
					break;
			}
			
			ListViewItem item = lstNGComment.Items.Add(ngType);
			item.SubItems.Add(ngInfo.text);
			if (ngInfo.isRegExp) {
				item.SubItems.Add("使用");
			} else {
				item.SubItems.Add("未使用");
			}
			
			setNGCommentList();
			
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				if (nico != null) {
					if (graphView != null && graphView.Visible) {
						graphView.init();
					}
				}
			}
			
			txtNGValue.Text = "";
			
			if (bException) {
				MessageDlgUtil.ShowInfoMessage(this, "NGコメントを追加しましたが、設定の保存に失敗しました。");
			} else {
				MessageDlgUtil.ShowInfoMessage(this, "NGコメントを追加しました。");
			}
		}
		
		private void BtnNGDelClick(object sender, EventArgs e)
		{
			// Removes the selected NG rule from the favorite by its row index, then saves,
			// re-checks and redraws as BtnNGAddClick does. Row indexes match ngList positions
			// because setNGList and BtnNGAddClick add rows in list order.
			bool bException = false;
			if (currentFavorInfo == null) {
				MessageDlgUtil.ShowErrorMessage(this, "お気に入りが選択されていません。");
				return;
			}
			
			if (lstNGComment.SelectedItems.Count == 0) {
				MessageDlgUtil.ShowErrorMessage(this, "NGコメントを選択してください。");
				return;
			}
			
			foreach (ListViewItem item in lstNGComment.SelectedItems) {
				// NGコメントリストから削除する
				currentFavorInfo.ngList.remove(item.Index);
				lstNGComment.Items.Remove(item);
			}
			
			if (currentFavorInfo.favoriteId != null) {
				// NGコメント情報が削除されたことを設定情報ファイルに反映する
				try {
					currentFavorInfo.saveToFile(optionInfo.favoritePath);
					
					if (currentFavorInfo.isFavoriteFileChange) {
						FavoriteModifyMessage modifyMessage = new FavoriteModifyMessage(commandLineInfo.tcpPort);
						modifyMessage.favoriteId = currentFavorInfo.favoriteId;
						modifyMessage.favoriteName = currentFavorInfo.favoriteName;
						modifyMessage.fileName = currentFavorInfo.favoriteFileName;
						modifyMessage.sendTcp(mediaPlayerControl.iniFileInfo.mainTcpPort);
						currentFavorInfo.isFavoriteFileChange = false;
					}
				} catch (Exception) {
					bException = true;
				}
			}
			setNGCommentList();
			
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				if (nico != null) {
					if (graphView != null && graphView.Visible) {
						graphView.init();
					}
				}
			}
			
			if (bException) {
				MessageDlgUtil.ShowInfoMessage(this, "NGコメントを削除しましたが、設定の保存に失敗しました。");
			} else {
				MessageDlgUtil.ShowInfoMessage(this, "NGコメントを削除しました。");
			}
		}
		
		private void BtnNGAllDelClick(object sender, EventArgs e)
		{
			// Clears every NG rule from the favorite and the list view, then saves, re-checks the
			// comments and redraws the graph.
			bool bException = false;
			if (currentFavorInfo == null) {
				MessageDlgUtil.ShowErrorMessage(this, "お気に入りが選択されていません。");
				return;
			}
			
			currentFavorInfo.ngList.clear();
			lstNGComment.Items.Clear();
			
			if (currentFavorInfo.favoriteId != null) {
				// NGコメント情報が削除されたことを設定情報ファイルに反映する
				try {
					currentFavorInfo.saveToFile(optionInfo.favoritePath);
					
					if (currentFavorInfo.isFavoriteFileChange) {
						FavoriteModifyMessage modifyMessage = new FavoriteModifyMessage(commandLineInfo.tcpPort);
						modifyMessage.favoriteId = currentFavorInfo.favoriteId;
						modifyMessage.favoriteName = currentFavorInfo.favoriteName;
						modifyMessage.fileName = currentFavorInfo.favoriteFileName;
						modifyMessage.sendTcp(mediaPlayerControl.iniFileInfo.mainTcpPort);
						currentFavorInfo.isFavoriteFileChange = false;
					}
				} catch (Exception) {
					bException = true;
				}
			}
			setNGCommentList();
			
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				if (nico != null) {
					if (graphView != null && graphView.Visible) {
						graphView.init();
					}
				}
			}
			
			if (bException) {
				MessageDlgUtil.ShowInfoMessage(this, "NGコメントを全て削除しましたが、設定の保存に失敗しました。");
			} else {
				MessageDlgUtil.ShowInfoMessage(this, "NGコメントを全て削除しました。");
			}
		}
		
		private bool isChangePortal(MoviePortal portal, FavoriteInfo favorInfo)
		{
			// Decides whether OpenFile can reuse the existing portal instead of creating one. It
			// returns true only when the portal is not combined, the favorite does not list
			// several sources, the portal has URL info of the same media type, that type is
			// neither a history nor a local file, and both URLs map to the same portal type.
			if (portal is ComplexPortal) {
				return false;
			}
			
			if (favorInfo.portalList.Count > 1) {
				return false;
			}
			
			if (portal.commentUrlInfo == null) {
				return false;
			}
			
			// コメントメディアが変わったかどうかをチェック
			if (favorInfo.portalList[0].commentMediaType != portal.commentUrlInfo.commentMediaType) {
				return false;
			}
			
			// 履歴の場合
			if (portal.commentUrlInfo.commentMediaType == CommentMediaType.realiveHistory) {
				return false;
			}
			// コメントファイルの場合
			if (portal.commentUrlInfo.commentMediaType == CommentMediaType.localFile) {
				return false;
			}
			
			int portal1 = MoviePortal.getPortalType(portal.commentUrlInfo.commentUrl);
			int portal2 = MoviePortal.getPortalType(favorInfo.portalList[0].commentUrl);
			
			if (portal1 == portal2) {
				return true;
			} else {
				return false;
			}
		}
		
		private bool isChangePortal(MoviePortal portal, CommentUrlInfo commentUrlInfo)
		{
			// Runs the same checks as the favorite overload against a single CommentUrlInfo,
			// without the source-count and null checks.
			if (portal is ComplexPortal) {
				return false;
			}
			
			// コメントメディアが変わったかどうかをチェック
			if (portal.commentUrlInfo.commentMediaType != commentUrlInfo.commentMediaType) {
				return false;
			}
			
			// 履歴の場合
			if (portal.commentUrlInfo.commentMediaType == CommentMediaType.realiveHistory) {
				return false;
			}
			// コメントファイルの場合
			if (portal.commentUrlInfo.commentMediaType == CommentMediaType.localFile) {
				return false;
			}
			
			int portal1 = MoviePortal.getPortalType(portal.commentUrlInfo.commentUrl);
			int portal2 = MoviePortal.getPortalType(commentUrlInfo.commentUrl);
			
			if (portal1 == portal2) {
				return true;
			} else {
				return false;
			}
		}

		void btnCommentToolBar_Click(object sender, EventArgs e)
		{
			// Shows or hides the post box below the player; the overlay is refitted because the
			// player panel's height changes.
			if (btnCommentToolBar.Checked) {
				panelToolBox.Visible = true;
			} else {
				panelToolBox.Visible = false;
			}
			
			transFormResize();
		}
		
		void btnStretchView_Click(object sender, EventArgs e)
		{
			// The check state of the button maps directly onto the player's stretchToFit.
			if (btnStretchView.Checked) {
				axWindowsMediaPlayer1.stretchToFit = true;
			} else {
				axWindowsMediaPlayer1.stretchToFit = false;
			}
		}
		
		void btnShowContinuousDialog_Click(object sender, EventArgs e)
		{
			// Shows or hides the group list with its splitter; the overlay is moved because the
			// player panel's width changes.
			if (btnShowGroupBox.Checked) {
				panelGroupBox.Visible = true;
				splitterGroup.Visible = true;
			} else {
				panelGroupBox.Visible = false;
				splitterGroup.Visible = false;
			}
			setTransFormPos();
		}
		
		public void autoPlay()
		{
			// Starts playback and marks group play as continuous, so the next media end schedules
			// the following entry.
			axWindowsMediaPlayer1.Ctlcontrols.play();
			bContinuous = true;
		}
		
		public void nextPlay()
		{
			// Moves to the next entry of the group list. Past the last entry it ends continuous
			// play and resets playIndex to -1; with 3 entries, playIndex 2 becomes 3, which equals
			// the count, so playback stops there.
			playIndex += 1;
			
			if (playIndex == lstContinuousFavorite.Items.Count) {
				continuousEnd();
				playIndex = -1;
				return;
			}
			
			lstContinuousFavorite.SelectedIndex = playIndex;
			// 未読込のお気に入りはダブルクリック時と同じく読み込んでから再生する
			lstContinuousFavorite_DoubleClick(this, EventArgs.Empty);
		}
		
		private void continuousFavoritePlay(FavoriteInfo favorInfo)
		{
			// Fills in the player, graph option and graph ini settings the favorite lacks. The
			// graph settings are cloned from the defaults, while the group's player info object is
			// shared by reference.
			if (favorInfo.playerInfo == null) {
				favorInfo.playerInfo = currentGroupInfo.playerInfo;
			}
			
			if (favorInfo.graphViewOption == null) {
				favorInfo.graphViewOption = optionInfo.graphViewOption.clone();
			}
			
			if (favorInfo.graphViewIniInfo == null) {
				favorInfo.graphViewIniInfo = mediaPlayerControl.iniFileInfo.graphViewIniInfo.clone();
			}
			
			// Opening the favorite that is already current does nothing; any other favorite is
			// opened through OpenForm and then played with autoPlay.
			if (favorInfo != currentFavorInfo) {
				currentFavorInfo = favorInfo;
				
				OpenForm openForm = new OpenForm(this);
				openForm.ShowDialog();
				
				autoPlay();
			}
		}
		
		public void continuousEnd()	{
			bContinuous = false;
		}
		
		void autoPlayTimer_Tick(object sender, EventArgs e)
		{
			// One-shot: the 500 ms timer armed at media end disables itself, then advances to the
			// next group entry unless loop is on.
			this.autoPlayTimer.Enabled = false;
			
			// 繰り返しの場合は何もしない
			if (this.btnLoop.Checked) {
				return;
			}
			nextPlay();
		}
		
		void initBackCommentList()
		{
			// Creates a fresh row tracker covering the whole overlay; with screenBorder 0 the area
			// runs from 0 to tForm1.Height.
			int screenBorder = 0;
			
			int bottom = tForm1.Height - screenBorder;
			
			backPosList = new CommentBackPositionList(tForm1.Width, screenBorder, bottom);
		}

		void btnAmazon_Click(object sender, EventArgs e)
		{
			TenUtils.goToAmazon();
		}
		
		void DropDownOpeningEvent(object sender, EventArgs e)
		{
			// Dark text while the submenu is open, white again once it closes.
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			item.ForeColor = Color.Black;
		}
		
		void DropDownClosedEvent(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			item.ForeColor = Color.White;
		}
		
		void tabComment_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
		{
			// Owner-draws each tab with the dark background and centred white text. rect2 is the
			// page area below the tab strip, which is filled as well so no default background
			// shows there.
			TabPage page = tabComment.TabPages[e.Index];
			
			Rectangle rect = tabComment.GetTabRect(e.Index);
			Rectangle rect2 = tabComment.DisplayRectangle;
			
			rect2 = new Rectangle(rect2.X, rect.Bottom + 1, rect2.Width, rect2.Height - rect.Bottom - 1 );
			
			SolidBrush brush1 = new SolidBrush(Color.FromArgb(13,13,13));
			SolidBrush brush2 = new SolidBrush(Color.White);
			
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			
			// The selected branch sets the same colours as the defaults, so only the 2 px
			// inflation sets the selected tab apart.
			if (Convert.ToBoolean(e.State & DrawItemState.Selected)) {
				brush1.Color = Color.FromArgb(13,13,13);
				brush2.Color = Color.White;
				
				rect.Inflate(2,2);
			}
			
			// For left or right alignment the graphics are rotated about the tab centre (270° for
			// left, 90° for right) and the rectangle's width and height are swapped so the text
			// runs along the tab; ResetTransform undoes this afterwards.
			if ((tabComment.Alignment == TabAlignment.Left) || (tabComment.Alignment == TabAlignment.Right)) {
				float angle = 90;
				
				if (tabComment.Alignment == TabAlignment.Left) {
					angle = 270;
				}
				PointF pt = new PointF(rect.Left + (rect.Width / 2), rect.Top + (rect.Height / 2));
				e.Graphics.TranslateTransform(pt.X, pt.Y);
				e.Graphics.RotateTransform(angle);
				rect = new Rectangle(-(rect.Height / 2), -(rect.Width / 2), rect.Height, rect.Width);
			}
			
			e.Graphics.FillRectangle(brush1, rect);
			e.Graphics.FillRectangle(brush1, rect2);
			e.Graphics.DrawString(page.Text, e.Font, brush2, rect, format);
			
			e.Graphics.ResetTransform();
			
			brush1.Dispose();
			brush2.Dispose();
		}
		
		void MainForm_Load(object sender, System.EventArgs e)
		{
		}
		
		void MainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Closes the graph window and disposes the drawing resources. nicoComment.graphics is
			// shared through the type, so it is disposed only when it was created.
			if (graphView != null) {
				if (graphView.Visible) {
					graphView.Close();
				}
			}
			
			rectPen.Dispose();
			shadowBrush.Dispose();
			
			// 初期化を行っていない場合は処理を行わない。
			if (nicoComment.graphics != null) {
				nicoComment.graphics.Dispose();
			}
		}
		
		private void setPlayerInfo()
		{
			// In FAVORITE mode the layout goes into the favorite and the favorite file is saved;
			// in GROUP mode it goes into the group and the group file. Other modes save nothing. A
			// save failure throws, which MainFormFormClosing turns into a cancelled close.
			switch (playerMode) {
				case PlayerMode.FAVORITE:
					if (currentFavorInfo.playerInfo == null) {
						currentFavorInfo.playerInfo = new PlayerInfo();
					}
					
					setPlayerInfo(currentFavorInfo.playerInfo);
					
					currentFavorInfo.saveToFile(optionInfo.favoritePath);
					
					if (currentFavorInfo.isFavoriteFileChange) {
						FavoriteModifyMessage message = new FavoriteModifyMessage(commandLineInfo.tcpPort);
						message.favoriteId = currentFavorInfo.favoriteId;
						message.favoriteName = currentFavorInfo.favoriteName;
						message.fileName = currentFavorInfo.favoriteFileName;
						message.sendTcp(mediaPlayerControl.iniFileInfo.mainTcpPort);
						currentFavorInfo.isFavoriteFileChange = false;
					}
					break;
				case PlayerMode.GROUP:
					if (currentGroupInfo.playerInfo == null) {
						currentGroupInfo.playerInfo = new PlayerInfo();
					}
					
					setPlayerInfo(currentGroupInfo.playerInfo);
					currentGroupInfo.saveToFile(optionInfo.groupPath);
					if (currentGroupInfo.isGroupFileChange) {
						GroupModifyMessage message = new GroupModifyMessage(commandLineInfo.tcpPort);
						message.groupId = currentGroupInfo.groupId;
						message.groupName = currentGroupInfo.groupName;
						message.fileName = currentGroupInfo.groupFileName;
						message.sendTcp(mediaPlayerControl.iniFileInfo.mainTcpPort);
						currentGroupInfo.isGroupFileChange = false;
					}
					break;
			}
		}
		
		private void setPlayerInfo(PlayerInfo playerInfo) 
		{
			// Records the same fields that setPlayerForm(PlayerInfo) applies when the player opens
			// again.
			playerInfo.left = base.Left;
			playerInfo.top = base.Top;
			playerInfo.width = base.Width;
			playerInfo.height = base.Height;
			playerInfo.rightWidth = panelRight.Width;
			
			playerInfo.playTimeWidth = columnPlayTime.Width;
			playerInfo.commentWidth = columnComment.Width;
			playerInfo.commentDateWidth = columnDateTime.Width;
			
			playerInfo.volume = axWindowsMediaPlayer1.settings.volume;
			
			if (commandLineInfo.playerMode == PlayerMode.GROUP) {
				playerInfo.groupListWidth = panelGroupBox.Width;
			}
		}
		
		private void setPlayerForm()
		{
			// Loads what the command line names and applies its saved layout. FAVORITE loads the
			// favorite file, fills missing settings, opens it in OpenForm and applies the layout
			// again after the dialog. GROUP loads the group and fills the list without opening
			// anything, so playback waits for a list double-click.
			OpenForm openForm = null;
			
			IniFileInfo iniFileInfo = mediaPlayerControl.iniFileInfo;
			
			switch (playerMode) {
				case PlayerMode.FAVORITE:
					currentFavorInfo = new FavoriteInfo(commandLineInfo.favoriteId, commandLineInfo.fileName);
					
					if (currentFavorInfo.isLoad == false) {
						currentFavorInfo.loadFromFile();
					}
					
					if (currentFavorInfo.playerInfo == null) {
						currentFavorInfo.playerInfo = iniFileInfo.createPlayerInfo();
					}
					
					setPlayerForm(currentFavorInfo.playerInfo);
					
					if (currentFavorInfo.graphViewOption == null) {
						currentFavorInfo.graphViewOption = optionInfo.graphViewOption.clone();
					}
					
					if (currentFavorInfo.graphViewIniInfo == null) {
						currentFavorInfo.graphViewIniInfo = mediaPlayerControl.iniFileInfo.graphViewIniInfo.clone();
					}
					
					openForm = new OpenForm(this);
					openForm.ShowDialog(this);
					setPlayerForm(currentFavorInfo.playerInfo);
					
					break;
				case PlayerMode.GROUP:
					currentGroupInfo = new ContinuousGroupInfo();
					currentGroupInfo.groupId = commandLineInfo.groupId;
					currentGroupInfo.groupFileName = commandLineInfo.fileName;
					currentGroupInfo.loadFromFile();
					
					if (currentGroupInfo.playerInfo == null) {
						currentGroupInfo.playerInfo = iniFileInfo.createPlayerInfo();
					}
					
					setGroupList();
					setPlayerForm(currentGroupInfo.playerInfo);
					
					break;
				case PlayerMode.MEDIA:
					// In MEDIA mode the favorite file is deleted right after it is loaded, so this
					// favorite exists only in memory until onFavoriteAdd saves it.
					currentFavorInfo = new FavoriteInfo(commandLineInfo.fileName);
					if (currentFavorInfo.isLoad == false) {
						currentFavorInfo.loadFromFile();
						File.Delete(currentFavorInfo.favoriteFileName);
					}
					
					if (currentFavorInfo.playerInfo == null) {
						currentFavorInfo.playerInfo = iniFileInfo.createPlayerInfo();
					}
					
					setPlayerForm(currentFavorInfo.playerInfo);
					
					if (currentFavorInfo.graphViewOption == null) {
						currentFavorInfo.graphViewOption = optionInfo.graphViewOption.clone();
					}
					
					if (currentFavorInfo.graphViewIniInfo == null) {
						currentFavorInfo.graphViewIniInfo = mediaPlayerControl.iniFileInfo.graphViewIniInfo.clone();
					}
					
					openForm = new OpenForm(this);
					openForm.ShowDialog(this);
					
					break;
			}
		}
		
		private void setGroupList()
		{
			// The list box shows names only; its indexes match favoriteList, which
			// lstContinuousFavorite_DoubleClick relies on.
			lblGroupName.Text = currentGroupInfo.groupName;
			
			lstContinuousFavorite.Items.Clear();
			
			foreach (FavoriteInfo favInfo in currentGroupInfo.favoriteList) {
				lstContinuousFavorite.Items.Add(favInfo.favoriteName);
			}
		}
		
		// お気に入りを開く：コメントを取得して画面に設定し、メディアを再生する
		public void OpenFile(OpenForm openForm, FavoriteInfo favorInfo)
		{
			// Stops drawing the previous media's comments and clears all views before anything new
			// is loaded; the status text is pumped so the dialog shows it during the fetch.
			CommentStop();
			viewClear();
			mediaInfoClear();
			
			openForm.setText("コメントを取得しています...");
			Application.DoEvents();
			
			MoviePortal portal = null;
			// コメントシフトの編集はポータル側の複製で行い、お気に入りへの保存時に反映する
			List<CommentUrlInfo> urlList = favorInfo.portalList.ConvertAll(delegate(CommentUrlInfo info) { return info.clone(); });
			try {
				// An existing single portal of the same kind is reused and just emptied.
				// Otherwise, one source gets a portal chosen by media type, which must log in, and
				// several sources get a ComplexPortal logged in with the cloned list. Any
				// exception leaves nico null, sets isError and shows the cause, but the media
				// still opens.
				if (nico != null && isChangePortal(nico, favorInfo)) {
					portal = nico;
					portal.commentclear();
				} else if (favorInfo.portalList.Count == 1) {
					CommentUrlInfo urlInfo = favorInfo.portalList[0];
					switch (urlInfo.commentMediaType) {
						case CommentMediaType.realiveHistory:
							portal = new RealivePortal(optionInfo, new NGCommentList(), this);
							break;
						case CommentMediaType.localFile:
							portal = new LocalFilePortal(optionInfo, new NGCommentList(), this);
							break;
						default:
							portal = MoviePortal.createMoviePortalObject(urlInfo.commentUrl, optionInfo, new NGCommentList(), this);
							break;
					}
					portal.commentColor = favorInfo.commentColor;
					if (!portal.login(urlInfo.commentUrl)) {
						throw new Exception(urlInfo.commentUrl + "へのログインに失敗しました。");
					}
				} else if (favorInfo.portalList.Count > 1) {
					portal = new ComplexPortal(optionInfo, new NGCommentList(), this);
					portal.commentColor = favorInfo.commentColor;
					((ComplexPortal)portal).login(urlList);
				}
				
				if (portal != null) {
					portal.commentShadow = favorInfo.commentShadow;
					portal.favoriteInfo = favorInfo;
					if (portal is ComplexPortal) {
						((ComplexPortal)portal).loadLocalComment(urlList, favorInfo, favorInfo.portalList[0].commentCount);
						((ComplexPortal)portal).showErrorMessage();
					} else {
						// Local comments are loaded from the cloned URL info, so shift edits stay
						// off the favorite until setCommentShiftCurrentFavoriteInfo copies them
						// back.
						portal.loadLocalComment(urlList[0], favorInfo, favorInfo.portalList[0].commentCount);
					}
				}
				nico = portal;
				isError = false;
			} catch (Exception ex) {
				nico = null;
				isError = true;
				MessageDlgUtil.ShowErrorMessage(openForm, "コメントの取得に失敗しました。（原因：" + ex.Message + "）");
			}
			
			openForm.setText("メディアを開いています...");
			this.Text = favorInfo.favoriteName;
			tslblTitle.Text = favorInfo.favoriteName;
			// Lists, tags, counters, graph and ad keywords are filled only when a portal exists;
			// the NG list below is filled even when loading failed.
			if (nico != null) {
				setCommentList();
				setTagList();
				setSiteInfo();
				setGraphView();
				setAdsenseAmazonSearch(favorInfo);
			}
			// ペナルティアウトで追加されたNGIDも一覧に表示する
			setNGList();
			
			// For a DVD, the comment tracks come from the favorite and the drive becomes the URL;
			// otherwise the file name does. Assigning URL makes the player load the media, and the
			// play-state events then start the comments.
			if (favorInfo.playMediaInfo.mediaType == PlayerMediaType.DVD) {
				trackListCopy(favorInfo);
				axWindowsMediaPlayer1.URL = favorInfo.playMediaInfo.DVDDrive;
			} else {
				axWindowsMediaPlayer1.URL = favorInfo.playMediaInfo.fileName;
			}
		}
		
		// グラフビューなどから再生位置（秒）を移動する
		public void setPlayerPosition(int sec)
		{
			// Position in whole seconds; the PositionChange event that follows re-lays out the
			// comments.
			axWindowsMediaPlayer1.Ctlcontrols.currentPosition = sec;
		}
		
		// お気に入りのメニュー項目を作成して親メニューに追加する
		public void setFavoriteMenuItem(FavoriteInfo favorInfo, ToolStripMenuItem menuItem)
		{
			// Creates a menu item showing the favorite, keeps the favorite in Tag, and stores the
			// item back on favorInfo.menuItem.
			ToolStripMenuItem item = new ToolStripMenuItem(favorInfo.ToString());
			item.ForeColor = Color.White;
			item.Tag = favorInfo;
			item.DropDownOpening += DropDownOpeningEvent;
			item.DropDownClosed += DropDownClosedEvent;
			favorInfo.menuItem = item;
			menuItem.DropDownItems.Add(item);
		}
		
		// 最小化中はコメント表示ウィンドウを隠す
		void MainFormResize(object sender, EventArgs e)
		{
			// Hides the overlay while minimized; on the first resize after restoring, it shows and
			// refits the overlay once.
			if (WindowState == FormWindowState.Minimized) {
				bMinimize = true;
				tForm1.Visible = false;
			} else if (bMinimize) {
				bMinimize = false;
				tForm1.Visible = true;
				transFormResize();
			}
		}
		
		// DVDのトップメニュー：メニュー表示後はコメントを再描画する
		void MnuRootMenuClick(object sender, EventArgs e)
		{
			// The flag is read by ThreadProc in DVD mode; this handler does not call the player's
			// DVD menu functions itself.
			bDVDMenu = true;
		}
		
		// DVDのタイトルメニュー：メニュー表示後はコメントを再描画する
		void MnuTitleMenuClick(object sender, EventArgs e)
		{
			bDVDMenu = true;
		}
		
		void AxWindowsMediaPlayer1MediaChange(object sender, AxWMPLib._WMPOCXEvents_MediaChangeEvent e)
		{
			initSoundSelect();
		}
		
		private void setPlayerForm(PlayerInfo playInfo)
		{
			// Applies saved bounds, right panel width, column widths and volume. In group mode the
			// list width always comes from the group's player info, whichever object is passed.
			Point point = new Point();
			point.X = playInfo.left;
			point.Y = playInfo.top;
			Location = point;
			
			Width = playInfo.width;
			Height = playInfo.height;
			panelRight.Width = playInfo.rightWidth;
			
			columnPlayTime.Width = playInfo.playTimeWidth;
			columnComment.Width = playInfo.commentWidth;
			columnDateTime.Width = playInfo.commentDateWidth;
			
			axWindowsMediaPlayer1.settings.volume = playInfo.volume;
			
			if (commandLineInfo.playerMode == PlayerMode.GROUP) {
				panelGroupBox.Width = currentGroupInfo.playerInfo.groupListWidth;
			}
		}
		
		void btnCommentUpdate_Click(object sender, EventArgs e)
		{
			try {
				// Starts the update on a worker thread and disables the button until commentUpdate
				// re-enables it through Invoke.
				if (nico == null) {
					MessageDlgUtil.ShowErrorMessage(this, "更新するコメント情報がありません。", this.Text);
					return;
				}
				
				btnCommentUpdate.Enabled = false;
				toolStripStatusLabel1.Text = "コメント更新処理中";
				
				Thread thread = new Thread(new ThreadStart(this.commentUpdate));
				thread.Start();
				
			} catch {
			}
		}
		
		private void commentUpdate()
		{
			commentUpdate(nico);
		}
		
		private void commentUpdate(MoviePortal portal)
		{
			// Fetches new comments on the calling worker thread. When nico is combined and a
			// different part was updated, the new comments are also added to the combined portal.
			// The list and status are then updated on the UI thread; any failure only shows a
			// status message.
			try {
				portal.update();
				
				// 合成ビデオの場合は、UpdateListを合成ビデオに設定する
				if (nico is ComplexPortal) {
					if (!ReferenceEquals(nico, portal)) {
						ComplexPortal complexPortal = (ComplexPortal)nico;
						complexPortal.addUpdateComment(portal);
					}
				}
				
				this.Invoke(new CommentUpdateDelegate(delegate()
				                                      {
				                                      	addCommentList(portal);
				                                      	toolStripStatusLabel1.Text = "コメントを更新しました。";
				                                      	btnCommentUpdate.Enabled = true;
				                                      }));
			} catch {
				this.Invoke(new CommentUpdateDelegate(delegate()
				                                      {
				                                      	toolStripStatusLabel1.Text = "コメント更新に失敗しました。";
				                                      	btnCommentUpdate.Enabled = true;
				                                      }));
			}
		}
		
		void splitter1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			transFormResize();
		}
		
		private void transFormResize()
		{
			// Refits the overlay to the player panel. When the overlay is now shorter than the
			// area backPosList was built for, the comments are laid out again from the current
			// position; otherwise only the tracker's bounds are updated.
			setTransFormPos();
			
			if (backPosList != null) {
				int screenBorder = 0;
				
				int bottom = tForm1.Height - screenBorder;
				
				if (bottom < backPosList.Bottom) {
					labelReview(beforetime, axWindowsMediaPlayer1.Ctlcontrols.currentPosition);
				} else {
					backPosList.Width = tForm1.Width;
					
					backPosList.Top = screenBorder;
					backPosList.Bottom = bottom;
				}
			}
		}
		
		private void setAdsenseAmazonSearch(FavoriteInfo favorInfo)
		{
			try {
				// Uses the tags as search keys without duplicates, keeping first-seen order, so
				// tags a, b, a give a, b. With no tags it falls back to the favorite name, and
				// with neither it searches without keys. Exceptions are ignored.
				List<string> keyList = new List<string>();
				
				if (nico.tags != null) {
					foreach (string tag in nico.tags) {
						if (keyList.Contains(tag) == false) {
							keyList.Add(tag);
						}
					}
				}
				
				if (keyList.Count == 0 && favorInfo != null) {
					keyList.Add(favorInfo.favoriteName);
				}
				
				if (keyList.Count == 0) {
					adsenseWorker.amazonSearch();
				} else {
					String[] arrKeys = keyList.ToArray();
					
					adsenseWorker.amazonSearch(arrKeys);
				}
			} catch {
				
			}
		}
		
		private void MainFormResizeEnd(object sender, EventArgs e)
		{
			transFormResize();
		}
		
		void setTransFormPos()
		{
			// Converts the player panel's client area to screen coordinates and places the overlay
			// there, 50 px shorter than the panel so the bottom strip of the player stays
			// uncovered.
			Rectangle rect = panelPlayer.ClientRectangle;
			rect = panelPlayer.RectangleToScreen(rect);
			
			tForm1.SetBounds(rect.Left, rect.Top, rect.Width, rect.Height - 50);
			
			tForm1.BringToFront();
		}
				
		// コメントの移動はUIスレッドで行い、画面側のコメントリスト操作と重ならないようにする
		private void ThreadProc()
		{
			// The loop ends when bTimer is cleared or when CommentStart has put a newer thread
			// into thread1, so an older loop stops at its next check.
			while (bTimer && thread1 == Thread.CurrentThread) {
				try {
					// DVDの場合は表示中のタイトルが一致している場合のみ、
					// 描画処理を行う
					if (currentFavorInfo != null && 
					    currentFavorInfo.playMediaInfo.mediaType == PlayerMediaType.DVD) {
						// For DVDs a tick runs only while beforetime and the player position
						// differ by 2 seconds or more in either direction; beforetime 10.0 against
						// a position of 12.5 runs a tick, against 11.0 it does not.
						if ((beforetime - axWindowsMediaPlayer1.Ctlcontrols.currentPosition <= -2) ||
						    (beforetime - axWindowsMediaPlayer1.Ctlcontrols.currentPosition >= 2)) {
							// DVDメニュー再生中の場合、再描画を行う
							if (bDVDMenu) {
								bDVDMenu = false;
								// A pending DVD menu press first re-lays out every comment from
								// beforetime to the current position.
								this.Invoke(new dvdLabelReviewDelegate(dvdLabelReview));
							}
							
							this.Invoke(new MethodInvoker(Timer1Tick));
						}
					} else {
						// ローカルファイルの場合
						this.Invoke(new MethodInvoker(Timer1Tick));
					}
				} catch (Exception e) {
					Console.WriteLine(e.Message);
					Console.WriteLine(e.StackTrace);
					// After an exception, beforetime is set to the player position so the DVD
					// check compares from there.
					beforetime = axWindowsMediaPlayer1.Ctlcontrols.currentPosition;
				}
				
				// The sleep matches the step that Timer1Tick adds to its clocks: 150 ms with
				// shadows, 125 ms without.
				if (nico != null && nico.commentShadow) {
					Thread.Sleep(timer_interval_shadow);
				} else {
					Thread.Sleep(timer_interval);
				}
				System.Windows.Forms.Application.DoEvents();
			}
		}	
		
		private void Timer1Tick() 
		{
			// One animation step on the UI thread. It advances dInterval and backPosList by the
			// tick length, moves scrolling comments left and retires expired ones to the after
			// set, then moves due comments from the before set into the view set with their
			// positions, and finally invalidates the overlay.
			int newX = 0;
			int newY = 0;
			int newLeft, newLeft2, newTop;
			double interval = 0;
			double currentPos = axWindowsMediaPlayer1.Ctlcontrols.currentPosition;
			
			DateTime dateTime = DateTime.Now;
			
			// コメントポータルが未作成の有無を確認
			if (nico == null) {
				return;
			}
			
			if (nico.commentShadow) {
				dInterval += 0.150 ;
				backPosList.move(0.150);
			} else {
				dInterval += 0.125;
				backPosList.move(0.125);
			}
			
			// Every 0.5 s of ticks, or when scroll rows fill the area height, duplicateCount
			// decays to 70% with integer division (10, 7, 4, 2, 1, 0). Only once it is 0 is
			// MaxCommentBottom reset, which lets rows start from the top again.
			if (dInterval >= 0.5 || backPosList.MaxCommentBottom >= backPosList.Bottom - backPosList.Top) {
				if (backPosList.duplicateCount > 0) {
					backPosList.duplicateCount = backPosList.duplicateCount * 7 / 10;
				} else {
					backPosList.MaxCommentBottom = 0;
					backPosList.duplicateCount = 0;
				}
				dInterval = 0;
			}
			
			// The top stack restarts at offset 0 after upDownViewTime seconds or once it reaches
			// the area height; the bottom stack below does the same.
			if (currentPos - upstarttime >= (double)optionInfo.upDownViewTime || upPos >= backPosList.Bottom - backPosList.Top) {
				upPos = 0;
			}
			if (currentPos - bottomstarttime >= (double)optionInfo.upDownViewTime || bottomPos >= backPosList.Bottom - backPosList.Top) {
				bottomPos = 0;
			}
			
			int viewCount;
			int newWidth;
			nicoComment viewComment;
			
			for (viewCount = 0; viewCount < nico.viewCount; viewCount++) {
				viewComment = nico.viewcomment(viewCount);
				int screenWidth = axWindowsMediaPlayer1.Width;
				switch (viewComment.viewmode) {
					case 0: 		
						if (nico.commentShadow) {
							interval = 0.150;
						} else {
							interval = 0.125;
						}
						// Scroll step: for width 100, 100% speed and a 0.125 s tick, newWidth is
						// 840 and the comment moves 840 × 0.125 / 5 = 21 px left. Once its right
						// edge passes x = 0 it moves to the after set, and the index steps back
						// because viewdelete shifts later entries down.
						newWidth = standard_width + viewComment.width*2;
						newX = (int)(newWidth * interval / view_time * (double)optionInfo.commentSpeed / 100);
						newLeft = viewComment.left - newX;
						viewComment.left = newLeft;
						if (newLeft + viewComment.width < 0) {
							nico.addafter(viewComment);
							nico.viewdelete(viewCount);
							viewCount--;
						}
						break;
					case 1:						
						// Top and bottom comments expire upDownViewTime seconds after
						// viewstarttime; viewtopshift is cleared so they stack again if they are
						// shown later.
						interval = currentPos - viewComment.viewstarttime;
						if (interval > (double)optionInfo.upDownViewTime) {
							viewComment.viewtopshift = false;						
							nico.addafter(viewComment);
							nico.viewdelete(viewCount);
							viewCount--;
						}
						break;
					case 2: 
						interval = currentPos - viewComment.viewstarttime;
						if (interval > (double)optionInfo.upDownViewTime) {
							viewComment.viewtopshift = false;						
							nico.addafter(viewComment);
							nico.viewdelete(viewCount);
							viewCount--;
						}
						break;
				}
			}
			
			int beforeCount;
			nicoComment beforeComment;
			
			for (beforeCount = 0; beforeCount < nico.beforeCount; beforeCount++) {
				beforeComment = nico.beforecomment(beforeCount);
				if (beforeComment.ngFlag == false && beforeComment.viewFlag == true) {
					// A waiting comment becomes due when currentPos minus its time, in seconds,
					// lies between -0.2 and 5; at 12.3 s, a comment with shiftVPos 1200 gives 0.3.
					interval = currentPos - beforeComment.shiftVPos / 100;
					if (interval <= view_time && interval >= min_range) {
						int screenWidth = axWindowsMediaPlayer1.Width;
						switch (beforeComment.viewmode) {
							case 0:
								newWidth = standard_width + beforeComment.width*2;
								// baseSpeed is in pixels per second, and the position comes from
								// elapsed time rather than counted steps, so a comment picked up
								// late still lands where it would have been. At 168 px/s and 0.3
								// s, newX is 50 and left is screenWidth - 50.
								double baseSpeed = (double)newWidth / view_time * (double)optionInfo.commentSpeed / 100;
								newX = (int)(baseSpeed * interval);
								newLeft = screenWidth - newX;
								beforeComment.left = newLeft;
								backPosList.setCommentHeightPos(beforeComment, baseSpeed);
								backPosList.addCommentPosition(beforeComment, baseSpeed);
								// While no rows are occupied, the comment's horizontal offset is
								// converted into seconds with the inverse of its scroll speed and
								// subtracted from dInterval.
								if (backPosList.MaxCommentBottom == 0) {
									dInterval -= ((double)(beforeComment.left - screenWidth + beforeComment.width) * view_time / newWidth * 100 / (double)optionInfo.commentSpeed);
								}
								if (beforeComment.viewtopshift == false) {
									beforeComment.viewtopshift = true;
								}
								break;
							case 1:
								beforeComment.left = (screenWidth - beforeComment.width) / 2;
								
								// Top comments stack downward from the area top. If the stack
								// overflows, the comment is pinned to the last slot: with Top 0,
								// Bottom 400, upPos 420 and height 20, newTop 420 becomes 20 and
								// is then set to 375, which ends the loop.
								newTop = backPosList.Top + upPos;
								if (upPos == 0) {
									upstarttime = currentPos;
								}
								while (newTop > backPosList.Bottom - (beforeComment.height+5)) {
									newTop -= backPosList.Bottom - backPosList.Top;
									if (newTop < backPosList.Bottom) {
										newTop = backPosList.Bottom - (beforeComment.height+5);
									}
								}
								// Only the first placement of a comment advances upPos;
								// viewtopshift prevents it from being counted twice.
								if (beforeComment.viewtopshift == false) {
									upPos += (beforeComment.height+5);
									beforeComment.viewtopshift = true;
								}
								beforeComment.top = newTop;
								beforeComment.viewstarttime = currentPos;
								break;
							case 2:
								beforeComment.left = (screenWidth - beforeComment.width) / 2;
								
								// Bottom comments stack upward from the area bottom and wrap to
								// the top: with Top 0, Bottom 400, bottomPos 390 and height 20,
								// newTop is -15, becomes 385, is past 375 and is set to 0.
								newTop = backPosList.Bottom - bottomPos - (beforeComment.height+5);
								if (bottomPos == 0) {
									bottomstarttime = currentPos;
								}
								while (newTop < backPosList.Top) {
									newTop += backPosList.Bottom - backPosList.Top;
									if (newTop >= backPosList.Bottom - (beforeComment.height+5)) {
										newTop = backPosList.Top;
									}
								}
								if (beforeComment.viewtopshift == false) {
									bottomPos += (beforeComment.height+5);
									beforeComment.viewtopshift = true;
								}
								beforeComment.top = newTop;
								beforeComment.viewstarttime = currentPos;
								break;
						}
						// The comment moves into the view set, and the index steps back because
						// beforedelete shifts later entries down.
						nico.addview(beforeComment);
						nico.beforedelete(beforeCount);
						beforeCount--;
					}
				}
			}
			
			this.tForm1.Invalidate();
			
			TimeSpan ts1 = DateTime.Now - dateTime;
			// beforetime only gains the time this tick itself took to run.
			beforetime = beforetime + 0 + ts1.TotalSeconds;
		}
		
		void AxWindowsMediaPlayer1PositionChange(object sender, AxWMPLib._WMPOCXEvents_PositionChangeEvent e)
		{
			
			// After a seek, local media re-lays out the comments for the new position and moves
			// the graph line; DVDs do the same only on tracks listed in commentTarget.
			if (currentFavorInfo != null && 
			    currentFavorInfo.playMediaInfo.mediaType == PlayerMediaType.LOCAL) {
				labelReview(e.oldPosition, e.newPosition);
				
				if (ShareCodeUtils.isShareLevel5(optionInfo)) {
					if (graphView != null && graphView.Visible) {
						graphView.movePlayLine(e.newPosition);
					}
				}
			} else if (currentFavorInfo != null && 
			           currentFavorInfo.playMediaInfo.mediaType == PlayerMediaType.DVD) {
				string sourceURL = axWindowsMediaPlayer1.currentMedia.sourceURL;
			
				if (DVDTrackCheck(sourceURL)) {
					labelReview(e.oldPosition, e.newPosition);
				
					if (ShareCodeUtils.isShareLevel5(optionInfo)) {
						if (graphView != null && graphView.Visible) {
							graphView.movePlayLine(e.newPosition);
						}
					}
				}
			}
		}
		
		void dvdLabelReview()
		{
			// Re-lays out the comments from the loop's reference time to the current DVD position.
			labelReview(beforetime, axWindowsMediaPlayer1.Ctlcontrols.currentPosition);
			return;
		}
		
		void labelReview(double dOldPos, double dTimePos)
		{
			// A normal seek: only the direction of the jump decides which sets are scanned.
			labelReview(dOldPos, dTimePos, false);
		}
		
		void labelReview(double dOldPos, double dTimePos, bool commentShiftMode)
		{
			// Rebuilds the comment layout for position dTimePos after a jump from dOldPos. A
			// backward jump (or shift mode) pulls shown comments back, a forward jump (or shift
			// mode) pushes waiting ones ahead, and then every comment in view is checked and
			// placed from scratch.
			int newX, newY, newLeft, newTop;
			
			// Stacking and the row tracker are reset even when nico is null, so the next placement
			// starts fresh.
			upPos = 0;
			bottomPos = 0;
			
			beforetime = 0;
			
			initBackCommentList();
			
			if (nico == null) {
				return;
			}
			
			int screenWidth = axWindowsMediaPlayer1.Width;
			
			double interval;
			double baseSpeed;
			int newWidth;
			int afterCount;
			
			nicoComment afterComment;
			
			// 巻き戻し時、常に巻き戻し前の場所の表示コメントを対象とする
			if (commentShiftMode || dOldPos > dTimePos) {
				for (afterCount = 0; afterCount < nico.afterCount; afterCount++) {
					afterComment = nico.aftercomment(afterCount);
					
					// ngFlagとviewFlagでNG判定を行っているものは対象としない
					if (afterComment.ngFlag == false && afterComment.viewFlag == true) {
						afterComment.viewtopshift = false;
						afterComment.viewstarttime = 0;
						// Vpos値はcs単位なので，秒単位にして比較
						interval = dTimePos - afterComment.shiftVPos / 100;
						switch (afterComment.viewmode) {
							case 0:
								newWidth = standard_width + afterComment.width * 2;
								newX = (int)(newWidth * interval / view_time * (double)optionInfo.commentSpeed / 100);
								newLeft = screenWidth - newX;
								
								if (interval >= min_range && newLeft + afterComment.width > 0) {									
									nico.addview(afterComment);
									
									nico.afterdelete(afterCount);
									afterCount--;
								} else if (interval < min_range) {
									nico.addbefore(afterComment);
									
									nico.afterdelete(afterCount);
									afterCount--;
								}
								break;
							case 1:
								if (interval >= min_range && interval <= (double)optionInfo.upDownViewTime) {
									nico.addview(afterComment);
									
									nico.afterdelete(afterCount);
									afterCount--;
								} else if (interval < min_range) {
									nico.addbefore(afterComment);
									
									nico.afterdelete(afterCount);
									afterCount--;
								}
								break;
							case 2:
								if (interval >= min_range && interval <= (double)optionInfo.upDownViewTime) {
									nico.addview(afterComment);
									
									nico.afterdelete(afterCount);
									afterCount--;
								} else if (interval < min_range) {
									nico.addbefore(afterComment);
									
									nico.afterdelete(afterCount);
									afterCount--;
								}
								break;
						}
					}
				}
			}
			
			int beforeCount;
			nicoComment beforeComment;
			
			// 早送り時、常に早送り前の場所の表示コメントを対象とする
			if (commentShiftMode || dOldPos < dTimePos) {
				for (beforeCount = 0; beforeCount < nico.beforeCount; beforeCount++) {
					beforeComment = nico.beforecomment(beforeCount);
					
					// ngFlagとviewFlagでNG判定を行っているものは対象としない
					if (beforeComment.ngFlag == false && beforeComment.viewFlag == true) {
						beforeComment.viewtopshift = false;
						beforeComment.viewstarttime = 0;
						// Vpos値はcs単位なので，秒単位にして比較
						interval = dTimePos - beforeComment.shiftVPos / 100;
						switch (beforeComment.viewmode) {
							case 0:
								newWidth = standard_width + beforeComment.width * 2;
								newX = (int)(newWidth * interval / view_time * (double)optionInfo.commentSpeed / 100);
								newLeft = screenWidth - newX;
								
								if (interval >= min_range && newLeft + beforeComment.width > 0) {									
									nico.addview(beforeComment);
									
									nico.beforedelete(beforeCount);
									beforeCount--;
								} else if (newLeft + beforeComment.width <= 0) {
									nico.addafter(beforeComment);
									
									nico.beforedelete(beforeCount);
									beforeCount--;
								}
								break;
							case 1:
								if (interval >= min_range && interval <= (double)optionInfo.upDownViewTime) {
									nico.addview(beforeComment);
									
									nico.beforedelete(beforeCount);
									beforeCount--;
								} else if (interval > (double)optionInfo.upDownViewTime) {
									nico.addafter(beforeComment);
									
									nico.beforedelete(beforeCount);
									beforeCount--;
								}
								break;
							case 2:
								if (interval >= min_range && interval <= (double)optionInfo.upDownViewTime) {
									nico.addview(beforeComment);
									
									nico.beforedelete(beforeCount);
									beforeCount--;
								} else if (interval > (double)optionInfo.upDownViewTime) {
									nico.addafter(beforeComment);
									
									nico.beforedelete(beforeCount);
									beforeCount--;
								}
								break;
						}
					}
				}
			}
			
			// Reorders nico's lists after the moves, before the view pass places comments.
			nico.changePosListSort();
			
			int viewCount;
			nicoComment viewComment;
			
			for (viewCount = 0; viewCount < nico.viewCount; viewCount++) {
				viewComment = nico.viewcomment(viewCount);
				viewComment.viewtopshift = false;
				viewComment.viewstarttime = 0;
				
				// Vpos値はcs単位なので，秒単位にして比較
				interval = dTimePos - viewComment.shiftVPos / 100;
				switch (viewComment.viewmode) {
					case 0:
						newWidth = standard_width + viewComment.width*2;
						// Example: at 30.0 s, a comment timed 2900 with width 100 gives interval
						// 1.0 and newX = 840 / 5 × 1.0 = 168, so on a 640 px screen its left edge
						// is at 472.
						baseSpeed = newWidth / view_time * (double)optionInfo.commentSpeed / 100;
						newX = (int)(baseSpeed * interval);
						newLeft = screenWidth - newX;
						if (interval >= min_range && newLeft + viewComment.width > 0) {						
							viewComment.left = newLeft;
							
							backPosList.setCommentHeightPos(viewComment, baseSpeed);
							backPosList.addCommentPosition(viewComment, baseSpeed);
							viewComment.viewtopshift = true;
						} else if (interval < min_range) {
							nico.addbefore(viewComment);
							
							nico.viewdelete(viewCount);
							viewCount--;
						} else {
							nico.addafter(viewComment);
							
							nico.viewdelete(viewCount);
							viewCount--;
						}
						break;
					case 1:
						if (interval >= min_range && interval <= (double)optionInfo.upDownViewTime) {
							newLeft = (screenWidth - viewComment.width) / 2;
							newTop = backPosList.Top + upPos;
							while (newTop > backPosList.Bottom - (viewComment.height+5)) {
								newTop -= backPosList.Bottom - backPosList.Top;
								if (newTop < backPosList.Bottom) {
									newTop = backPosList.Bottom - (viewComment.height+5);
								}
							}
							viewComment.left = newLeft;
							viewComment.top = newTop;
							upPos += (viewComment.height+5);
							viewComment.viewtopshift = true;
							// viewstarttime is set to the comment's own time, so it expires
							// upDownViewTime after that time rather than after this seek.
							viewComment.viewstarttime = viewComment.shiftVPos / 100;
						} else if (interval < min_range) {
							nico.addbefore(viewComment);
							
							nico.viewdelete(viewCount);
							viewCount--;
						} else {
							nico.addafter(viewComment);
							
							nico.viewdelete(viewCount);
							viewCount--;
						}
						break;
					case 2:
						if (interval >= min_range && interval <= (double)optionInfo.upDownViewTime) {
							newLeft = (screenWidth - viewComment.width) / 2;
							newTop = backPosList.Bottom - bottomPos - (viewComment.height+5);
							while (newTop < backPosList.Top) {
								newTop += backPosList.Bottom - backPosList.Top;
								if (newTop >= backPosList.Bottom - (viewComment.height+5)) {
									newTop = backPosList.Top;
								}
							}
							viewComment.left = newLeft;
							viewComment.top = newTop;
							bottomPos += (viewComment.height+5);
							viewComment.viewtopshift = true;
							viewComment.viewstarttime = viewComment.shiftVPos / 100;
						} else if (interval < min_range) {
							nico.addbefore(viewComment);
							
							nico.viewdelete(viewCount);
							viewCount--;
						} else {
							nico.addafter(viewComment);
							
							nico.viewdelete(viewCount);
							viewCount--;
						}
						break;
				}
			}
			
			// All three clocks restart from the new position.
			beforetime = dTimePos;
			upstarttime = dTimePos;
			bottomstarttime = dTimePos;
			
			if (tForm1.Visible) {
				tForm1.Invalidate();
			}
		}
		
		void AxWindowsMediaPlayer1PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
		{			
			// Mirrors the player state in the status bar. Playing starts comment drawing (local
			// media always, DVDs only on comment tracks). MediaEnded resets the comments and then
			// loops, stops or schedules the next group entry, and every other state clears bTimer
			// so the drawing loop ends.
			switch (e.newState) {
				case (int)WMPLib.WMPPlayState.wmppsUndefined:
					// Undifined
			        toolStripStatusLabel2.Text = "Undefined";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsStopped:
			        // Stop
			        toolStripStatusLabel2.Text = "Stopped";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsPaused:
			        // Pause
			        toolStripStatusLabel2.Text = "Paused";
					
			        if (bTimer == true) {
						bTimer = false;
					}
			        tForm1.BringToFront();
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsPlaying:
			        // Playing
			        toolStripStatusLabel2.Text = "Playing";
			        
			        tForm1.BringToFront();
			        
			        if (currentFavorInfo != null && 
			            currentFavorInfo.playMediaInfo.mediaType == PlayerMediaType.LOCAL) {
			            
			            CommentStart();
						
					} else if (currentFavorInfo != null && 
							   currentFavorInfo.playMediaInfo.mediaType == PlayerMediaType.DVD) {
						
						string sourceURL = axWindowsMediaPlayer1.currentMedia.sourceURL;
			
						if (DVDTrackCheck(sourceURL)) {
			        		CommentStart();
						}
			        }
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsScanForward:
			        // FF
			        toolStripStatusLabel2.Text = "ScanForward";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
				case (int)WMPLib.WMPPlayState.wmppsScanReverse:
			        // FR
			        toolStripStatusLabel2.Text = "ScanReverse";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsBuffering:
			        // Buffering
			        toolStripStatusLabel2.Text = "Buffering";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsWaiting:
			        // Waiting
			        toolStripStatusLabel2.Text = "Waiting";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsMediaEnded:
			        // MediaEnded
			        toolStripStatusLabel2.Text = "MediaEnded";
			        if (bTimer == true) {
						bTimer = false;
					}
			        
			        // At media end every comment returns to its starting state so a replay begins
			        // clean.
			        if (nico != null) {
						nico.initComment();
						
						initParam();
					}
			        
			        // With loop on, only DVDs are sent back to 0 and restarted here; other media
			        // are left to the player's loop mode set in btnLoop_Click.
			        if (btnLoop.Checked) {
						if (currentFavorInfo != null && 
						    currentFavorInfo.playMediaInfo.mediaType == PlayerMediaType.DVD) {
							axWindowsMediaPlayer1.Ctlcontrols.currentPosition = 0;
							axWindowsMediaPlayer1.Ctlcontrols.play();
						}
			        	return;
			        }
			        
			        if (currentFavorInfo != null && 
			            currentFavorInfo.playMediaInfo.mediaType == PlayerMediaType.DVD) {
						// DVDの場合は再生を停止する
			        	axWindowsMediaPlayer1.Ctlcontrols.stop();
					}

					// The next group entry is started 500 ms later from autoPlayTimer, outside
					// this event handler.
					if (bContinuous) {
						autoPlayTimer.Enabled = true;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsTransitioning:
			        // Transition
			        toolStripStatusLabel2.Text = "Transitioning";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsReady:
			        // Ready
			        toolStripStatusLabel2.Text = "Ready";
			        if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsReconnecting:
			        // Reconnecting
			        toolStripStatusLabel2.Text = "Reconnecting";
			        if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    case (int)WMPLib.WMPPlayState.wmppsLast:
			        // Last
			        toolStripStatusLabel2.Text = "Last";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			        
			    default:
					// Unknown
					toolStripStatusLabel2.Text = "Unknown";
					if (bTimer == true) {
						bTimer = false;
					}
			        break;
			}
		}
		
		void MainFormShown(object sender, EventArgs e)
		{
			// The favorite or group is loaded once the form is first shown, and any exception
			// closes the form. Ads and the overlay are set up afterwards, so the overlay appears
			// only after loading has returned.
			try {
				setPlayerForm();
			} catch (Exception) {
				MessageDlgUtil.ShowErrorMessage(this, "プレイヤー初期化処理に失敗しました。");
				this.Close();
				return;
			}
			
			adsenseWorker.init();
			tcAdsenseControl1.adsenseWorker = adsenseWorker;
			tcAdsenseControl1.init();
			
			tForm1.Show();
			tForm1.TopMost = true;
			tForm1.BringToFront();
			setTransFormPos();
		}
		
		private void CommentStart()
		{
			// すでにスレッド起動している場合は、パスする
			if (bTimer == true) {
				return;
			}
			
			// エラー発生後は何もしない
			if (isError) {
				return;
			}
			
			// 描画領域の無効化
			tForm1.Invalidate();
			initBackCommentList();
			bTimer = true;
			thread1 = new Thread(new ThreadStart(this.ThreadProc));
			thread1.Start();
		}

		// 動画停止時は、スレッド停止をおこない、コメントを削除する
		private void CommentStop()
		{
			// すでにスレッドが停止している場合は、スレッドの停止をしない
			if (bTimer == true) {
				// bTimer is cleared even after a load error; only the reset below is skipped then.
				bTimer = false;
			}
			
			// エラー発生後は何もしない
			if (isError) {
				return;
			}
			
			// Returns every comment to its starting state and resets the loop's clocks so the next
			// CommentStart begins clean.
			if (nico != null) {
				nico.initComment();
				
				initParam();
			}
			
			// コメントを表示している場合はクリアする
			tForm1.Invalidate();
		}
		
		private bool DVDTrackCheck(string sourceURL)
		{
			// True when the URL equals the SourceURL of any comment track; an empty list always
			// gives false.
			for (int cnt = 0; cnt < commentTarget.Count; cnt++) {
				TrackInfo trackInfo = commentTarget[cnt];
				
				if (sourceURL == trackInfo.SourceURL) {
					return true;
				}
			}
			return false;
		}
		
		void ListViewCommentDoubleClick(object sender, EventArgs e)
		{
			if (ListViewComment.SelectedItems.Count > 0) {
				ListViewItem item = ListViewComment.SelectedItems[0];
				
				nicoComment comment = (nicoComment)item.Tag;
				
				// Double-clicking a row seeks the player to that comment's shifted time in
				// seconds.
				axWindowsMediaPlayer1.Ctlcontrols.currentPosition = comment.shiftVPos / 100;
			}
		}
		
		void TMenuNGCommentSetClick(object sender, EventArgs e)
		{
			// Prefills the NG form with the comment text, sets the target to comment and switches
			// to the NG tab; the rule is added only when the add button is pressed.
			if (ListViewComment.SelectedItems.Count > 0) {
				ListViewItem item = ListViewComment.SelectedItems[0];
				
				nicoComment comment = (nicoComment)item.Tag;
				
				this.cmbNGTarget.SelectedIndex = 1;
				
				this.txtNGValue.Text = comment.text;

				this.tabComment.SelectedIndex = 1;
			}
		}
		
		void TMenuNGUserSetClick(object sender, EventArgs e)
		{
			// Prefills the NG form with the comment's user ID, sets the target to user and
			// switches to the NG tab.
			if (ListViewComment.SelectedItems.Count > 0) {
				ListViewItem item = ListViewComment.SelectedItems[0];
				
				nicoComment comment = (nicoComment)item.Tag;
				
				this.cmbNGTarget.SelectedIndex = 0;
				
				this.txtNGValue.Text = comment.user_id;

				this.tabComment.SelectedIndex = 1;
			}
		}
		
		private void loadOverlayFile()
		{
			// Loads the history from dalvodex_history.xml under the overlay path with the newer
			// reader, and reloads with the older reader when the file version is below
			// newformat_version. On failure the history is cleared and the error shown in a dialog
			// when the form is visible, otherwise in the status bar, as when this runs from the
			// constructor.
			toolStripStatusLabel1.Text = "";
			RealiveHistoryList2 history = new RealiveHistoryList2(this.optionInfo);
			
			string historyFile = optionInfo.overlayOption.overlayPath + "\\dalvodex_history.xml";
			try {
				history.loadFromFile4(historyFile);
				
				if (history.FileVersion < RealiveHistoryList2.newformat_version) {
					history.loadFromFile(historyFile);
				}
				
				mediaPlayerControl.realiveHistoryList = history;
				toolStripStatusLabel1.Text = "実況履歴情報をロードしました。";
			} catch (Exception ex) {
				mediaPlayerControl.realiveHistoryList = null;
				if (this.Visible) {
					MessageDlgUtil.ShowErrorMessage(this, "実況履歴情報のロードに失敗しました。(原因：" + ex.Message + ")", this.Text);
				} else {
					toolStripStatusLabel1.Text = "実況履歴情報のロードに失敗しました。(原因：" + ex.Message + ")";
				}
			}
		}
		
		private void initSoundSelect()
		{
			WMPLib.IWMPControls3 ctrl3 = (WMPLib.IWMPControls3)axWindowsMediaPlayer1.Ctlcontrols;
			int trackCount = ctrl3.audioLanguageCount;
			
			int langId;
			string language;
			
			for (int cnt = 1; cnt <= trackCount; cnt++) {
				langId = ctrl3.getAudioLanguageID(cnt);
				language = ctrl3.getLanguageName(langId);
			}
			int curTrackNo = ctrl3.currentAudioLanguage;
			string curTrackLang = ctrl3.getLanguageName(curTrackNo);
			
			WMPLib.IWMPMedia3 media = (WMPLib.IWMPMedia3)axWindowsMediaPlayer1.currentMedia;
			
			int cnt2 = media.attributeCount;
			
			string name;
			string val;
			for (int cnt = 0; cnt < cnt2; cnt++) {
				name = axWindowsMediaPlayer1.currentMedia.getAttributeName(cnt);
				val = axWindowsMediaPlayer1.currentMedia.getItemInfo(name);
			}
		}
		
		void cmbSoundSelect_Click(object sender, EventArgs e)
		{
			
		}
		
		void btnGraph_Click(object sender, EventArgs e)
		{
			// The button's check state shows or hides the graph window. Below share level 5 the
			// check is undone; the view is created on first show with the current nico.
			if (currentFavorInfo == null) {
				MessageDlgUtil.ShowErrorMessage(this, "お気に入りを選択して再生してください。");
				return;
			}
			
			if (!ShareCodeUtils.isShareLevel5(optionInfo)) {
				this.btnGraph.Checked = false;
				return;
			}
			
			if (btnGraph.Checked) {
				if (graphView == null) {
					graphView = new GraphView(this, nico);
				}
				
				graphView.Show();
			} else {
				if (graphView != null) {
					graphView.Visible = false;
				}
			}
		}
		
		private void setGraphView()
		{
			// Creates the graph view for the current portal or points the existing view at it,
			// then rebuilds its data; it does nothing below level 5 or without a portal.
			if (!ShareCodeUtils.isShareLevel5(optionInfo)) {
				return;
			}
			
			if (nico == null) {
				return;
			}
			
			if (graphView == null) {
				graphView = new GraphView(this, nico);
			} else {
				graphView.portal = nico;
			}
			graphView.init();
		}
		
		void MainForm_Activated(object sender, EventArgs e)
		{
			// Brings the overlay forward when this form is activated, if the overlay is not a
			// top-level window.
			if (tForm1.TopLevel == false) {
				tForm1.BringToFront();
	   		}
		}
		
		void btnRate_Click(object sender, EventArgs e)
		{
			
		}
		
		public int setRate(int value)
		{
			try {
				// value is a percentage: 150 sets a rate of 1.5. The rate the player actually
				// holds is returned as a percentage, so a rejected value reports the unchanged
				// rate.
				axWindowsMediaPlayer1.settings.rate = value / 100f;
			} catch {
			}
			
			return (int)(axWindowsMediaPlayer1.settings.rate * 100);
		}
		
		void ListViewComment_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the sorted column cycles Ascending, Descending, None. Clicking another
			// column clears the old column's arrow and starts that column at Ascending, and the
			// list is sorted once afterwards.
			int columnIndex = e.Column;
			
			ColumnHeader column = ListViewComment.Columns[columnIndex];
			
			if (commentSorter.sortInfo.columnIndex == columnIndex) {
				switch (commentSorter.sortInfo.sortOrder) {
					case SortOrder.Ascending:
						commentSorter.sortInfo.sortOrder = SortOrder.Descending;
						break;
						
					case SortOrder.Descending:
						commentSorter.sortInfo.sortOrder = SortOrder.None;
						break;
						
					case SortOrder.None:
						commentSorter.sortInfo.sortOrder = SortOrder.Ascending;
						break;
				}
			} else {
				if (commentSorter.sortInfo.columnIndex != -1) {
					setCommentListViewColumnName(commentSorter.sortInfo.columnIndex, SortOrder.None);
				}
				
				commentSorter.sortInfo.columnIndex = columnIndex;
				commentSorter.sortInfo.sortOrder = SortOrder.Ascending;
			}
			
			setCommentListViewColumnName(commentSorter.sortInfo.columnIndex, commentSorter.sortInfo.sortOrder);
			ListViewComment.Sort();
		}
		
		private void setCommentListViewColumnName(int columnIndex, SortOrder order)
		{
			// Resets the header to its base name and appends ▲ for ascending or ▼ for descending;
			// None leaves the plain name.
			string name = "";
			switch (columnIndex) {
				case 0:
					name = "再生時";
					break;
				case 1:
					name = "コメント";
					break;
				case 2:
					name = "書込み日時";
					break;
			}
			
			if (order == SortOrder.Ascending) {
				name += "▲";
			} else if (order == SortOrder.Descending) {
				name += "▼";
			}
			
			ColumnHeader column = ListViewComment.Columns[columnIndex];
			column.Text = name;
		}

		void btnComment_Click(object sender, EventArgs e)
		{
			// The position, command and text are read on the UI thread before the worker starts,
			// since controls must not be read from the worker thread; the result returns through
			// PostCommentCallBack.
			if (txtComment.Text == "") {
				toolStripStatusLabel1.Text = "コメントを入力してください。";
				return;
			}
			
			toolStripStatusLabel1.Text = "コメント送信中...";
			
			PostCommentResult callback = new PostCommentResult(this.PostCommentCallBack);
			double currentPos = axWindowsMediaPlayer1.Ctlcontrols.currentPosition;
			
			string command = txtCommand.Text;
			string comment = txtComment.Text;
			Thread thread = new Thread(new ThreadStart(delegate() { PostComment(currentPos, command, comment, callback); } ));
			thread.Start();
		}
		
		public void PostCommentCallBack(int nRet)
		{
			// 0 clears the box and reports success. 1 to 5 and -1 report failure, and the negative
			// codes name why posting is impossible. Any other code leaves the status text as it
			// was.
			switch (nRet) {
				case 0:
					// 正常に投稿できた
					toolStripStatusLabel1.Text = "コメントを送信しました。";
					txtComment.Text = "";
					break;
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					// エラー
					toolStripStatusLabel1.Text = "コメント送信に失敗しました。";
					break;
				case -1:
					// 未定義エラー
					toolStripStatusLabel1.Text = "コメント送信に失敗しました。";
					break;
				case -96:
					// チケット無し
					toolStripStatusLabel1.Text = "コメントファイルを指定した場合は、コメント投稿できません。";
					break;
				case -97:
					// チケット無し
					toolStripStatusLabel1.Text = "実況履歴を指定した場合は、コメント投稿できません。";
					break;
				case -98:
					// 投稿先URLなし
					toolStripStatusLabel1.Text = "コメントの投稿先がありません。";
					break;
				case -99:
					// コメント再生時間オーバー
					toolStripStatusLabel1.Text = "コメント再生時間をオーバーしています。";
					break;
				case -100:
					// 動画未再生
					toolStripStatusLabel1.Text = "動画が選択されていません。";
					break;
			}
		}
		
		void btnLoop_Click(object sender, EventArgs e)
		{
			// Sets the player's own loop mode from the button's check state.
			WMPLib.IWMPSettings2 settings2 = (WMPLib.IWMPSettings2)axWindowsMediaPlayer1.settings;
			
			if (btnLoop.Checked) {
				settings2.setMode("loop", true);				
			} else {
				settings2.setMode("loop", false);
			}
		}
		
		void btnCommentShift_Click(object sender, EventArgs e)
		{
			// Opens at most one shift dialog, and only when a portal is open.
			if (nico == null) {
				return;
			}
			
			if (commentShiftForm != null) {
				return;
			}
			
			commentShiftForm = new EditCommentShiftForm(this, nico);
			commentShiftForm.Show(this);
		}
		
		public void setCommentShiftCurrentFavoriteInfo()
		{
			// Copies comment shifts and the post range from the portal's working copies back into
			// the favorite's sources. For a combined portal each part is matched to a favorite
			// source by media type and then URL, history ID or file path; the first match wins.
			if (currentFavorInfo == null) {
				return;
			}
			
			if (nico == null) {
				return;
			}
			
			if (nico is ComplexPortal) {
				ComplexPortal complexPortal = (ComplexPortal)nico;

				foreach (CommentUrlInfo urlInfo in complexPortal.urlList) {
					CommentUrlInfo targetUrlInfo = null;
					
					foreach (CommentUrlInfo urlInfo2 in currentFavorInfo.portalList) {
						if (urlInfo.commentMediaType == urlInfo2.commentMediaType) {
							switch (urlInfo.commentMediaType) {
								case CommentMediaType.commentUrl:
									if (urlInfo.commentUrl.Equals(urlInfo2.commentUrl)) {
										targetUrlInfo = urlInfo2;
									}
									break;
								case CommentMediaType.realiveHistory:
									if (urlInfo.realiveHistory.historyId.Equals(urlInfo2.realiveHistory.historyId)) {
										targetUrlInfo = urlInfo2;
									}
									break;
								case CommentMediaType.localFile:
									if (urlInfo.commentFilePath.Equals(urlInfo2.commentFilePath)) {
										targetUrlInfo = urlInfo2;
									}
									break;
							}
							
							if (targetUrlInfo != null) {
								break;
							}
						}
					}
					
					if (targetUrlInfo != null) {
						// The favorite receives clones, so later edits in the portal do not reach
						// its copy until the next call.
						targetUrlInfo.commentShiftList.Clear();
						
						foreach (CommentShiftInfo urlshiftInfo in urlInfo.commentShiftList) {
							CommentShiftInfo shiftInfo = urlshiftInfo.clone();
							targetUrlInfo.commentShiftList.Add(shiftInfo);
						}
						
						targetUrlInfo.isPostCommentRange = urlInfo.isPostCommentRange;
						targetUrlInfo.postCommentRange.startTime = urlInfo.postCommentRange.startTime;
						targetUrlInfo.postCommentRange.endTime = urlInfo.postCommentRange.endTime;
					}
				}
			} else {
				CommentUrlInfo portal1 = currentFavorInfo.portalList[0];
				CommentUrlInfo portal2 = nico.commentUrlInfo;
				
				portal1.commentShiftList.Clear();
				foreach (CommentShiftInfo urlshiftInfo in portal2.commentShiftList) {
					CommentShiftInfo shiftInfo = urlshiftInfo.clone();
					portal1.commentShiftList.Add(shiftInfo);
				}
				
				portal1.isPostCommentRange = portal2.isPostCommentRange;
				portal1.postCommentRange.startTime = portal2.postCommentRange.startTime;
				portal1.postCommentRange.endTime = portal2.postCommentRange.endTime;
			}
		}
		
		public void changeCommentShift()
		{
			// Calling labelReview with equal positions and shift mode on scans both waiting and
			// shown comments, so every comment is re-placed for its new time; the list cells are
			// then refreshed.
			double currentPos = axWindowsMediaPlayer1.Ctlcontrols.currentPosition;
			
			labelReview(currentPos, currentPos, true);
			
			modifyCommentList();
			
			if (ShareCodeUtils.isShareLevel5(optionInfo)) {
				if (graphView != null) {
					graphView.init();
				}
			}
		}

		void btnCommentBoxClose_Click(object sender, EventArgs e)
		{
			// Closes the post box the same way as unchecking its toolbar button.
			btnCommentToolBar.Checked = false;
			
			panelToolBox.Visible = false;
			
			transFormResize();
		}
		
		void lstContinuousFavorite_DoubleClick(object sender, EventArgs e)
		{
			// Plays the selected group entry, loading its favorite file on first use; a load
			// failure shows the cause and plays nothing.
			if (lstContinuousFavorite.SelectedIndex == -1) {
				return;
			}
			playIndex = lstContinuousFavorite.SelectedIndex;
			
			FavoriteInfo favorInfo = currentGroupInfo.favoriteList[playIndex];
			if (favorInfo.isLoad == false) {
				try {
					favorInfo.loadFromFile();
				} catch (Exception ex) {
					MessageDlgUtil.ShowErrorMessage(this,
					                                "お気に入りファイルのロードに失敗しました。（原因：" + ex.Message + "）");
					return;
				}
			}
			
			continuousFavoritePlay(favorInfo);
		}
		
		public void onFavoriteAdd(FavoriteAddMessage message)
		{
			// 連続再生・単体お気に入り再生の場合は
			if (currentFavorInfo != null && message != null) {
				try {
					currentFavorInfo.favoriteId = message.favoriteId;
					currentFavorInfo.favoriteName = message.favoriteName;
					currentFavorInfo.favoriteFileName = message.fileName;
					currentFavorInfo.registerDate = message.registerDate;
					currentFavorInfo.isTmp = false;
					currentFavorInfo.saveToFile(optionInfo.favoritePath);
					
					playerMode = commandLineInfo.playerMode = PlayerMode.FAVORITE;
					
					this.Text = currentFavorInfo.favoriteName;
				} catch (Exception ex) {
					MessageDlgUtil.ShowErrorMessage(this, "お気に入りの保存に失敗しました。（原因：" + ex.Message + "）");
				}
			}
		}
		
		public void onPlayerEnd(PlayerEndMessage message)
		{
			// Closing is left to a closeTimer tick instead of happening inside the message
			// handler.
			closeTimer.Enabled = true;
		}
		
		void btnGroupClose_Click(object sender, EventArgs e)
		{
			btnShowGroupBox.Checked = false;
			panelGroupBox.Visible = false;
			setTransFormPos();
		}
		
		void closeTimer_Tick(object sender, EventArgs e)
		{
			// One-shot: disables itself before closing.
			closeTimer.Enabled = false;
			Close();
		}
		
		public void onOptionModify(OptionModifyMessage message)
		{
			// Copies the new options into the shared instance, then re-applies NG checks and
			// share-level features.
			if (message != null && message.optionInfo != null) {
				mediaPlayerControl.optionInfo.copy(message.optionInfo);
				
				modifyCommentNGCheck();
				setShareWareForm();
			}
		}
		
		private void modifyCommentNGCheck()
		{
			// Re-applies the NG rules alone, without penalty-out, to every row. Reattaching the
			// sorter at the end sorts the list once.
			nicoComment comment;
			
			ListViewComment.ListViewItemSorter = null;
			
			if (nico == null) {
				return;
			}
			
			ListViewItem item;
			
			for (int cnt = 0; cnt < ListViewComment.Items.Count; cnt++) {
				item = ListViewComment.Items[cnt];
				
				comment = (nicoComment)item.Tag;
				
				comment.ngFlag = PlayerNGUtils.ngCheck(currentFavorInfo, mediaPlayerControl.optionInfo, comment);
				
				if (comment.ngFlag) {
					if (item.SubItems[1].Text.Equals(NG_COMMENT) == false) {
						item.SubItems[1].Text = NG_COMMENT;
					}
				} else {
					if (item.SubItems[1].Text.Equals(comment.comment) == false) {
						item.SubItems[1].Text = comment.comment;
					}
				}
			}
			
			ListViewComment.ListViewItemSorter = commentSorter;
		}
		
		void btnOption_Click(object sender, EventArgs e)
		{
			if (currentFavorInfo == null) {
				MessageDlgUtil.ShowErrorMessage(this, "お気に入りの編集はできません。");
				return;
			}
			
			if (commandLineInfo.playerMode == PlayerMode.MEDIA) {
				MessageDlgUtil.ShowErrorMessage(this, "新規再生時は編集できません。");
				return;
			}
		}
		
		void btnGroupSave_Click(object sender, EventArgs e)
		{
			// Saves the group after confirmation; errors are shown, not rethrown.
			if (currentGroupInfo == null) {
				return;
			}
			
			if (MessageDlgUtil.ShowConfirmMessage(this, "連続再生リストを保存しますか？") == DialogResult.Yes) {
				try {
					currentGroupInfo.saveToFile(optionInfo.groupPath);
				} catch (Exception ex) {
					MessageDlgUtil.ShowErrorMessage(this, ex.Message);
				}
			}
		}

		private void setGroupInfo()
		{
			currentGroupInfo.favoriteList.Clear();
			
			for (int cnt = 0; cnt < lstContinuousFavorite.Items.Count; cnt++) {
				FavoriteInfo favorInfo = (FavoriteInfo)lstContinuousFavorite.Items[cnt];
				currentGroupInfo.favoriteList.Add(favorInfo);
			}
		}
		
		void btnGroupListUp_Click(object sender, EventArgs e)
		{
			// Swaps the selected entry with the one above in both the list box and favoriteList.
			// playIndex is then found again by the identity of currentFavorInfo, so it follows the
			// playing entry.
			if (lstContinuousFavorite.SelectedIndex == 0 || lstContinuousFavorite.SelectedIndex == -1) {
				return;
			}
			
			int index = lstContinuousFavorite.SelectedIndex;
			
			FavoriteInfo favorInfo = currentGroupInfo.favoriteList[index];
			FavoriteInfo favorInfo2 = currentGroupInfo.favoriteList[index - 1];
			
			lstContinuousFavorite.Items[index - 1] = favorInfo.favoriteName;
			lstContinuousFavorite.Items[index] = favorInfo2.favoriteName;
			
			currentGroupInfo.favoriteList[index - 1] = favorInfo;
			currentGroupInfo.favoriteList[index] = favorInfo2;
			
			if (playIndex != -1 && currentFavorInfo != null) {
				playIndex = currentGroupInfo.favoriteList.IndexOf(currentFavorInfo);
			}
		}
		
		void btnGroupListDown_Click(object sender, EventArgs e)
		{
			// Swaps the selected entry with the one below in both lists, ignoring the last entry
			// and no selection, and recomputes playIndex the same way.
			if (lstContinuousFavorite.SelectedIndex == lstContinuousFavorite.Items.Count - 1 || lstContinuousFavorite.SelectedIndex == -1) {
				return;
			}
			
			int index = lstContinuousFavorite.SelectedIndex;
			
			FavoriteInfo favorInfo = currentGroupInfo.favoriteList[index];
			FavoriteInfo favorInfo2 = currentGroupInfo.favoriteList[index + 1];
			
			lstContinuousFavorite.Items[index + 1] = favorInfo.favoriteName;
			lstContinuousFavorite.Items[index] = favorInfo2.favoriteName;
			
			currentGroupInfo.favoriteList[index + 1] = favorInfo;
			currentGroupInfo.favoriteList[index] = favorInfo2;
			
			if (playIndex != -1 && currentFavorInfo != null) {
				playIndex = currentGroupInfo.favoriteList.IndexOf(currentFavorInfo);
			}
		}
		
		void btnGroupListAdd_Click(object sender, EventArgs e)
		{
			// Lets the user pick favorites from the saved list and appends each one to the end of
			// both the list box and favoriteList.
			FavoriteList2 favorList = new FavoriteList2();
			
			try {
				favorList.loadFromFile(optionInfo.favoritePath);
			} catch (Exception ex) {
				MessageDlgUtil.ShowErrorMessage(this, "お気に入り一覧の取得に失敗しました。（原因：" + ex.Message + "）");
				return;
			}
			
			SelectFavoriteDlg dlg = new SelectFavoriteDlg(favorList);
			if (dlg.ShowDialog(this) == DialogResult.OK) {
				foreach (FavoriteInfo favorInfo in dlg.selectFavoriteList) {
					lstContinuousFavorite.Items.Add(favorInfo.favoriteName);
					currentGroupInfo.favoriteList.Add(favorInfo);
				}
				
				MessageDlgUtil.ShowInfoMessage(this, "選択したお気に入りを追加しました。");
			}
		}
		
		void btnGroupListDelete_Click(object sender, EventArgs e)
		{
			// Refuses the playing entry. After removal, a playIndex above the removed index shifts
			// down by one (playing 3, delete 1, playing becomes 2) and the selection moves to the
			// playing entry.
			if (lstContinuousFavorite.SelectedIndex == -1) {
				MessageDlgUtil.ShowErrorMessage(this, "削除するお気に入りを選択してください。");
				return;
			}
			
			if (playIndex ==  lstContinuousFavorite.SelectedIndex) {
				MessageDlgUtil.ShowErrorMessage(this, "再生中のお気に入りは削除できません。");
				return;
			}
			
			if (MessageDlgUtil.ShowConfirmMessage(this, "選択したお気に入りをリストから削除してもいいですか？") == DialogResult.Yes) {
				int index = lstContinuousFavorite.SelectedIndex;
				lstContinuousFavorite.Items.RemoveAt(index);
				currentGroupInfo.favoriteList.RemoveAt(index);
				
				if (playIndex > index) {
					--playIndex;
				}
				lstContinuousFavorite.SelectedIndex = playIndex;
				
				MessageDlgUtil.ShowInfoMessage(this, "選択したお気に入りを削除しました。");
			}
		}
		
		void splitterGroup_SplitterMoved(object sender, SplitterEventArgs e)
		{
			transFormResize();
		}
		
		void btnEditGraphView_Click(object sender, EventArgs e)
		{
			// Edits the favorite's graph settings, saves the favorite, then creates the graph view
			// or tells the existing one that its options changed.
			if (currentFavorInfo == null) {
				MessageDlgUtil.ShowErrorMessage(this, "グラフビューの編集はできません。");
				return;
			}
			
			if (!ShareCodeUtils.isShareLevel5(optionInfo)) {
				MessageDlgUtil.ShowErrorMessage(this, "グラフビューの編集はできません。");
				return;
			}
			
			EditGraphViewDlg dlg = new EditGraphViewDlg(currentFavorInfo, mediaPlayerControl.optionInfo);
			if (dlg.ShowDialog(this) == DialogResult.OK) {
				try {
					currentFavorInfo.saveToFile(
						mediaPlayerControl.optionInfo.favoritePath);
				} catch (Exception ex) {
					MessageDlgUtil.ShowErrorMessage(this, "お気に入り情報の保存に失敗しました。（原因：" + ex.Message + "）");
				}
				
				if (graphView == null) {
					this.setGraphView();
				} else {
					graphView.setChangeOptionInfo();
				}
			}
		}
		
		void chkPenaltyOut_CheckedChanged(object sender, EventArgs e)
		{
			// Stores the penalty-out choice on the favorite and saves it in FAVORITE and GROUP
			// mode. The box is disabled during the save and re-enabled only at share level 6.
			if (currentFavorInfo != null) {
				// モーダル画面の表示中は親フォームが無効になるため、有効状態はシェアウェアレベルで判定する
				bool bCheck = ShareCodeUtils.isShareLevel6(optionInfo);
				this.chkPenaltyOut.Enabled = false;
				
				currentFavorInfo.isPenaltyOutUsed = this.chkPenaltyOut.Checked;
				
				if (commandLineInfo.playerMode == PlayerMode.FAVORITE ||
				    commandLineInfo.playerMode == PlayerMode.GROUP) {
					try {
						currentFavorInfo.saveToFile(optionInfo.favoritePath);
					} catch {
		                MessageDlgUtil.ShowErrorMessage(this, "設定の保存に失敗しました。");
					}
				}
				
				if (bCheck) {
					this.chkPenaltyOut.Enabled = true;
				}
			}
		}
	}
}
