/*
 * Edits one DVD favorite in a modal dialog. Each constructor stores the favorite and its naming
 * scope, then setFavoriteInfo copies the favorite into the controls. The DVD tracks are copied
 * into trackList, so DVDDlg edits and drive-letter rewriting touch only these copies until
 * BtnEditClick saves. The comment URL and NG list views keep their CommentUrlInfo and NGInfo
 * objects in each item's Tag. After validation and a confirmation, BtnEditClick rebuilds the
 * favorite's portalList and ngList from those tags in list order and writes the other controls
 * back, with two parts gated by share level.
 */
using System;
using System.Windows.Forms;
using DalvoDex.player.data;
using DalvoDex.player.core;
using DalvoDex.player.utils;
using DalvoDex.overlay.data;

namespace DalvoDex.player
{
    /// <summary>
    /// お気に入りの編集(DVD)
    /// </summary>
    public partial class EditDvdFavorite : Form
    {
        /// <summary>
        /// ルートノードの名称
        /// </summary>
        private const String ROOT_NODETEXT = "お気に入り";

        /// <summary>
        /// The favorite being edited. It is changed only after the user confirms in BtnEditClick.
        /// </summary>
        private FavoriteInfo selectInfo;
        /// <summary>
        /// Parent folder for the name-uniqueness check. The root constructor sets it to null, which
        /// makes validate check against favoriteList instead.
        /// </summary>
        private FavoriteInfo folderInfo;
        private FavoriteList favoriteList;

        /// <summary>
        /// Shared player control from getInstance. It supplies the option info for the share-level
        /// checks, the global graph defaults, and the arguments for CommentUrlDlg.
        /// </summary>
        private MediaPlayerControl tcControl;

        /// <summary>
        /// Captured when the dialog is built and passed to the save-time share-level checks. The
        /// check in setFavoriteInfo does not use it.
        /// </summary>
        private DateTime orderStartDate;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EditDvdFavorite(FavoriteInfo selectInfo, FavoriteInfo folderInfo)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            this.selectInfo = selectInfo;
            this.folderInfo = folderInfo;
            this.favoriteList = null;

            // Must exist before setFavoriteInfo runs, because DVDTrackInfoCopy clears and fills
            // this list.
            this.trackList = new System.Collections.Generic.List<TrackInfo>();

            //シェア版レベル4以下の解除開始日
            this.orderStartDate = DateTime.Now;

            // Must be set before setFavoriteInfo, which reads tcControl.optionInfo for the
            // share-level checks and graph defaults.
            tcControl = MediaPlayerControl.getInstance();

            setFavoriteInfo(selectInfo);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EditDvdFavorite(FavoriteInfo selectInfo, FavoriteList favoriteList)
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            this.selectInfo = selectInfo;
            // A null folder makes validate check the new name against the root favoriteList.
            this.folderInfo = null;
            this.favoriteList = favoriteList;

            this.trackList = new System.Collections.Generic.List<TrackInfo>();

            //シェア版レベル4以下の解除開始日
            this.orderStartDate = DateTime.Now;

            tcControl = MediaPlayerControl.getInstance();

            setFavoriteInfo(selectInfo);
        }

        /// <summary>
        /// DVD track 情報
        /// </summary>
        public System.Collections.Generic.List<TrackInfo> trackList { get; set; }

        /// <summary>
        /// DVDドライブ
        /// </summary>
        public String dvdDrive { get; set; }

        /// <summary>
        /// 閉じるイベント
        /// </summary>
        void BtnCloseClick(object vsender, EventArgs e)
        {
            // btnClose has DialogResult Cancel, so the caller sees Cancel and nothing has been
            // written to the favorite.
            this.Close();
        }

