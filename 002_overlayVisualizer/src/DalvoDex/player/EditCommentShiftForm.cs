/*
 * Lets the user edit the comment shift rules and the comment post-time range for each comment
 * source of the current portal. Picking a source in the media combo loads its commentShiftList
 * into the list view and the input controls. Add, edit and delete change three things in step: the
 * list view rows, the source's commentShiftList, and the portal that owns the source. Each of
 * these also calls mainForm.changeCommentShift. The post-time range is written only to the
 * selected CommentUrlInfo. The save-favorite button also has MainForm persist the favorite list to
 * file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalvoDex.player.core;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    public partial class EditCommentShiftForm : Form
    {
        /// <summary>
        /// Text shown in the list view's operation column for noShift entries; the other verb
        /// constants below serve the other three CommentShiftMode values.
        /// </summary>
        private const string verb_noshift = "シフトしない";

        private const string verb_prevshift = "前にシフトする";

        private const string verb_backshift = "後ろにシフトする";

        private const string verb_settime = "指定時刻に表示する";

        /// <summary>
        /// Owning main window: supplies currentFavorInfo and favoriteList, and is notified through
        /// changeCommentShift whenever a shift entry is added, edited or deleted.
        /// </summary>
        public MainForm mainForm
        {
            get;
            set;
        }

        /// <summary>
        /// Either a ComplexPortal, whose urlList holds several comment sources each backed by its
        /// own sub-portal, or a single MoviePortal with one commentUrlInfo.
        /// </summary>
        public MoviePortal portal
        {
            get;
            set;
        }

        /// <summary>
        /// Comment source chosen in cmbCommentMedia; null until a valid selection is made. Every
        /// list and range operation reads or writes its commentShiftList and post range.
        /// </summary>
        private CommentUrlInfo modifyUrlInfo;

        /// <summary>
        /// Shift entry selected in the list view, or null when nothing is selected. The edit path
        /// replaces this object, and validation lets it keep its own start position.
        /// </summary>
        private CommentShiftInfo modifyShiftInfo;

        public EditCommentShiftForm(MainForm mainForm, MoviePortal portal)
        {
            InitializeComponent();
            this.mainForm = mainForm;
            this.portal = portal;
            // The favorite button only makes sense when the main form has a favorite loaded, so it
            // is hidden otherwise.
            if (mainForm.currentFavorInfo != null)
            {
                btnSaveFavorite.Visible = true;
            }
            else
            {
                btnSaveFavorite.Visible = false;
            }
            modifyShiftInfo = null;
            modifyUrlInfo = null;
            if(mainForm.currentFavorInfo == null)
            {
                btnSaveFavorite.Visible = false;
            }
            // The combo is filled first. Passing null next disables every editing control until
            // the user picks a source.
            setUrlInfoList();
            setCommentShiftForm(null);
        }

        /// <summary>
        /// Adds one combo entry per comment source: the URL, the relive name, or the local file
        /// path, depending on its media type. cmbCommentMedia_SelectedIndexChanged uses the combo
        /// index directly as an index into urlList, so the items must follow urlList order.
        /// </summary>
        public void setUrlInfoList()
        {
            cmbCommentMedia.Items.Clear();
            if (portal is ComplexPortal)
            {
                ComplexPortal complexPortal = (ComplexPortal)portal;
                foreach (CommentUrlInfo commentUrlInfo in complexPortal.urlList)
                {
                    switch (commentUrlInfo.commentMediaType)
                    {
                        case CommentMediaType.commentUrl:
                            cmbCommentMedia.Items.Add(commentUrlInfo.commentUrl);
                            break;
                        case CommentMediaType.realiveHistory:
                            cmbCommentMedia.Items.Add(commentUrlInfo.realiveHistory.realiveInfo.RealiveName);
                            break;
                        case CommentMediaType.localFile:
                            cmbCommentMedia.Items.Add(commentUrlInfo.commentFilePath);
                            break;
                    }
                }
            }
            else
            {
                // A plain portal has a single source, so the combo ends with at most one entry at
                // index 0.
                switch (portal.commentUrlInfo.commentMediaType)
                {
                    case CommentMediaType.commentUrl:
                        cmbCommentMedia.Items.Add(portal.commentUrlInfo.commentUrl);
                        break;
                    case CommentMediaType.realiveHistory:
                        cmbCommentMedia.Items.Add(portal.commentUrlInfo.realiveHistory.realiveInfo.RealiveName);
                        break;
                    case CommentMediaType.localFile:
                        cmbCommentMedia.Items.Add(portal.commentUrlInfo.commentFilePath);
                        break;
                }
            }
        }

        /// <summary>
        /// The form has no control box, so this button is the normal way out. The main form's
        /// reference is cleared before closing.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.mainForm.commentShiftForm = null;
            Close();
        }

        /// <summary>
        /// Turns the combo index back into a CommentUrlInfo. For a ComplexPortal, index 2 means
        /// urlList[2]. For a plain portal, only index 0 matches. If nothing matches, modifyUrlInfo
        /// stays null and the form keeps its previous state.
        /// </summary>
        private void cmbCommentMedia_SelectedIndexChanged(object sender, EventArgs e)
        {
            modifyUrlInfo = null;
            if (portal is ComplexPortal)
            {
                ComplexPortal complexPortal = (ComplexPortal)portal;
                if (cmbCommentMedia.SelectedIndex < complexPortal.urlList.Count)
                {
                    modifyUrlInfo = complexPortal.urlList[cmbCommentMedia.SelectedIndex];
                }
            }
            else if (cmbCommentMedia.SelectedIndex == 0)
            {
                modifyUrlInfo = portal.commentUrlInfo;
            }
            if (modifyUrlInfo != null)
            {
                setCommentShiftForm(modifyUrlInfo);
            }
        }

        /// <summary>
        /// With a source, this enables the shift inputs and clears them, sets up the post-range
        /// group, and rebuilds the list from commentShiftList. With null, it disables every editing
        /// control instead. Add, Edit and Delete start disabled: the verb combo and list selection
        /// handlers turn them on later.
        /// </summary>
        private void setCommentShiftForm(CommentUrlInfo commentUrlInfo)
        {
            if (commentUrlInfo != null)
            {
                if (mainForm.currentFavorInfo != null)
                {
                    btnSaveFavorite.Enabled = true;
                }

                grpSetCommentShift.Enabled = true;

                btnAdd.Enabled = false;
                btnEdit.Enabled = false;
                btnDel.Enabled = false;
                btnUp.Enabled = true;
                btnDown.Enabled = true;

                // Resetting cmbVerb to -1 fires cmbVerb_SelectedIndexChanged, which disables Add
                // and the shift value box.
                numViewPos.Value = 0;
                numShiftValue.Value = 0;
                cmbVerb.SelectedIndex = -1;
                // Only URL sources can carry a post-time range. If such a source has no range set,
                // the two number boxes keep whatever values they held before.
                if (commentUrlInfo.commentMediaType == CommentMediaType.commentUrl)
                {
                    grpPostCommentRange.Enabled = true;
                    chkPostTimeRange.Checked = commentUrlInfo.isPostCommentRange;
                    if (commentUrlInfo.isPostCommentRange)
                    {
                        numStartPostTime.Value = commentUrlInfo.postCommentRange.startTime;
                        numEndPostTime.Value = commentUrlInfo.postCommentRange.endTime;
                    }
                }
                else if (commentUrlInfo.commentMediaType == CommentMediaType.realiveHistory)
                {
                    grpPostCommentRange.Enabled = false;
                    chkPostTimeRange.Checked = false;
                    numStartPostTime.Value = 0;
                    numEndPostTime.Value = 0;
                }
                else if (commentUrlInfo.commentMediaType == CommentMediaType.localFile)
                {
                    grpPostCommentRange.Enabled = false;
                    chkPostTimeRange.Checked = false;
                    numStartPostTime.Value = 0;
                    numEndPostTime.Value = 0;
                }


                // The list view is rebuilt in commentShiftList order. Row index and list index
                // must match, because Edit, Up and Down use the selected row index on
                // commentShiftList.
                lstCommentShift.Items.Clear();
                foreach (CommentShiftInfo commentShiftInfo in commentUrlInfo.commentShiftList)
                {
                    this.addCommentShiftInfoList(commentShiftInfo);
                }
                return;
            }
            if (mainForm.currentFavorInfo != null)
            {
                btnSaveFavorite.Enabled = false;
            }
            grpSetCommentShift.Enabled = false;
            btnAdd.Enabled = false;
            btnEdit.Enabled = false;
            btnDel.Enabled = false;
            btnUp.Enabled = false;
            btnDown.Enabled = false;
            grpPostCommentRange.Enabled = false;
        }

        /// <summary>
        /// Appends one row. Column 1 is targetPosition and column 2 is the verb text. Column 3 is
        /// the shift amount for prev/back shifts, viewPos for setTime, and empty for noShift. The
        /// entry object is kept in Tag so Delete, Up and Down can recover it by reference.
        /// </summary>
        private void addCommentShiftInfoList(CommentShiftInfo commentShiftInfo)
        {
            ListViewItem listViewItem = lstCommentShift.Items.Add(commentShiftInfo.targetPosition.ToString());
            switch (commentShiftInfo.mode)
            {
                case CommentShiftMode.noShift:
                    {
                        listViewItem.SubItems.Add(verb_noshift);
                        break;
                    }
                case CommentShiftMode.prevShift:
                    {
                        listViewItem.SubItems.Add(verb_prevshift);
                        listViewItem.SubItems.Add(commentShiftInfo.shift.ToString());
                        break;
                    }
                case CommentShiftMode.backShift:
                    {
                        listViewItem.SubItems.Add(verb_backshift);
                        listViewItem.SubItems.Add(commentShiftInfo.shift.ToString());
                        break;
                    }
                case CommentShiftMode.setTime:
                    {
                        listViewItem.SubItems.Add(verb_settime);
                        listViewItem.SubItems.Add(commentShiftInfo.viewPos.ToString());
                        break;
                    }
            }
            listViewItem.Tag = commentShiftInfo;
        }

        /// <summary>
        /// Add is enabled only once a verb is chosen. The new entry goes into the list view, the
        /// source's commentShiftList and the owning portal, in that order. Then the main form is
        /// notified and the inputs are cleared.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (validateCommentShift(0))
            {
                CommentShiftInfo tmpCommentShiftInfo = new CommentShiftInfo();
                setCommentShiftInfo(tmpCommentShiftInfo);
                addCommentShiftInfoList(tmpCommentShiftInfo);
                if (modifyUrlInfo != null)
                {
                    modifyUrlInfo.commentShiftList.Add(tmpCommentShiftInfo);
                    // A ComplexPortal routes the change to the sub-portal that getPortal returns
                    // for the selected source. A plain portal takes it directly.
                    if (portal is ComplexPortal)
                    {
                        ComplexPortal complexPortal = (ComplexPortal)portal;
                        MoviePortal moviePortal = complexPortal.getPortal(modifyUrlInfo);
                        moviePortal.addCommentShift(tmpCommentShiftInfo);
                    }
                    else
                    {
                        portal.addCommentShift(tmpCommentShiftInfo);
                    }
                    this.mainForm.changeCommentShift();
                }
                this.clearCommentShiftView();
            }
        }

        /// <summary>
        /// Replaces the selected entry with a new object instead of mutating it, so the portal can
        /// be given both the old entry (modifyShiftInfo) and the new one.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (this.modifyShiftInfo == null)
            {
                return;
            }

            if (validateCommentShift(1))
            {
                CommentShiftInfo tmpCommentShiftInfo = new CommentShiftInfo();
                int selectionIndex = this.lstCommentShift.SelectedIndices[0];
                // The new object is stored at the selected row's index before it is filled in.
                // This works because commentShiftList holds the reference, and the row index
                // matches the list index.
                modifyUrlInfo.commentShiftList[selectionIndex] = tmpCommentShiftInfo;
                setCommentShiftInfo(tmpCommentShiftInfo);
                modifyCommentShiftInfoList(tmpCommentShiftInfo);
                if (portal is ComplexPortal)
                {
                    ComplexPortal complexPortal = (ComplexPortal)this.portal;
                    MoviePortal moviePortal = complexPortal.getPortal(modifyUrlInfo);
                    moviePortal.modifyCommentShift(modifyShiftInfo, tmpCommentShiftInfo);
                }
                else
                {
                    portal.modifyCommentShift(modifyShiftInfo, tmpCommentShiftInfo);
                }
                this.mainForm.changeCommentShift();
                this.clearCommentShiftView();
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected entry by reference from the list view,
        /// commentShiftList and the owning portal, and notifies the main form.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            if (this.lstCommentShift.SelectedItems.Count != 0)
            {
                if (MessageDlgUtil.ShowConfirmInfoMessage(this, "指定したコメントシフトを削除してもよろしいですか？", this.Text) == DialogResult.Yes)
                {
                    ListViewItem listViewItem = this.lstCommentShift.SelectedItems[0];
                    CommentShiftInfo tmpCommentShiftInfo = (CommentShiftInfo)listViewItem.Tag;
                    this.lstCommentShift.Items.Remove(listViewItem);
                    modifyUrlInfo.commentShiftList.Remove(tmpCommentShiftInfo);
                    if (portal is ComplexPortal)
                    {
                        ComplexPortal complexPortal = (ComplexPortal)this.portal;
                        MoviePortal moviePortal = complexPortal.getPortal(modifyUrlInfo);
                        moviePortal.removeCommentShift(tmpCommentShiftInfo);
                    }
                    else
                    {
                        portal.removeCommentShift(tmpCommentShiftInfo);
                    }
                    this.mainForm.changeCommentShift();
                    MessageDlgUtil.ShowInfoMessage("指定したコメントシフトを削除しました。", this.Text);
                    this.clearCommentShiftView();
                }
            }
        }

        /// <summary>
        /// Moves the selected entry one row up in both the list view and commentShiftList, at the
        /// same indices, so they stay in sync. Example: with the selection at index 2, the row and
        /// list entry are removed at 2 and reinserted at 1. Index 0 is left unchanged.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (lstCommentShift.SelectedIndices.Count == 0)
            {
                MessageBox.Show(this, "コメントシフト情報を選択してください。");
                return;
            }
            int selectionIndex = lstCommentShift.SelectedIndices[0];
            if (selectionIndex != 0)
            {
                ListViewItem listViewItem = lstCommentShift.Items[selectionIndex];
                CommentShiftInfo tmpCommentShiftInfo = (CommentShiftInfo)listViewItem.Tag;
                lstCommentShift.Items.RemoveAt(selectionIndex);
                lstCommentShift.Items.Insert(selectionIndex - 1, listViewItem);
                modifyUrlInfo.commentShiftList.RemoveAt(selectionIndex);
                modifyUrlInfo.commentShiftList.Insert(selectionIndex - 1, tmpCommentShiftInfo);
                // Reselecting the moved row fires the selection handler, which reloads
                // modifyShiftInfo and the inputs from it.
                listViewItem.Selected = true;
            }
        }

        /// <summary>
        /// Mirror of btnUp_Click. The last row cannot move down, so nothing happens when the
        /// selection is at Items.Count - 1.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            if (this.lstCommentShift.SelectedIndices.Count == 0)
            {
                MessageBox.Show(this, "コメントシフト情報を選択してください。");
                return;
            }
            int selectionIndex = lstCommentShift.SelectedIndices[0];
            if (selectionIndex != this.lstCommentShift.Items.Count - 1)
            {
                ListViewItem listViewItem = lstCommentShift.Items[selectionIndex];
                CommentShiftInfo tmpCommentShiftInfo = (CommentShiftInfo)listViewItem.Tag;
                lstCommentShift.Items.RemoveAt(selectionIndex);
                lstCommentShift.Items.Insert(selectionIndex + 1, listViewItem);
                modifyUrlInfo.commentShiftList.RemoveAt(selectionIndex);
                modifyUrlInfo.commentShiftList.Insert(selectionIndex + 1, tmpCommentShiftInfo);
                listViewItem.Selected = true;
            }
        }

        /// <summary>
        /// mode 0 checks a new entry and mode 1 checks an edit. Start positions must be unique
        /// within the source. Example: with entries at 10 and 30, adding 30 is rejected, but
        /// editing the 30 entry while keeping 30 passes, because mode 1 skips modifyShiftInfo.
        /// </summary>
        private bool validateCommentShift(int mode)
        {
            if (cmbVerb.SelectedIndex == -1)
            {
                MessageDlgUtil.ShowErrorMessage(this, "コメントシフトの動作を指定してください。", this.Text);
                return false;
            }
            if (numViewPos.Value < numViewPos.Minimum || numViewPos.Value > numViewPos.Maximum)
            {
                MessageDlgUtil.ShowErrorMessage(this, "コメントシフトの開始位置が不正です。", this.Text);
                return false;
            }
            // Dereferences modifyUrlInfo, which is set whenever the shift group is enabled through
            // a source selection.
            foreach (CommentShiftInfo commentShiftInfo in modifyUrlInfo.commentShiftList)
            {
                if (mode != 1 || commentShiftInfo != this.modifyShiftInfo)
                {
                    if (commentShiftInfo.targetPosition == numViewPos.Value)
                    {
                        MessageDlgUtil.ShowErrorMessage(this, "他のコメントシフトと開始位置が重複しています。", this.Text);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the inputs into the entry. Combo index 0 to 3 maps to noShift, prevShift,
        /// backShift and setTime. For setTime, the number box value goes into viewPos instead of
        /// shift. Fields that the chosen mode does not use keep the entry's defaults.
        /// </summary>
        private void setCommentShiftInfo(CommentShiftInfo commentShiftInfo)
        {
            commentShiftInfo.targetPosition = (int)numViewPos.Value;
            switch (cmbVerb.SelectedIndex)
            {
                case 0:
                    {
                        commentShiftInfo.mode = CommentShiftMode.noShift;
                        break;
                    }
                case 1:
                    {
                        commentShiftInfo.mode = CommentShiftMode.prevShift;
                        commentShiftInfo.shift = (int)numShiftValue.Value;
                        break;
                    }
                case 2:
                    {
                        commentShiftInfo.mode = CommentShiftMode.backShift;
                        commentShiftInfo.shift = (int)numShiftValue.Value;
                        break;
                    }
                case 3:
                    {
                        commentShiftInfo.mode = CommentShiftMode.setTime;
                        commentShiftInfo.viewPos = (int)numShiftValue.Value;
                        break;
                    }
            }
        }

        /// <summary>
        /// Called after each add, edit or delete. Clearing the selection fires the list handler,
        /// which disables Edit and Delete. Resetting the verb disables Add through the verb
        /// handler.
        /// </summary>
        private void clearCommentShiftView()
        {
            modifyShiftInfo = null;
            lstCommentShift.SelectedItems.Clear();
            numShiftValue.Value = 0;
            numViewPos.Value = 0;
            cmbVerb.SelectedIndex = -1;
        }

        /// <summary>
        /// Selecting a row enables Edit and Delete and loads that entry into the inputs. An empty
        /// selection only disables the two buttons and leaves modifyShiftInfo as it was.
        /// </summary>
        private void lstCommentShift_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstCommentShift.SelectedItems.Count != 0)
            {
                btnEdit.Enabled = true;
                btnDel.Enabled = true;
                ListViewItem listViewItem = lstCommentShift.SelectedItems[0];
                modifyShiftInfo = (CommentShiftInfo)listViewItem.Tag;
                setCommentShiftView(modifyShiftInfo);
                return;
            }
            btnEdit.Enabled = false;
            btnDel.Enabled = false;
        }

        /// <summary>
        /// Rewrites the selected row in place using the same column layout as
        /// addCommentShiftInfoList. SubItems.Clear also drops the first cell, so Text is set again
        /// right after it.
        /// </summary>
        private void modifyCommentShiftInfoList(CommentShiftInfo commentShiftInfo)
        {
            ListViewItem listViewItem = lstCommentShift.SelectedItems[0];
            listViewItem.SubItems.Clear();
            listViewItem.Text = commentShiftInfo.targetPosition.ToString();
            switch (commentShiftInfo.mode)
            {
                case CommentShiftMode.noShift:
                    {
                        listViewItem.SubItems.Add(verb_noshift);
                        break;
                    }
                case CommentShiftMode.prevShift:
                    {
                        listViewItem.SubItems.Add(verb_prevshift);
                        listViewItem.SubItems.Add(commentShiftInfo.shift.ToString());
                        break;
                    }
                case CommentShiftMode.backShift:
                    {
                        listViewItem.SubItems.Add(verb_backshift);
                        listViewItem.SubItems.Add(commentShiftInfo.shift.ToString());
                        break;
                    }
                case CommentShiftMode.setTime:
                    {
                        listViewItem.SubItems.Add(verb_settime);
                        listViewItem.SubItems.Add(commentShiftInfo.viewPos.ToString());
                        break;
                    }
            }
            listViewItem.Tag = commentShiftInfo;
        }

        /// <summary>
        /// Loads an entry into the inputs. Maximum is raised or lowered before Value is assigned:
        /// NumericUpDown throws when Value is set above Maximum. That is why a setTime viewPos up
        /// to 99999 needs the larger limit first.
        /// </summary>
        private void setCommentShiftView(CommentShiftInfo commentShiftInfo)
        {
            numViewPos.Value = commentShiftInfo.targetPosition;
            switch (commentShiftInfo.mode)
            {
                case CommentShiftMode.noShift:

                    // Changing SelectedIndex also fires cmbVerb_SelectedIndexChanged, which sets
                    // the same Enabled and Maximum values and enables Add.
                    cmbVerb.SelectedIndex = 0;
                    this.numShiftValue.Enabled = false;
                    this.numShiftValue.Value = 0;
                    break;

                case CommentShiftMode.prevShift:

                    cmbVerb.SelectedIndex = 1;
                    this.numShiftValue.Enabled = true;
                    this.numShiftValue.Maximum = 9999;
                    this.numShiftValue.Value = commentShiftInfo.shift;
                    break;

                case CommentShiftMode.backShift:

                    cmbVerb.SelectedIndex = 2;
                    numShiftValue.Enabled = true;
                    this.numShiftValue.Maximum = 9999;
                    this.numShiftValue.Value = commentShiftInfo.shift;
                    break;

                case CommentShiftMode.setTime:

                    cmbVerb.SelectedIndex = 3;
                    this.numShiftValue.Enabled = true;
                    this.numShiftValue.Maximum = 99999;
                    this.numShiftValue.Value = commentShiftInfo.viewPos;
                    break;
            }
        }

        /// <summary>
        /// Writes the post-time range to the selected source the same way btnPostSet_Click does. It
        /// then has the main form copy the shift settings into the current favorite and write the
        /// favorite list to file.
        /// </summary>
        private void btnSaveFavorite_Click(object sender, EventArgs e)
        {
            if (this.mainForm.currentFavorInfo != null)
            {
                if (modifyUrlInfo.commentMediaType == CommentMediaType.commentUrl)
                {
                    string resultMessage = this.validate();
                    if (resultMessage != null)
                    {
                        MessageDlgUtil.ShowErrorMessage(this, resultMessage, this.Text);
                        return;
                    }

                    // When the box is unchecked, only the flag is cleared. The stored start and
                    // end times stay on modifyUrlInfo.
                    modifyUrlInfo.isPostCommentRange = chkPostTimeRange.Checked;
                    if (chkPostTimeRange.Checked)
                    {
                        modifyUrlInfo.postCommentRange.startTime = (int)numStartPostTime.Value;
                        modifyUrlInfo.postCommentRange.endTime = (int)numEndPostTime.Value;
                    }
                }
                else
                {
                    modifyUrlInfo.isPostCommentRange = false;
                }
                mainForm.setCommentShiftCurrentFavoriteInfo();
                mainForm.favoriteList.saveToFile();
                MessageDlgUtil.ShowInfoMessage("お気に入りに保存しました。", this.Text) ;
            }
        }

        /// <summary>
        /// Returns an error message, or null when the range is usable. An enabled range needs start
        /// strictly below end: start 60 and end 60 is rejected, start 60 and end 61 passes.
        /// </summary>
        private string validate()
        {
            if (chkPostTimeRange.Checked)
            {
                if (numStartPostTime.Value >= numEndPostTime.Value)
                {
                    return "コメント投稿時刻の範囲設定に誤りがあります。";
                }
            }
            return null;
        }

        /// <summary>
        /// Enables Add once any verb is picked, and enables the value box only for verbs that use
        /// it. Shifts are capped at 9999 and an absolute display time at 99999. Lowering Maximum
        /// below the current Value makes NumericUpDown clamp it, so 50000 becomes 9999 when
        /// switching to a shift verb.
        /// </summary>
        private void cmbVerb_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (cmbVerb.SelectedIndex)
            {
                case -1:
                    btnAdd.Enabled = false;
                    numShiftValue.Enabled = false;
                    break;

                case 0:
                    btnAdd.Enabled = true;
                    numShiftValue.Enabled = false;
                    break;

                case 1:
                case 2:
                    btnAdd.Enabled = true;
                    numShiftValue.Enabled = true;
                    numShiftValue.Maximum = 9999;
                    break;

                case 3:
                    btnAdd.Enabled = true;
                    numShiftValue.Enabled = true;
                    numShiftValue.Maximum = 99999;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Both ends of the range can be edited only while the range checkbox is ticked.
        /// </summary>
        private void chkPostTimeRange_CheckedChanged(object sender, EventArgs e)
        {
            numStartPostTime.Enabled = chkPostTimeRange.Checked;
            numEndPostTime.Enabled = chkPostTimeRange.Checked;
        }

        /// <summary>
        /// Applies the post-time range to the selected source only, without saving a favorite.
        /// Non-URL sources always have their range flag cleared.
        /// </summary>
        private void btnPostSet_Click(object sender, EventArgs e)
        {
            if (modifyUrlInfo.commentMediaType == CommentMediaType.commentUrl)
            {
                string resultMessage = this.validate();
                if (resultMessage != null)
                {
                    MessageDlgUtil.ShowErrorMessage(this, resultMessage, this.Text);
                    return;
                }

                modifyUrlInfo.isPostCommentRange = chkPostTimeRange.Checked;
                if (chkPostTimeRange.Checked)
                {
                    modifyUrlInfo.postCommentRange.startTime = (int)numStartPostTime.Value;
                    modifyUrlInfo.postCommentRange.endTime = (int)numEndPostTime.Value;
                }
            }
            else
            {
                modifyUrlInfo.isPostCommentRange = false;
            }
        }
    }
}
