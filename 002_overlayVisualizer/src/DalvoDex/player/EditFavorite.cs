/*
 * Provides a modal dialog that edits one existing favorite: its name, local media file, an ordered
 * list of comment sources with one shared fetch count, comment color and shadow, per-favorite NG
 * rules, the penalty-out flag and graph view colors. The constructors load the given FavoriteInfo
 * into the controls through setFavoriteInfo, and each list row keeps its CommentUrlInfo or NGInfo
 * object in Tag. The add, edit, delete and move handlers change only those rows, so nothing
 * reaches the favorite until BtnEditClick passes validate and the user confirms. At that point the
 * same FavoriteInfo object is overwritten from the controls and row tags. Shareware level checks
 * on tcControl.optionInfo decide which penalty-out and graph controls are enabled on load and
 * whether their values are saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player {
	/// <summary>
	/// The caller sees changes through the FavoriteInfo it passed in, because saving mutates that
	/// object. A DialogResult of OK is left in place only after a confirmed save.
	/// </summary>
	public class EditFavorite : Form {

		private const string ROOT_NODETEXT = "お気に入り";


		/// <summary>
		/// The favorite being edited; BtnEditClick writes every change back into this same
		/// instance.
		/// </summary>
		private FavoriteInfo selectInfo;
		/// <summary>
		/// Set only by the first constructor; when non-null, validate checks name collisions
		/// against this folder.
		/// </summary>
		private FavoriteInfo folderInfo;
		/// <summary>
		/// Set only by the second constructor; validate falls back to it when folderInfo is null.
		/// </summary>
		private FavoriteList favoriteList;
		private MediaPlayerControl tcControl;
		/// <summary>
		/// Time the dialog was opened, passed to the shareware level checks at save time.
		/// </summary>
		private DateTime orderStartDate;

		private IContainer components;
		private OpenFileDialog openFileDialog1;
		private TextBox txtName;
		private Panel panelEdit;
		private Button btnEdit;
		private TextBox txtFileName;
		private Button btnFileDlg;
		private Label label2;
		private Button btnClose;
		private Label label5;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private ListView listUrl;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private CheckBox chkCommentShadow;
		private Label label1;
		private ComboBox cmbColor;
		private Button btnUrlEdit;
		private Button btnDown;
		private Button btnUp;
		private Button btnDel;
		private Button btnAdd;
		private NumericUpDown updownCommentCount;
		private Label label3;
		private TabPage tabPage2;
		private Button btnNGDelete;
		private Button btnNGEdit;
		private Button btnNGAdd;
		private ListView lstNGList;
		private ColumnHeader columnNGType;
		private ColumnHeader columnText;
		private ColumnHeader ColumnRegExp;
		private TabPage tabPage3;
		private Label label37;
		private Label label38;
		private GroupBox groupBox12;
		private CheckBox chkSumGraphView;
		private Label label39;
		private ComboBox cmbSumGraphColor;
		private GroupBox groupBox13;
		private CheckBox chkTimeLineView;
		private Label label40;
		private ComboBox cmbTimeLineColor;
		private ComboBox cmbCommentGraphColor;
		private Label label41;
		private CheckBox chkPenaltyOut;

		/// <summary>
		/// Use when the favorite lives in a folder whose isNameCheck should judge the new name.
		/// </summary>
		public EditFavorite(FavoriteInfo selectInfo, FavoriteInfo folderInfo) {

			this.InitializeComponent();

			this.selectInfo = selectInfo;
			this.folderInfo = folderInfo;
			this.favoriteList = null;

			this.orderStartDate = DateTime.Now;

			this.tcControl = MediaPlayerControl.getInstance();

			this.setFavoriteInfo(selectInfo);
		}

		/// <summary>
		/// Use when the favorite's name must be checked against a FavoriteList rather than a
		/// folder.
		/// </summary>
		public EditFavorite(FavoriteInfo selectInfo, FavoriteList favoriteList) {

			this.InitializeComponent();

			this.selectInfo = selectInfo;
			this.folderInfo = null;
			this.favoriteList = favoriteList;

			this.orderStartDate = DateTime.Now;

			this.tcControl = MediaPlayerControl.getInstance();

			this.setFavoriteInfo(selectInfo);
		}

		void BtnCloseClick(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Fills every tab from fInfo and applies the shareware gating; the constructors call it
		/// after InitializeComponent so the controls already exist.
		/// </summary>
		private void setFavoriteInfo(FavoriteInfo fInfo) {

			this.selectInfo = fInfo;

			this.txtName.Text = fInfo.favoriteName;
			this.txtFileName.Enabled = true;
			this.txtFileName.Text = fInfo.playMediaInfo.fileName;

			this.listUrl.Items.Clear();
			ListViewItem lItem;

			// The first column depends on the media type (URL, history name or file path). The
			// second column summarizes the shifts, so three entries show as "3個指定あり" and none
			// shows "指定なし".
			foreach (CommentUrlInfo urlInfo in fInfo.portalList) {
				lItem = null;
				if (urlInfo.commentMediaType == CommentMediaType.commentUrl) {
					lItem = listUrl.Items.Add(urlInfo.commentUrl);
				} else if (urlInfo.commentMediaType == CommentMediaType.realiveHistory) {
					lItem = listUrl.Items.Add(urlInfo.realiveHistory.realiveInfo.RealiveName);
				} else if (urlInfo.commentMediaType == CommentMediaType.localFile) {
					lItem = listUrl.Items.Add(urlInfo.commentFilePath);
				}

				if (urlInfo.commentShiftList.Count == 0) {
					lItem.SubItems.Add("指定なし");
				} else {
					lItem.SubItems.Add(urlInfo.commentShiftList.Count.ToString() + "個指定あり");
				}

				lItem.Tag = urlInfo;
			}

			// Only the first source's count is shown. BtnEditClick writes the single spinner value
			// back to every source, so the sources always end up sharing one count.
			this.updownCommentCount.Value = fInfo.portalList[0].commentCount;
			this.cmbColor.Text = fInfo.commentColor;
			this.chkCommentShadow.Checked = fInfo.commentShadow;

			// NG情報をセットする
			this.lstNGList.Items.Clear();
			ListViewItem lItemNG;
			// Rows show "id" or "comment" by type, then the text, then whether it is a regular
			// expression; the NGInfo itself rides in Tag for saving.
			foreach (overlay.data.NGInfo info in selectInfo.ngList.itemlist) {

				lItemNG = null;
				switch (info.ngType) {
					case overlay.data.NGInfoType.id:
						lItemNG = this.lstNGList.Items.Add("id");
						break;
					case overlay.data.NGInfoType.comment:
						lItemNG = this.lstNGList.Items.Add("comment");
						break;
				}
				lItemNG.SubItems.Add(info.text);

				if (info.isRegExp) {
					lItemNG.SubItems.Add("使用");
				} else {
					lItemNG.SubItems.Add("未使用");
				}
				lItemNG.Tag = info;
			}


			//------------- ペナルティアウト設定
			if (ShareCodeUtils.isShareLevel6(this.tcControl.optionInfo)) {
				// Without level 6 the box is disabled and keeps its designer default of unchecked,
				// rather than showing the stored flag.
				this.chkPenaltyOut.Checked = this.selectInfo.isPenaltyOutUsed;
				this.chkPenaltyOut.Enabled = true;
			} else {
				this.chkPenaltyOut.Enabled = false;
			}

			this.setGraphOption();
		}

		/** グラフビューに対する設定 */
		private void setGraphOption() {

			// A favorite without its own graph settings displays the global ones from optionInfo.
			// It keeps a null graphViewOption until a save under level 5 creates one.
			if (this.selectInfo.graphViewOption != null) {

				this.cmbCommentGraphColor.Text = this.selectInfo.graphViewOption.commentGraphColor;
				this.chkTimeLineView.Checked = this.selectInfo.graphViewOption.isTimeLine;
				this.cmbTimeLineColor.Text = this.selectInfo.graphViewOption.timeLineColor;
				this.chkSumGraphView.Checked = this.selectInfo.graphViewOption.isSumGraph;
				this.cmbSumGraphColor.Text = this.selectInfo.graphViewOption.sumGraphColor;

			} else {

				this.cmbCommentGraphColor.Text = this.tcControl.optionInfo.graphViewOption.commentGraphColor;
				this.chkTimeLineView.Checked = this.tcControl.optionInfo.graphViewOption.isTimeLine;
				this.cmbTimeLineColor.Text = this.tcControl.optionInfo.graphViewOption.timeLineColor;
				this.chkSumGraphView.Checked = this.tcControl.optionInfo.graphViewOption.isSumGraph;
				this.cmbSumGraphColor.Text = this.tcControl.optionInfo.graphViewOption.sumGraphColor;
			}

			// シェアウェア機能レベルに応じて、グラフビュー用の設定項目の利用可否を判定する
			if (ShareCodeUtils.isShareLevel5(this.tcControl.optionInfo)) {
				// All five graph controls share one enabled state, matching the single level 5
				// check that guards saving them in BtnEditClick.
				this.cmbCommentGraphColor.Enabled = true;
				this.chkTimeLineView.Enabled = true;
				this.cmbTimeLineColor.Enabled = true;
				this.chkSumGraphView.Enabled = true;
				this.cmbSumGraphColor.Enabled = true;
			} else {
				this.cmbCommentGraphColor.Enabled = false;
				this.chkTimeLineView.Enabled = false;
				this.cmbTimeLineColor.Enabled = false;
				this.chkSumGraphView.Enabled = false;
				this.cmbSumGraphColor.Enabled = false;
			}
		}

		void BtnFileDlgClick(object sender, EventArgs e) {

			// When a path is already entered, the dialog opens in its folder with its file name
			// preselected; a cancelled dialog leaves the text unchanged.
			openFileDialog1.Filter = TenUtils.fileFilter;
			openFileDialog1.FileName = "";

			if (this.txtFileName.Text != null && this.txtFileName.Text.Length > 0) {
				this.openFileDialog1.InitialDirectory = Path.GetDirectoryName(this.txtFileName.Text);
				this.openFileDialog1.FileName = Path.GetFileName(this.txtFileName.Text);
			}
			DialogResult dlgRes = openFileDialog1.ShowDialog();
			if (dlgRes == DialogResult.OK) {
				this.txtFileName.Text = openFileDialog1.FileName;
			}
		}

		/// <summary>
		/// btnEdit has DialogResult.OK, so the form would close after this handler. Setting
		/// DialogResult to None on a validation error or a "No" answer keeps it open with the edits
		/// intact.
		/// </summary>
		void BtnEditClick(object sender, EventArgs e) {
			string err = this.validate();
			if (err != null) {
				MessageDlgUtil.ShowErrorMessage(this, err);
				this.DialogResult = DialogResult.None;
				return;
			} else {

				DialogResult result = MessageDlgUtil.ShowConfirmMessage(this, "お気に入りを変更してよろしいですか？", "お気に入りの変更");
				if (result == DialogResult.Yes) {
					this.selectInfo.favoriteName = this.txtName.Text;
					if (this.selectInfo.menuItem != null) {
						this.selectInfo.menuItem.Text = this.txtName.Text;
					}
					
					// メインファイル情報の設定
					this.selectInfo.playMediaInfo.mediaType = PlayerMediaType.LOCAL;
					// The media type is forced to LOCAL, since this dialog only edits a local file
					// path.
					this.selectInfo.playMediaInfo.fileName = this.txtFileName.Text;

					// ポータル情報をクリアして、情報を再作成する
					this.selectInfo.portalList.Clear();

					// The source list is rebuilt from the row tags in display order, so moves made
					// with the up and down buttons become the saved order.
					CommentUrlInfo urlInfo;
					foreach (ListViewItem lItem in this.listUrl.Items) {
						urlInfo = (CommentUrlInfo) lItem.Tag;
						// The spinner allows 1 to 99999 with no decimals, so truncating a value
						// such as 1000 gives exactly 1000 and always fits an int.
						urlInfo.commentCount = (int) Math.Truncate(this.updownCommentCount.Value);
						this.selectInfo.portalList.Add(urlInfo);
					}

					// コメント設定
					this.selectInfo.commentColor = this.cmbColor.Text;
					this.selectInfo.commentShadow = this.chkCommentShadow.Checked;

					// NG情報の設定
					this.selectInfo.ngList.itemlist.Clear();
					// NG rules are replaced wholesale by the rows' NGInfo objects, which keeps
					// additions, edits and deletions from this session.
					overlay.data.NGInfo info;
					foreach (ListViewItem lItem in this.lstNGList.Items) {
						info = (overlay.data.NGInfo) lItem.Tag;
						this.selectInfo.ngList.itemlist.Add(info);
					}

					// The level checks here receive orderStartDate, unlike the load-time checks.
					// If the check fails, the stored value stays untouched instead of being
					// overwritten by the disabled control.
					if (ShareCodeUtils.isShareLevel6(this.tcControl.optionInfo, this.orderStartDate)) {
						this.selectInfo.isPenaltyOutUsed = this.chkPenaltyOut.Checked;
					}

					//--------
					// グラフ表示周りの設定
					if (ShareCodeUtils.isShareLevel5(this.tcControl.optionInfo, this.orderStartDate)) {

						// A GraphViewOption is created on the first save under level 5, which
						// detaches this favorite from the global graph defaults from then on.
						if (this.selectInfo.graphViewOption == null) {
							this.selectInfo.graphViewOption = new GraphViewOption();
						}

						this.selectInfo.graphViewOption.commentGraphColor = this.cmbCommentGraphColor.Text;
						this.selectInfo.graphViewOption.isTimeLine = this.chkTimeLineView.Checked;
						this.selectInfo.graphViewOption.timeLineColor = this.cmbTimeLineColor.Text;
						this.selectInfo.graphViewOption.isSumGraph = this.chkSumGraphView.Checked;
						this.selectInfo.graphViewOption.sumGraphColor = this.cmbSumGraphColor.Text;

					}


				} else {
					this.DialogResult = DialogResult.None;
				}
			}
		}

		/// <summary>
		/// Returns the first failing message or null. The order is name present, name not taken,
		/// file name present, file exists, at least one source, and no duplicate sources.
		/// </summary>
		private string validate() {

			if (this.txtName.Text == null || this.txtName.Text.Trim().Length == 0) {
				return "お気に入り名を設定してください。";
			}

			// フォルダ情報も変更不可に
			if (this.folderInfo != null) {
				// お気に入り名を変更できるかの判定
				if (this.folderInfo.isNameCheck(this.txtName.Text, this.selectInfo)) {
					return "既にある名称のフォルダもしくはお気に入りの名称に変更できません。";
				}
			} else {
				if (this.favoriteList.isNameCheck(this.txtName.Text, this.selectInfo)) {
					return "既にある名称のフォルダもしくはお気に入りの名称に変更できません。";
				}
			}

			if (this.txtFileName.Text == null || this.txtFileName.Text.Trim().Length == 0) {
				return "メディアファイル名を設定してください。";
			}
			// Existence is checked at save time, so a path typed by hand is also rejected if the
			// file is missing.
			if (!File.Exists(this.txtFileName.Text)) {
				return "指定したメディアファイルは存在しません。";
			}
			if (this.listUrl.Items.Count == 0) {
				return "コメントURLもしくは実況履歴を設定してください。";
			}
			// Duplicates are judged by UrlUtils over the rows themselves, so URLs, history entries
			// and comment files are all covered.
			if (UrlUtils.isUrlDuplicate(this.listUrl)) {
				return "コメントURL、実況履歴、コメントファイルの重複指定があります。";
			}

			return null;
		}

		/// <summary>
		/// The dialog gets the shared option, ini and history data from tcControl. A confirmed
		/// entry is appended as the last row in the same format setFavoriteInfo uses.
		/// </summary>
		void btnAdd_Click(object sender, EventArgs e) {

			CommentUrlDlg urlDlg = new CommentUrlDlg(this.tcControl.optionInfo, this.tcControl.iniFileInfo, this.tcControl.realiveHistoryList);

			if (urlDlg.ShowDialog() == DialogResult.OK) {

				CommentUrlInfo urlInfo = urlDlg.commentUrlInfo;

				ListViewItem lItem = null;
				if (urlInfo.commentMediaType == CommentMediaType.commentUrl) {
					lItem = this.listUrl.Items.Add(urlInfo.commentUrl);
				} else if (urlInfo.commentMediaType == CommentMediaType.realiveHistory) {
					lItem = this.listUrl.Items.Add(urlInfo.realiveHistory.realiveInfo.RealiveName);
				} else if (urlInfo.commentMediaType == CommentMediaType.localFile) {
					lItem = this.listUrl.Items.Add(urlInfo.commentFilePath);
				}
				if (urlInfo.commentShiftList.Count == 0) {
					lItem.SubItems.Add("指定なし");
				} else {
					lItem.SubItems.Add(urlInfo.commentShiftList.Count.ToString() + "個指定あり");
				}
				lItem.Tag = urlInfo;
			}
		}

		/// <summary>
		/// listUrl has MultiSelect off, so the first selected item is the only one.
		/// </summary>
		void btnDel_Click(object sender, EventArgs e) {

			if (this.listUrl.SelectedItems.Count == 0) {
				MessageDlgUtil.ShowErrorMessage(this, "削除するURLを選択してください。");
				return;
			}
			DialogResult res = MessageDlgUtil.ShowConfirmMessage(this, "選択したURLを削除してもよろしいですか？", "URLの削除");
			if (res == DialogResult.Yes) {
				this.listUrl.Items.Remove(this.listUrl.SelectedItems[0]);
			}
		}

		/// <summary>
		/// Moves the selected row one place up, for example from index 2 to index 1, and reselects
		/// it so repeated clicks keep moving the same row. Row 0 stays put.
		/// </summary>
		void btnUp_Click(object sender, EventArgs e) {

			if (listUrl.SelectedIndices.Count == 0) {
				MessageDlgUtil.ShowErrorMessage(this, "URLを選択してください。");
				return;
			}
			int idx = listUrl.SelectedIndices[0];
			if (idx == 0) {
				return;
			}
			ListViewItem item = this.listUrl.Items[idx];
			this.listUrl.Items.RemoveAt(idx);
			this.listUrl.Items.Insert(idx - 1, item);
			item.Selected = true;
		}

		/// <summary>
		/// Mirror of btnUp_Click. With 4 rows, index 1 moves to 2, while index 3, the last row,
		/// returns unchanged.
		/// </summary>
		void btnDown_Click(object sender, EventArgs e) {

			if (this.listUrl.SelectedIndices.Count == 0) {
				MessageDlgUtil.ShowErrorMessage(this, "URLを選択してください。");
				return;
			}
			int idx = this.listUrl.SelectedIndices[0];
			if (idx == this.listUrl.Items.Count - 1) {
				return;
			}
			ListViewItem item = this.listUrl.Items[idx];
			this.listUrl.Items.RemoveAt(idx);
			this.listUrl.Items.Insert(idx + 1, item);
			item.Selected = true;
		}

		/// <summary>
		/// Edit and delete are enabled only while a row is selected, which is why they start
		/// disabled in InitializeComponent.
		/// </summary>
		void listUrl_SelectedIndexChanged(object sender, EventArgs e) {
			if (this.listUrl.SelectedItems.Count > 0) {
				this.btnUrlEdit.Enabled = true;
				this.btnDel.Enabled = true;
			} else {
				this.btnUrlEdit.Enabled = false;
				this.btnDel.Enabled = false;
			}
		}

		/// <summary>
		/// The row is rebuilt in place from the returned info, so its position in the list and
		/// therefore the saved order are kept.
		/// </summary>
		void btnUrlEdit_Click(object sender, EventArgs e) {

			if (this.listUrl.SelectedItems.Count > 0) {
				ListViewItem lItem = this.listUrl.SelectedItems[0];
				CommentUrlInfo urlInfo = (CommentUrlInfo) lItem.Tag;

				CommentUrlDlg urlDlg = new CommentUrlDlg(urlInfo, this.tcControl.optionInfo, this.tcControl.iniFileInfo, this.tcControl.realiveHistoryList);
				if (urlDlg.ShowDialog() == DialogResult.OK) {

					urlInfo = urlDlg.commentUrlInfo;

					lItem.SubItems.Clear();
					if (urlInfo.commentMediaType == CommentMediaType.commentUrl) {
						lItem.Text = urlInfo.commentUrl;
					} else if (urlInfo.commentMediaType == CommentMediaType.realiveHistory) {
						lItem.Text = urlInfo.realiveHistory.realiveInfo.RealiveName;
					} else if (urlInfo.commentMediaType == CommentMediaType.localFile) {
						lItem.Text = urlInfo.commentFilePath;
					}
					if (urlInfo.commentShiftList.Count == 0) {
						lItem.SubItems.Add("指定なし");
					} else {
						lItem.SubItems.Add(urlInfo.commentShiftList.Count.ToString() + "個指定あり");
					}
					lItem.Tag = urlInfo;
				} // else do nothing.
			} // else do nothing.
		}

		/// <summary>
		/// The NG list is handed to NGBox. A confirmed rule is appended with the same three columns
		/// that setFavoriteInfo builds.
		/// </summary>
		void btnNGAdd_Click(object sender, EventArgs e) {

			NGBox box = new NGBox(this.lstNGList);
			if (box.ShowDialog() == DialogResult.OK) {

				ListViewItem lItem = null;
				switch (box.ngInfo.ngType) {
					case overlay.data.NGInfoType.id:
						lItem = this.lstNGList.Items.Add("id");
						break;
					case overlay.data.NGInfoType.comment:
						lItem = this.lstNGList.Items.Add("comment");
						break;
				}
				lItem.SubItems.Add(box.ngInfo.text);

				if (box.ngInfo.isRegExp) {
					lItem.SubItems.Add("使用");
				} else {
					lItem.SubItems.Add("未使用");
				}
				lItem.Tag = box.ngInfo;
			}
		}

		/// <summary>
		/// lstNGList keeps the ListView default of multi-select, so this method rejects both an
		/// empty selection and a selection of more than one before editing.
		/// </summary>
		void btnNGEdit_Click(object sender, EventArgs e) {

			if (this.lstNGList.SelectedItems.Count == 0) {
				MessageDlgUtil.ShowErrorMessage(this, "編集するNG情報を設定してください。", this.Text);
				return;
			}
			if (this.lstNGList.SelectedItems.Count > 1) {
				MessageDlgUtil.ShowErrorMessage(this, "編集するNG情報を一つだけ選択してください。", this.Text);
				return;
			}

			ListViewItem lItem = this.lstNGList.SelectedItems[0];
			overlay.data.NGInfo info = (overlay.data.NGInfo) lItem.Tag;

			NGBox box = new NGBox(this.lstNGList, info);
			if (box.ShowDialog() == DialogResult.OK) {

				lItem.SubItems.Clear();

				switch (box.ngInfo.ngType) {
					case overlay.data.NGInfoType.id:
						lItem.Text = "id";
						break;
					case overlay.data.NGInfoType.comment:
						lItem.Text = "comment";
						break;
				}
				lItem.SubItems.Add(box.ngInfo.text);

				if (box.ngInfo.isRegExp) {
					lItem.SubItems.Add("使用");
				} else {
					lItem.SubItems.Add("未使用");
				}
				lItem.Tag = box.ngInfo;
			}
		}

		void btnNGDelete_Click(object sender, EventArgs e) {

			if (this.lstNGList.SelectedItems.Count == 0) {
				MessageDlgUtil.ShowErrorMessage(this, "削除するNG情報を設定してください。", this.Text);
				return;
			}

			// Each removal shrinks SelectedItems, so the count is taken first and index 0 is
			// removed that many times. With 3 rows selected, the loop runs 3 times and always
			// removes the first remaining selected row.
			int cnt = this.lstNGList.SelectedItems.Count;
			for (int i = 0; i < cnt; i++) {
				ListViewItem lItem = this.lstNGList.SelectedItems[0];
				this.lstNGList.Items.Remove(lItem);
			}

			MessageDlgUtil.ShowInfoMessage("選択したNG情報を削除しました。", this.Text);
		}

		/// <summary>
		/// Disposes the designer container when it exists, then lets Form release the controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout code. It builds three tabs (comment media, per-favorite NG, graph view),
		/// fills each color combo with the same ten color names, limits the count spinner to 1 to
		/// 99999 with a default of 1000, and gives the edit and cancel buttons the OK and Cancel
		/// dialog results.
		/// </summary>
		private void InitializeComponent() {
			this.panelEdit = new Panel();
			this.tabControl1 = new TabControl();
			this.tabPage1 = new TabPage();
			this.listUrl = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.chkCommentShadow = new CheckBox();
			this.label1 = new Label();
			this.cmbColor = new ComboBox();
			this.btnUrlEdit = new Button();
			this.btnDown = new Button();
			this.btnUp = new Button();
			this.btnDel = new Button();
			this.btnAdd = new Button();
			this.updownCommentCount = new NumericUpDown();
			this.label3 = new Label();
			this.tabPage2 = new TabPage();
			this.btnNGDelete = new Button();
			this.btnNGEdit = new Button();
			this.btnNGAdd = new Button();
			this.lstNGList = new ListView();
			this.columnNGType = new ColumnHeader();
			this.columnText = new ColumnHeader();
			this.ColumnRegExp = new ColumnHeader();
			this.tabPage3 = new TabPage();
			this.label37 = new Label();
			this.label38 = new Label();
			this.groupBox12 = new GroupBox();
			this.chkSumGraphView = new CheckBox();
			this.label39 = new Label();
			this.cmbSumGraphColor = new ComboBox();
			this.groupBox13 = new GroupBox();
			this.chkTimeLineView = new CheckBox();
			this.label40 = new Label();
			this.cmbTimeLineColor = new ComboBox();
			this.cmbCommentGraphColor = new ComboBox();
			this.label41 = new Label();
			this.label5 = new Label();
			this.btnFileDlg = new Button();
			this.txtFileName = new TextBox();
			this.txtName = new TextBox();
			this.label2 = new Label();
			this.btnEdit = new Button();
			this.btnClose = new Button();
			this.openFileDialog1 = new OpenFileDialog();
			this.chkPenaltyOut = new CheckBox();
			this.panelEdit.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((ISupportInitialize) this.updownCommentCount).BeginInit();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox12.SuspendLayout();
			this.groupBox13.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelEdit
			// 
			this.panelEdit.Controls.Add(this.tabControl1);
			this.panelEdit.Controls.Add(this.label5);
			this.panelEdit.Controls.Add(this.btnFileDlg);
			this.panelEdit.Controls.Add(this.txtFileName);
			this.panelEdit.Controls.Add(this.txtName);
			this.panelEdit.Controls.Add(this.label2);
			this.panelEdit.Location = new Point(11, 11);
			this.panelEdit.Margin = new Padding(2);
			this.panelEdit.Name = "panelEdit";
			this.panelEdit.Size = new Size(520, 406);
			this.panelEdit.TabIndex = 4;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Location = new Point(15, 113);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new Size(502, 281);
			this.tabControl1.TabIndex = 35;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.listUrl);
			this.tabPage1.Controls.Add(this.chkCommentShadow);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.cmbColor);
			this.tabPage1.Controls.Add(this.btnUrlEdit);
			this.tabPage1.Controls.Add(this.btnDown);
			this.tabPage1.Controls.Add(this.btnUp);
			this.tabPage1.Controls.Add(this.btnDel);
			this.tabPage1.Controls.Add(this.btnAdd);
			this.tabPage1.Controls.Add(this.updownCommentCount);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Location = new Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new Padding(3);
			this.tabPage1.Size = new Size(494, 255);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "コメントメディア";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// listUrl
			// 
			this.listUrl.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2});
			this.listUrl.FullRowSelect = true;
			this.listUrl.HideSelection = false;
			this.listUrl.Location = new Point(11, 11);
			this.listUrl.MultiSelect = false;
			this.listUrl.Name = "listUrl";
			this.listUrl.Size = new Size(387, 151);
			this.listUrl.TabIndex = 45;
			this.listUrl.UseCompatibleStateImageBehavior = false;
			this.listUrl.View = View.Details;
			this.listUrl.SelectedIndexChanged += new EventHandler(this.listUrl_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "コメントメディア";
			this.columnHeader1.Width = 200;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "コメントシフト設定";
			this.columnHeader2.Width = 150;
			// 
			// chkCommentShadow
			// 
			this.chkCommentShadow.AutoSize = true;
			this.chkCommentShadow.Location = new Point(11, 223);
			this.chkCommentShadow.Name = "chkCommentShadow";
			this.chkCommentShadow.Size = new Size(115, 16);
			this.chkCommentShadow.TabIndex = 44;
			this.chkCommentShadow.Text = "コメントに影をつける";
			this.chkCommentShadow.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(9, 196);
			this.label1.Name = "label1";
			this.label1.Size = new Size(60, 12);
			this.label1.TabIndex = 43;
			this.label1.Text = "コメントの色";
			// 
			// cmbColor
			// 
			this.cmbColor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbColor.FormattingEnabled = true;
			this.cmbColor.Items.AddRange(new object[] {
				"white",
				"red",
				"pink",
				"orange",
				"yellow",
				"green",
				"cyan",
				"blue",
				"purple",
				"black"});
			this.cmbColor.Location = new Point(103, 193);
			this.cmbColor.Name = "cmbColor";
			this.cmbColor.Size = new Size(152, 20);
			this.cmbColor.TabIndex = 42;
			// 
			// btnUrlEdit
			// 
			this.btnUrlEdit.Enabled = false;
			this.btnUrlEdit.Location = new Point(404, 50);
			this.btnUrlEdit.Name = "btnUrlEdit";
			this.btnUrlEdit.Size = new Size(75, 30);
			this.btnUrlEdit.TabIndex = 41;
			this.btnUrlEdit.Text = "修正";
			this.btnUrlEdit.UseVisualStyleBackColor = true;
			this.btnUrlEdit.Click += new EventHandler(this.btnUrlEdit_Click);
			// 
			// btnDown
			// 
			this.btnDown.Location = new Point(445, 126);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new Size(35, 30);
			this.btnDown.TabIndex = 40;
			this.btnDown.Text = "↓";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new EventHandler(this.btnDown_Click);
			// 
			// btnUp
			// 
			this.btnUp.Location = new Point(404, 126);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new Size(35, 30);
			this.btnUp.TabIndex = 39;
			this.btnUp.Text = "↑";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new EventHandler(this.btnUp_Click);
			// 
			// btnDel
			// 
			this.btnDel.Enabled = false;
			this.btnDel.Location = new Point(404, 86);
			this.btnDel.Name = "btnDel";
			this.btnDel.Size = new Size(75, 31);
			this.btnDel.TabIndex = 38;
			this.btnDel.Text = "削除";
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new EventHandler(this.btnDel_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new Point(404, 14);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new Size(75, 30);
			this.btnAdd.TabIndex = 37;
			this.btnAdd.Text = "追加";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
			// 
			// updownCommentCount
			// 
			this.updownCommentCount.Location = new Point(103, 168);
			this.updownCommentCount.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
			this.updownCommentCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.updownCommentCount.Name = "updownCommentCount";
			this.updownCommentCount.Size = new Size(120, 19);
			this.updownCommentCount.TabIndex = 35;
			this.updownCommentCount.Value = new decimal(new int[] { 1000, 0, 0, 0 });
			// 
			// label3
			// 
			this.label3.Location = new Point(10, 170);
			this.label3.Name = "label3";
			this.label3.Size = new Size(87, 19);
			this.label3.TabIndex = 34;
			this.label3.Text = "取得コメント数";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.chkPenaltyOut);
			this.tabPage2.Controls.Add(this.btnNGDelete);
			this.tabPage2.Controls.Add(this.btnNGEdit);
			this.tabPage2.Controls.Add(this.btnNGAdd);
			this.tabPage2.Controls.Add(this.lstNGList);
			this.tabPage2.Location = new Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new Padding(3);
			this.tabPage2.Size = new Size(494, 255);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "お気に入り別NG設定";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// btnNGDelete
			// 
			this.btnNGDelete.Location = new Point(395, 96);
			this.btnNGDelete.Name = "btnNGDelete";
			this.btnNGDelete.Size = new Size(90, 30);
			this.btnNGDelete.TabIndex = 19;
			this.btnNGDelete.Text = "削除";
			this.btnNGDelete.UseVisualStyleBackColor = true;
			this.btnNGDelete.Click += new EventHandler(this.btnNGDelete_Click);
			// 
			// btnNGEdit
			// 
			this.btnNGEdit.Location = new Point(395, 51);
			this.btnNGEdit.Name = "btnNGEdit";
			this.btnNGEdit.Size = new Size(90, 29);
			this.btnNGEdit.TabIndex = 18;
			this.btnNGEdit.Text = "編集";
			this.btnNGEdit.UseVisualStyleBackColor = true;
			this.btnNGEdit.Click += new EventHandler(this.btnNGEdit_Click);
			// 
			// btnNGAdd
			// 
			this.btnNGAdd.Location = new Point(395, 6);
			this.btnNGAdd.Name = "btnNGAdd";
			this.btnNGAdd.Size = new Size(90, 28);
			this.btnNGAdd.TabIndex = 17;
			this.btnNGAdd.Text = "追加";
			this.btnNGAdd.UseVisualStyleBackColor = true;
			this.btnNGAdd.Click += new EventHandler(this.btnNGAdd_Click);
			// 
			// lstNGList
			// 
			this.lstNGList.AccessibleRole = AccessibleRole.None;
			this.lstNGList.Columns.AddRange(new ColumnHeader[] {
				this.columnNGType,
				this.columnText,
				this.ColumnRegExp});
			this.lstNGList.FullRowSelect = true;
			this.lstNGList.Location = new Point(6, 6);
			this.lstNGList.Name = "lstNGList";
			this.lstNGList.Size = new Size(383, 213);
			this.lstNGList.TabIndex = 16;
			this.lstNGList.UseCompatibleStateImageBehavior = false;
			this.lstNGList.View = View.Details;
			// 
			// columnNGType
			// 
			this.columnNGType.Text = "種別";
			this.columnNGType.Width = 80;
			// 
			// columnText
			// 
			this.columnText.Text = "設定内容";
			this.columnText.Width = 200;
			// 
			// ColumnRegExp
			// 
			this.ColumnRegExp.Text = "正規表現";
			this.ColumnRegExp.Width = 80;
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.label37);
			this.tabPage3.Controls.Add(this.label38);
			this.tabPage3.Controls.Add(this.groupBox12);
			this.tabPage3.Controls.Add(this.groupBox13);
			this.tabPage3.Controls.Add(this.cmbCommentGraphColor);
			this.tabPage3.Controls.Add(this.label41);
			this.tabPage3.Location = new Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new Padding(3);
			this.tabPage3.Size = new Size(494, 255);
			this.tabPage3.TabIndex = 2;
			this.tabPage3.Text = "グラフビュー";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// label37
			// 
			this.label37.AutoSize = true;
			this.label37.Location = new Point(10, 9);
			this.label37.Name = "label37";
			this.label37.Size = new Size(90, 12);
			this.label37.TabIndex = 40;
			this.label37.Text = "グラフビューの設定";
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Font = new Font("MS UI Gothic", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (128)));
			this.label38.ForeColor = Color.Red;
			this.label38.Location = new Point(107, 9);
			this.label38.Name = "label38";
			this.label38.Size = new Size(102, 12);
			this.label38.TabIndex = 39;
			this.label38.Text = "（シェアウェア機能）";
			// 
			// groupBox12
			// 
			this.groupBox12.Controls.Add(this.chkSumGraphView);
			this.groupBox12.Controls.Add(this.label39);
			this.groupBox12.Controls.Add(this.cmbSumGraphColor);
			this.groupBox12.Location = new Point(12, 154);
			this.groupBox12.Name = "groupBox12";
			this.groupBox12.Size = new Size(472, 85);
			this.groupBox12.TabIndex = 38;
			this.groupBox12.TabStop = false;
			this.groupBox12.Text = "累計グラフの設定";
			// 
			// chkSumGraphView
			// 
			this.chkSumGraphView.AutoSize = true;
			this.chkSumGraphView.Location = new Point(16, 28);
			this.chkSumGraphView.Name = "chkSumGraphView";
			this.chkSumGraphView.Size = new Size(266, 16);
			this.chkSumGraphView.TabIndex = 17;
			this.chkSumGraphView.Text = "累計グラフを表示する（グラフビューで変更可能です）";
			this.chkSumGraphView.UseVisualStyleBackColor = true;
			// 
			// label39
			// 
			this.label39.AutoSize = true;
			this.label39.Location = new Point(14, 57);
			this.label39.Name = "label39";
			this.label39.Size = new Size(76, 12);
			this.label39.TabIndex = 16;
			this.label39.Text = "累計グラフの色";
			// 
			// cmbSumGraphColor
			// 
			this.cmbSumGraphColor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSumGraphColor.FormattingEnabled = true;
			this.cmbSumGraphColor.Items.AddRange(new object[] {
				"white",
				"red",
				"pink",
				"orange",
				"yellow",
				"green",
				"cyan",
				"blue",
				"purple",
				"black"});
			this.cmbSumGraphColor.Location = new Point(133, 54);
			this.cmbSumGraphColor.Name = "cmbSumGraphColor";
			this.cmbSumGraphColor.Size = new Size(191, 20);
			this.cmbSumGraphColor.TabIndex = 15;
			// 
			// groupBox13
			// 
			this.groupBox13.Controls.Add(this.chkTimeLineView);
			this.groupBox13.Controls.Add(this.label40);
			this.groupBox13.Controls.Add(this.cmbTimeLineColor);
			this.groupBox13.Location = new Point(12, 60);
			this.groupBox13.Name = "groupBox13";
			this.groupBox13.Size = new Size(472, 88);
			this.groupBox13.TabIndex = 37;
			this.groupBox13.TabStop = false;
			this.groupBox13.Text = "タイムラインの設定";
			// 
			// chkTimeLineView
			// 
			this.chkTimeLineView.AutoSize = true;
			this.chkTimeLineView.Location = new Point(16, 27);
			this.chkTimeLineView.Name = "chkTimeLineView";
			this.chkTimeLineView.Size = new Size(278, 16);
			this.chkTimeLineView.TabIndex = 19;
			this.chkTimeLineView.Text = "タイムラインを表示する（グラフビューで変更可能です。）";
			this.chkTimeLineView.UseVisualStyleBackColor = true;
			// 
			// label40
			// 
			this.label40.AutoSize = true;
			this.label40.Location = new Point(16, 56);
			this.label40.Name = "label40";
			this.label40.Size = new Size(80, 12);
			this.label40.TabIndex = 17;
			this.label40.Text = "タイムラインの色";
			// 
			// cmbTimeLineColor
			// 
			this.cmbTimeLineColor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbTimeLineColor.FormattingEnabled = true;
			this.cmbTimeLineColor.Items.AddRange(new object[] {
				"white",
				"red",
				"pink",
				"orange",
				"yellow",
				"green",
				"cyan",
				"blue",
				"purple",
				"black"});
			this.cmbTimeLineColor.Location = new Point(133, 53);
			this.cmbTimeLineColor.Name = "cmbTimeLineColor";
			this.cmbTimeLineColor.Size = new Size(191, 20);
			this.cmbTimeLineColor.TabIndex = 18;
			// 
			// cmbCommentGraphColor
			// 
			this.cmbCommentGraphColor.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbCommentGraphColor.FormattingEnabled = true;
			this.cmbCommentGraphColor.Items.AddRange(new object[] {
				"white",
				"red",
				"pink",
				"orange",
				"yellow",
				"green",
				"cyan",
				"blue",
				"purple",
				"black"});
			this.cmbCommentGraphColor.Location = new Point(145, 34);
			this.cmbCommentGraphColor.Name = "cmbCommentGraphColor";
			this.cmbCommentGraphColor.Size = new Size(191, 20);
			this.cmbCommentGraphColor.TabIndex = 36;
			// 
			// label41
			// 
			this.label41.AutoSize = true;
			this.label41.Location = new Point(26, 37);
			this.label41.Name = "label41";
			this.label41.Size = new Size(85, 12);
			this.label41.TabIndex = 35;
			this.label41.Text = "コメントグラフの色";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(13, 64);
			this.label5.Name = "label5";
			this.label5.Size = new Size(107, 12);
			this.label5.TabIndex = 34;
			this.label5.Text = "メディアファイルの指定";
			// 
			// btnFileDlg
			// 
			this.btnFileDlg.Location = new Point(472, 84);
			this.btnFileDlg.Name = "btnFileDlg";
			this.btnFileDlg.Size = new Size(27, 23);
			this.btnFileDlg.TabIndex = 15;
			this.btnFileDlg.Text = "…";
			this.btnFileDlg.UseVisualStyleBackColor = true;
			this.btnFileDlg.Click += new EventHandler(this.BtnFileDlgClick);
			// 
			// txtFileName
			// 
			this.txtFileName.Location = new Point(13, 86);
			this.txtFileName.Name = "txtFileName";
			this.txtFileName.Size = new Size(447, 19);
			this.txtFileName.TabIndex = 3;
			// 
			// txtName
			// 
			this.txtName.Location = new Point(13, 33);
			this.txtName.Name = "txtName";
			this.txtName.Size = new Size(447, 19);
			this.txtName.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new Point(13, 12);
			this.label2.Name = "label2";
			this.label2.Size = new Size(100, 18);
			this.label2.TabIndex = 0;
			this.label2.Text = "お気に入りの名称";
			// 
			// btnEdit
			// 
			this.btnEdit.DialogResult = DialogResult.OK;
			this.btnEdit.Location = new Point(110, 422);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new Size(110, 36);
			this.btnEdit.TabIndex = 21;
			this.btnEdit.Text = "変更";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new EventHandler(this.BtnEditClick);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(309, 422);
			this.btnClose.Margin = new Padding(2);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(102, 36);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "キャンセル";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.BtnCloseClick);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// chkPenaltyOut
			// 
			this.chkPenaltyOut.AutoSize = true;
			this.chkPenaltyOut.Location = new Point(6, 225);
			this.chkPenaltyOut.Name = "chkPenaltyOut";
			this.chkPenaltyOut.Size = new Size(172, 16);
			this.chkPenaltyOut.TabIndex = 29;
			this.chkPenaltyOut.Text = "ペナルティアウト機能を使用する";
			this.chkPenaltyOut.UseVisualStyleBackColor = true;
			// 
			// EditFavorite
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(536, 470);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.panelEdit);
			this.Controls.Add(this.btnEdit);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Margin = new Padding(2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditFavorite";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "お気に入りの編集";
			this.panelEdit.ResumeLayout(false);
			this.panelEdit.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			((ISupportInitialize) this.updownCommentCount).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.tabPage3.PerformLayout();
			this.groupBox12.ResumeLayout(false);
			this.groupBox12.PerformLayout();
			this.groupBox13.ResumeLayout(false);
			this.groupBox13.PerformLayout();
			this.ResumeLayout(false);
		}

	}
}