        /// <summary>
        /// お気に入り情報の設定
        /// </summary>
        private void setFavoriteInfo(FavoriteInfo fInfo)
        {
            this.selectInfo = fInfo;

            this.txtName.Text = fInfo.favoriteName;

            this.cmbDrive.Enabled = true;
            // Setting the drive text can raise CmbDriveSelectedIndexChanged. At that point
            // trackList is still empty, so the handler's rewrite loop does nothing and only
            // records the letter.
            this.cmbDrive.Text = fInfo.playMediaInfo.DVDDrive;

            this.btnDVDCommentSet.Enabled = true;
            // Runs after the drive is set, so the copied tracks are not rewritten by the event
            // raised above.
            DVDTrackInfoCopy(fInfo);

            // Records the current drive letter, which CmbDriveSelectedIndexChanged uses as the
            // "from" letter when rewriting track URLs.
            this.dvdDrive = fInfo.playMediaInfo.DVDDrive;

            listUrl.Items.Clear();
            // The second column shows the shift count. For example, three shifts show "3個指定あり" and
            // zero shows "指定なし".
            foreach (CommentUrlInfo portalInfo in fInfo.portalList)
            {
                System.Windows.Forms.ListViewItem item =
                    listUrl.Items.Add(portalInfo.commentUrl);

                if (portalInfo.commentShiftList.Count == 0)
                {
                    item.SubItems.Add("指定なし");
                }
                else
                {
                    item.SubItems.Add(portalInfo.commentShiftList.Count.ToString() + "個指定あり");
                }
                item.Tag = portalInfo;
            }

            // Only the first entry's count is shown. BtnEditClick later writes this single value
            // to every entry.
            this.updownCommentCount.Value = fInfo.portalList[0].commentCount;
            this.cmbColor.Text = fInfo.commentColor;
            this.chkCommentShadow.Checked = fInfo.commentShadow;

            //NG情報
            lstNGList.Items.Clear();
            // The first column label comes from the NG type, the second holds the text, and the
            // third shows whether a regular expression is used. The NGInfo itself goes in Tag.
            foreach (NGInfo item in selectInfo.ngList.itemlist)
            {
                System.Windows.Forms.ListViewItem subitem = null;
                switch (item.ngType)
                {
                    case NGInfoType.id:
                        subitem = this.lstNGList.Items.Add("id");
                        break;
                    case NGInfoType.comment:
                        subitem = this.lstNGList.Items.Add("comment");
                        break;
                }
                subitem.SubItems.Add(item.text);
                if (item.isRegExp == true)
                {
                    subitem.SubItems.Add("使用");
                }
                else
                {
                    subitem.SubItems.Add("未使用");
                }
                subitem.Tag = item;
            }

            //シェア版レベル4以下の解除開始日チェック
            if (ShareCodeUtils.isShareLevel6(tcControl.optionInfo) == true)
            {
                // Shows the stored penalty-out flag only at share level 6. Otherwise the box is
                // disabled and keeps its designer default.
                chkPenaltyOut.Checked = selectInfo.isPenaltyOutUsed;
                chkPenaltyOut.Enabled = true;
            }
            else
            {
                chkPenaltyOut.Enabled = false;
            }

            // Runs last because it reads selectInfo, which was assigned at the top of this method.
            setGraphOption();
        }

        /// <summary>
        /// グラフオプション情報の設定
        /// </summary>
        private void setGraphOption()
        {
            // Uses the favorite's own graph settings when present, otherwise the global defaults.
            // Saving at share level 5 creates the favorite's own settings.
            if (this.selectInfo.graphViewOption != null)
            {
                //グラフビューオプション情報
                this.cmbCommentGraphColor.Text = selectInfo.graphViewOption.commentGraphColor;
                this.chkTimeLineView.Checked = selectInfo.graphViewOption.isTimeLine;
                this.cmbTimeLineColor.Text = selectInfo.graphViewOption.timeLineColor;
                this.chkSumGraphView.Checked = selectInfo.graphViewOption.isSumGraph;
                this.cmbSumGraphColor.Text = selectInfo.graphViewOption.sumGraphColor;
            }
            else
            {
                //グラフビューオプション情報
                this.cmbCommentGraphColor.Text = tcControl.optionInfo.graphViewOption.commentGraphColor;
                this.chkTimeLineView.Checked = tcControl.optionInfo.graphViewOption.isTimeLine;
                this.cmbTimeLineColor.Text = tcControl.optionInfo.graphViewOption.timeLineColor;
                this.chkSumGraphView.Checked = tcControl.optionInfo.graphViewOption.isSumGraph;
                this.cmbSumGraphColor.Text = tcControl.optionInfo.graphViewOption.sumGraphColor;
            }

            //グラフビューの設定
            if (ShareCodeUtils.isShareLevel5(this.tcControl.optionInfo) == true)
            {
                // The graph controls are editable only at share level 5. Otherwise they show
                // values that BtnEditClick will not save unless its own level-5 check passes.
                this.cmbCommentGraphColor.Enabled = true;
                this.chkTimeLineView.Enabled = true;
                this.cmbTimeLineColor.Enabled = true;
                this.chkSumGraphView.Enabled = true;
                this.cmbSumGraphColor.Enabled = true;
            }
            else
            {
                this.cmbCommentGraphColor.Enabled = false;
                this.chkTimeLineView.Enabled = false;
                this.cmbTimeLineColor.Enabled = false;
                this.chkSumGraphView.Enabled = false;
                this.cmbSumGraphColor.Enabled = false;
            }
        }

        /// <summary>
        /// DVDトラック情報のコピー
        /// </summary>
        /// <param name="favorInfo">お気に入り情報</param>
        private void DVDTrackInfoCopy(FavoriteInfo favorInfo)
        {
            // Cleared first, so calling this again replaces the tracks rather than appending to
            // them.
            trackList.Clear();
            {
                TrackInfo orgInfo;
                TrackInfo newInfo;

                // The null test in the loop condition treats a missing track list as empty.
                for (int i = 0; ((favorInfo.playMediaInfo.trackList != null) && (i < favorInfo.playMediaInfo.trackList.Count)); i++)
                {
                    orgInfo = favorInfo.playMediaInfo.trackList[i];
                    newInfo = new TrackInfo();

                    // A separate TrackInfo per track keeps the favorite's own tracks untouched
                    // until TrackInfoCopy at save.
                    newInfo.copy(orgInfo);
                    trackList.Add(newInfo);
                }
            }
        }

        /// <summary>
        /// 編集イベント
        /// </summary>
        void BtnEditClick(object vsender, EventArgs e)
        {
            // validate returns null when every check passes, otherwise the first failing message.
            String msg = validate();
            if (msg != null)
            {
                MessageDlgUtil.ShowErrorMessage(this, msg);
                // btnEdit has DialogResult OK, which would close the dialog. Setting None keeps it
                // open so the user can correct the input.
                this.DialogResult = DialogResult.None;
                return;
            }

            if (MessageDlgUtil.ShowConfirmMessage(this, "お気に入りを変更してよろしいですか？", "お気に入りの変更") == DialogResult.Yes)
            {
                this.selectInfo.favoriteName = txtName.Text;
                if (selectInfo.menuItem != null)
                {
                    // Keeps the favorite's menu entry in step with the new name.
                    this.selectInfo.menuItem.Text = this.txtName.Text;
                }

                // The media type is forced to DVD and the drive is taken from the combo box. The
                // working track copies are then handed to the favorite.
                this.selectInfo.playMediaInfo.mediaType = PlayerMediaType.DVD;
                this.selectInfo.playMediaInfo.DVDDrive = this.cmbDrive.Text;
                selectInfo.TrackInfoCopy(this.trackList);

                // Rebuilt from the list view, so the order set with the up and down buttons
                // becomes the saved order.
                this.selectInfo.portalList.Clear();
                foreach (System.Windows.Forms.ListViewItem item in listUrl.Items)
                {
                    CommentUrlInfo portalInfo = (CommentUrlInfo)item.Tag;
                    // Every entry gets the same count, 1 to 99999 per the up-down control's range.
                    portalInfo.commentCount = (int)updownCommentCount.Value;
                    this.selectInfo.portalList.Add(portalInfo);
                }

                this.selectInfo.commentColor = cmbColor.Text;
                this.selectInfo.commentShadow = chkCommentShadow.Checked;

                //NG情報
                this.selectInfo.ngList.itemlist.Clear();
                // Rebuilt from the NG list tags, so additions, edits and deletions made in this
                // dialog replace the old list.
                foreach (System.Windows.Forms.ListViewItem item in lstNGList.Items)
                {
                    NGInfo ngInfo = (NGInfo)item.Tag;
                    this.selectInfo.ngList.itemlist.Add(ngInfo);
                }

                //シェア版レベル4以下の解除開始日チェック
                if (ShareCodeUtils.isShareLevel6(tcControl.optionInfo, this.orderStartDate) == true)
                {
                    // Written only when the level-6 check with the start date passes; otherwise
                    // the stored flag is left as it was.
                    this.selectInfo.isPenaltyOutUsed = chkPenaltyOut.Checked;
                }

                //シェア版レベル4以下の解除開始日チェック
                if (ShareCodeUtils.isShareLevel5(tcControl.optionInfo, this.orderStartDate) == true)
                {
                    if (this.selectInfo.graphViewOption == null)
                    {
                        // Created when the favorite still relied on the global defaults, so the
                        // values below have an object to go into.
                        this.selectInfo.graphViewOption = new DalvoDex.player.data.GraphViewOption();
                    }
                    //グラフビューオプション情報
                    this.selectInfo.graphViewOption.commentGraphColor = cmbCommentGraphColor.Text;
                    this.selectInfo.graphViewOption.isTimeLine = chkTimeLineView.Checked;
                    this.selectInfo.graphViewOption.timeLineColor = cmbTimeLineColor.Text;
                    this.selectInfo.graphViewOption.isSumGraph = chkSumGraphView.Checked;
                    this.selectInfo.graphViewOption.sumGraphColor = cmbSumGraphColor.Text;
                }
            }
            else
            {
                // Answering No keeps the dialog open with nothing written.
                this.DialogResult = DialogResult.None;
                return;
            }
        }

        /// <summary>
        /// 入力チェック
        /// </summary>
        /// <returns></returns>
        private String validate()
        {
            // A name of only spaces, such as "  ", trims to length 0 and is rejected.
            if (this.txtName.Text == null ||
                this.txtName.Text.Trim().Length == 0)
            {
                return "お気に入り名を設定してください。";
            }

            // The uniqueness scope depends on the constructor: the parent folder when one was
            // given, otherwise the root favoriteList.
            if (this.folderInfo != null)
            {
                //フォルダ下のチェック
                if (this.folderInfo.isNameCheck(this.txtName.Text, this.selectInfo) == true)
                {
                    return "既にある名称のフォルダもしくはお気に入りの名称に変更できません。";
                }
            }
            else
            {
                //ルートのチェック
                if (this.favoriteList.isNameCheck(this.txtName.Text, this.selectInfo) == true)
                {
                    return "既にある名称のフォルダもしくはお気に入りの名称に変更できません。";
                }
            }

            // SelectedIndex is -1 when no drive letter from D to Z is selected.
            if (cmbDrive.SelectedIndex == -1)
            {
                return "DVDドライブを設定してください。";
            }

            if (listUrl.Items.Count == 0)
            {
                return "コメントURLを設定してください。";
            }

            //コメントURLの重複チェック
            if (UrlUtils.isUrlDuplicate(listUrl) == true)
            {
                return "コメントURL、実況履歴、コメントファイルの重複指定があります。";
            }

            return null;
        }

        /// <summary>
        /// DVDのコメント設定
        /// </summary>
        void BtnDVDCommentSetClick(object sender, EventArgs e)
        {
            // The dialog receives the working copy, not the favorite's own tracks. setDVDTrackList
            // is called only when it returns OK.
            DVDDlg dlg = new DVDDlg(this.trackList);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                dlg.setDVDTrackList();
            }
        }

        /// <summary>
        /// ドライブ変更イベント
        /// </summary>
        void CmbDriveSelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns early when no favorite has been assigned yet.
            if (this.selectInfo == null)
            {
                return;
            }

            // Only DVD favorites have track URLs to rewrite.
            if (this.selectInfo.playMediaInfo.mediaType != PlayerMediaType.DVD)
            {
                return;
            }

            if (this.cmbDrive.Text != this.dvdDrive)
            {
                for (int i = 0; i < trackList.Count; i++)
                {
                    String sourceUrl = trackList[i].SourceURL;
                    String strFrom = "wmpdvd://" + this.dvdDrive;
                    String strTo = "wmpdvd://" + this.cmbDrive.Text;
                    sourceUrl = sourceUrl.Replace(strFrom, strTo);
                    strFrom = this.dvdDrive + @":\";
                    strTo = this.cmbDrive.Text + @":\";
                    sourceUrl = sourceUrl.Replace(strFrom, strTo);
                    trackList[i].SourceURL = sourceUrl;
                }

                // Later changes then replace from this letter. Without this, a second change would
                // search for the original letter and miss.
                this.dvdDrive = this.cmbDrive.Text;

            }
        }

        /// <summary>
        /// 追加ボタンのクリックイベント
        /// </summary>
        void btnAdd_Click(object vsender, EventArgs e)
        {
            // The new entry is appended at the end of the list, and its CommentUrlInfo goes in Tag
            // for BtnEditClick to collect.
            CommentUrlDlg dlg = new CommentUrlDlg(tcControl.optionInfo, tcControl.iniFileInfo, tcControl.realiveHistoryList);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CommentUrlInfo cmtInfo = dlg.commentUrlInfo;
                System.Windows.Forms.ListViewItem item =
                    listUrl.Items.Add(cmtInfo.commentUrl);
                if (cmtInfo.commentShiftList.Count == 0)
                {
                    item.SubItems.Add("指定なし");
                }
                else
                {
                    item.SubItems.Add(cmtInfo.commentShiftList.Count.ToString() + "個指定あり");
                }
                item.Tag = cmtInfo;
            }
        }

        /// <summary>
        /// 削除ボタンのクリックイベント
        /// </summary>
        void btnDel_Click(object vsender, EventArgs e)
        {
            // btnDel starts disabled and is enabled by listUrl_SelectedIndexChanged, but this
            // check still guards a click with nothing selected.
            if (listUrl.SelectedItems.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "削除するURLを選択してください。");
                return;
            }

            if (MessageDlgUtil.ShowConfirmMessage(this, "選択したURLを削除してもよろしいですか？", "URLの削除") == DialogResult.Yes)
            {
                // listUrl has MultiSelect off, so the first selected item is the only one.
                listUrl.Items.Remove(listUrl.SelectedItems[0]);
            }
        }

        /// <summary>
        /// ↑ボタンのクリックイベント
        /// </summary>
        void btnUp_Click(object vsender, EventArgs e)
        {
            if (listUrl.SelectedIndices.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "URLを選択してください。");
                return;
            }

            // With MultiSelect off there is at most one selected index.
            int index = listUrl.SelectedIndices[0];

            if (index == 0)
            {
                //リストの先頭であれば何もしない。
                return;
            }

            System.Windows.Forms.ListViewItem vitem = listUrl.Items[index];

            // Removing the item and reinserting it one slot earlier swaps it with its neighbour;
            // for example, index 2 moves to 1. Reselecting it lets repeated clicks keep moving it.
            listUrl.Items.RemoveAt(index);
            listUrl.Items.Insert(index - 1, vitem);
            vitem.Selected = true;
        }

        /// <summary>
        /// ↓ボタンのクリックイベント
        /// </summary>
        void btnDown_Click(object vsender, EventArgs e)
        {
            if (listUrl.SelectedIndices.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "URLを選択してください。");
                return;
            }

            int index = listUrl.SelectedIndices[0];

            // The last item cannot move down, for example index 4 in a five-item list.
            if (index == listUrl.Items.Count - 1)
            {
                //リストの最後であれば何もしない。
                return;
            }

            System.Windows.Forms.ListViewItem vitem = listUrl.Items[index];

            listUrl.Items.RemoveAt(index);
            // Reinserting one slot later swaps the item with the next one, and the item is then
            // selected again.
            listUrl.Items.Insert(index + 1, vitem);
            vitem.Selected = true;
        }

        void listUrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The edit and delete buttons are enabled only while an item is selected.
            if (this.listUrl.SelectedItems.Count > 0)
            {
                this.btnUrlEdit.Enabled = true;
                this.btnDel.Enabled = true;
            }
            else
            {
                this.btnUrlEdit.Enabled = false;
                this.btnDel.Enabled = false;
            }
        }

        private void btnUrlEdit_Click(object sender, EventArgs e)
        {
            if (listUrl.SelectedItems.Count > 0)
            {
                System.Windows.Forms.ListViewItem vitem = listUrl.SelectedItems[0];
                
                CommentUrlInfo info = (CommentUrlInfo)vitem.Tag;

                CommentUrlDlg dlg = new CommentUrlDlg(info, tcControl.optionInfo, tcControl.iniFileInfo, tcControl.realiveHistoryList);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    info = dlg.commentUrlInfo;
                    // Sub-items are cleared and rebuilt, so the shift column is not added a second
                    // time.
                    vitem.SubItems.Clear();

                    vitem.Text = info.commentUrl;
                    if (info.commentShiftList.Count == 0)
                    {
                        vitem.SubItems.Add("指定なし");
                    }
                    else
                    {
                        vitem.SubItems.Add(info.commentShiftList.Count.ToString() + "個指定あり");
                    }
                    vitem.Tag = info;
                }
            }
        }

        /// <summary>
        /// NG情報の追加クリックイベント
        /// </summary>
        private void btnNGAdd_Click(object sender, EventArgs e)
        {
            // On OK, a row is added for the dialog's ngInfo in the same three-column layout
            // setFavoriteInfo uses.
            NGBox dlg = new NGBox(this.lstNGList);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                System.Windows.Forms.ListViewItem item = null;

                switch (dlg.ngInfo.ngType)
                {
                    case NGInfoType.id:
                        item = this.lstNGList.Items.Add("id");
                        break;
                    case NGInfoType.comment:
                        item = this.lstNGList.Items.Add("comment");
                        break;
                }
                item.SubItems.Add(dlg.ngInfo.text);
                if (dlg.ngInfo.isRegExp == true)
                {
                    item.SubItems.Add("使用");
                }
                else
                {
                    item.SubItems.Add("未使用");
                }
                item.Tag = dlg.ngInfo;
            }
        }

        /// <summary>
        /// NG情報の編集クリックイベント
        /// </summary>
        private void btnNGEdit_Click(object sender, EventArgs e)
        {
            if (this.lstNGList.SelectedItems.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "編集するNG情報を設定してください。", this.Text);
                return;
            }

            // Unlike listUrl, lstNGList allows several selected rows, but editing needs exactly
            // one.
            if (this.lstNGList.SelectedItems.Count > 1)
            {
                MessageDlgUtil.ShowErrorMessage(this, "編集するNG情報を一つだけ選択してください。", this.Text);
                return;
            }

            System.Windows.Forms.ListViewItem item = this.lstNGList.SelectedItems[0];
            NGInfo ngInfo = (NGInfo)item.Tag;

            NGBox dlg = new NGBox(this.lstNGList, ngInfo);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Sub-items are cleared and rebuilt, and the first column label is reset from the
                // possibly changed NG type.
                item.SubItems.Clear();
                switch (dlg.ngInfo.ngType)
                {
                    case NGInfoType.id:
                        item.Text = "id";
                        break;
                    case NGInfoType.comment:
                        item.Text = "comment";
                        break;
                }
                item.SubItems.Add(dlg.ngInfo.text);
                if (dlg.ngInfo.isRegExp == true)
                {
                    item.SubItems.Add("使用");
                }
                else
                {
                    item.SubItems.Add("未使用");
                }
                item.Tag = dlg.ngInfo;
            }
        }

        /// <summary>
        /// NG情報の削除クリックイベント
        /// </summary>
        private void btnNGDelete_Click(object sender, EventArgs e)
        {
            if (this.lstNGList.SelectedItems.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "削除するNG情報を設定してください。", this.Text);
                return;
            }

            // The count is taken before the loop because each removal shrinks SelectedItems. For
            // example, with three rows selected, three passes each remove the current first
            // selected row.
            int selectCount = this.lstNGList.SelectedItems.Count;
            for (int i = 0; i < selectCount; i++)
            {
                System.Windows.Forms.ListViewItem item = this.lstNGList.SelectedItems[0];
                this.lstNGList.Items.Remove(item);
            }
            // Only the list view changes here. The favorite's ngList changes only when
            // BtnEditClick saves.
            MessageDlgUtil.ShowInfoMessage("選択したNG情報を削除しました。", this.Text);
        }

    }
}
