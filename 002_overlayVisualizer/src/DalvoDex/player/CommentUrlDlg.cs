/*
 * Runs a modal dialog that sets up one comment source for the player: a comment URL with an
 * optional posting-time range, a local comment file of a chosen format, or a saved live-comment
 * history. The same dialog keeps a list of comment shift rules, each of which moves or pins
 * comments from a target second onward. A list row's Tag holds its CommentShiftInfo, and the
 * editor controls above the list read and write that object. Nothing is written to commentUrlInfo
 * until OK passes validation. btnOk_Click then fills the chosen source's fields and rebuilds the
 * shift list in the rows' on-screen order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    /// <summary>
    /// The form is built in code by InitializeComponent and expects to be shown with ShowDialog. On
    /// success it ends with DialogResult.OK, and the caller reads commentUrlInfo, the shared
    /// iniFileInfo and historyList afterwards.
    /// </summary>
    public class CommentUrlDlg : System.Windows.Forms.Form
    {

        /// <summary>
        /// These labels fill the list's second column for each CommentShiftMode. The first three
        /// are also cmbVerb items 0 to 2, so their order must match the index switches in
        /// setCommentShiftView, setCommentShiftInfo and cmbVerb_SelectedIndexChanged.
        /// </summary>
        private const String verb_noshift = "シフトしない"; 
        private const String verb_prevshift = "前にシフトする"; 
        private const String verb_backshift = "後ろにシフトする"; 
        private const String verb_settime = "指定時刻に表示する"; 

        /// <summary>
        /// Stays null for a new entry until OK creates it. For an edit it is the caller's object
        /// and is updated in place.
        /// </summary>
        public CommentUrlInfo commentUrlInfo { get; set; }

        /// <summary>
        /// Holds the CommentShiftInfo taken from the selected row's Tag. It is null when no row is
        /// selected, and btnEdit_Click then does nothing.
        /// </summary>
        private CommentShiftInfo modifyShiftInfo;
        
        /// <summary>
        /// Holds the saved histories offered by SelectHistoryList. An empty or null list keeps the
        /// history option disabled in both constructors.
        /// </summary>
        public RealiveHistoryList historyList { get; private set; }
        /// <summary>
        /// Holds a clone of the chosen history, made in setDialogView or btnSelectHistory_Click.
        /// EditHistoryDlg works on this copy, and OK copies the reference into
        /// commentUrlInfo.realiveHistory.
        /// </summary>
        private RealiveHistory selectHistory;
        /// <summary>
        /// Set true after EditHistoryDlg returns OK and reset whenever a history is picked. While
        /// it is true, picking the same historyId again asks before the edits are thrown away.
        /// </summary>
        private bool isRealiveModify;

        /// <summary>
        /// Read for the overlay-enabled flag and the ShareCodeUtils check, both of which gate the
        /// live-history controls.
        /// </summary>
        public OptionInfo optionInfo { get; private set; }
        /// <summary>
        /// The same object the caller passed in. btnLocalFileSelect_Click writes the last used
        /// comment directory back to it.
        /// </summary>
        public IniFileInfo iniFileInfo { get; private set; }

        /// <summary>
        /// This container is only disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.ListView lstCommentShift;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown numShiftValue;
        private System.Windows.Forms.ComboBox cmbVerb;
        private System.Windows.Forms.NumericUpDown numViewPos;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpPostCommentRange;
        private System.Windows.Forms.CheckBox chkPostTimeRange;
        private System.Windows.Forms.NumericUpDown numStartPostTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numEndPostTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton radioCommentUrl;
        private System.Windows.Forms.RadioButton radioRealiveHistory;
        private System.Windows.Forms.TextBox txtRealiveHistory;
        private System.Windows.Forms.Button btnSelectHistory;
        private System.Windows.Forms.RadioButton radioLocalFile;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbLocalFileType;
        private System.Windows.Forms.TextBox txtLocalCommentFile;
        private System.Windows.Forms.Button btnLocalFileSelect;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnRealiveSet;
             
        /// <summary>
        /// Constructor for a new entry. The dialog opens in comment-URL mode, and commentUrlInfo is
        /// only created when OK is pressed.
        /// </summary>
        public CommentUrlDlg(OptionInfo optionInfo, IniFileInfo iniFileInfo, RealiveHistoryList historyList)
        {
            this.InitializeComponent();

            this.commentUrlInfo = null;
            this.modifyShiftInfo = null;
            // Checking the radio here fires radioCommentUrl_CheckedChanged, which is empty.
            this.radioCommentUrl.Checked = true;
            this.selectHistory = null;
            this.isRealiveModify = false;

            this.iniFileInfo = iniFileInfo;
            this.historyList = historyList;
            this.optionInfo = optionInfo;
            
            // The history radio and its Select button are enabled only when three things hold: the
            // ShareCodeUtils check passes, the overlay option is on, and at least one history
            // exists. In every other case all three history buttons are disabled.
            if (ShareCodeUtils.isShareLevel5(optionInfo) && optionInfo.overlayOption.isOverlayEnabled)
            {
                if (this.historyList != null && this.historyList.historyCount() > 0)
                {
                    this.radioRealiveHistory.Enabled = true;
                    this.btnSelectHistory.Enabled = true;

                    // selectHistory was set to null a few lines above, so in this constructor the
                    // Set button starts disabled.
                    if (this.selectHistory == null)
                    {
                        this.btnRealiveSet.Enabled = false;
                    }
                    else
                    {
                        this.btnRealiveSet.Enabled = true;
                    }
                }
                else
                {
                    this.radioRealiveHistory.Enabled = false;
                    this.btnSelectHistory.Enabled = false;
                    this.btnRealiveSet.Enabled = false;
                }
            }
            else
            {
                this.radioRealiveHistory.Enabled = false;
                this.btnSelectHistory.Enabled = false;
                this.btnRealiveSet.Enabled = false;
            }
        }

        /// <summary>
        /// Constructor for editing an existing entry. commentUrlInfo must not be null, because its
        /// media type is read right away. The field values are loaded into the controls by
        /// setDialogView.
        /// </summary>
        public CommentUrlDlg(CommentUrlInfo commentUrlInfo, OptionInfo optionInfo, IniFileInfo iniFileInfo, RealiveHistoryList historyList)
        {
            this.InitializeComponent();

            this.commentUrlInfo = commentUrlInfo;
            if (commentUrlInfo.commentMediaType == CommentMediaType.realiveHistory)
            {
                // This keeps the caller's history reference only for a moment. setDialogView
                // replaces it with a clone whenever realiveHistory is not null.
                this.selectHistory = commentUrlInfo.realiveHistory;
                this.isRealiveModify = false;
            }

            this.iniFileInfo = iniFileInfo;
            this.historyList = historyList;
            this.optionInfo = optionInfo;
            this.modifyShiftInfo = null;
            
            if (ShareCodeUtils.isShareLevel5(optionInfo) && optionInfo.overlayOption.isOverlayEnabled)
            {
                if (this.historyList != null && this.historyList.historyCount() > 0)
                {
                    this.radioRealiveHistory.Enabled = true;
                    this.btnSelectHistory.Enabled = true;

                    if (this.selectHistory == null)
                    {
                        this.btnRealiveSet.Enabled = false;
                    }
                    else
                    {
                        this.btnRealiveSet.Enabled = true;
                    }
                }
                else
                {
                    this.radioRealiveHistory.Enabled = false;
                    this.btnSelectHistory.Enabled = false;
                    this.btnRealiveSet.Enabled = false;
                }
            }
            else
            {
                this.radioRealiveHistory.Enabled = false;
                this.btnSelectHistory.Enabled = false;
                this.btnRealiveSet.Enabled = false;
            }
            // This must run after the enable logic above. For a saved history entry, setDialogView
            // turns the history radio back on even when the share check disabled it, so the
            // existing setting can still be shown and kept.
            this.setDialogView();
        }

        /// <summary>
        /// Copies commentUrlInfo into the controls for whichever media type it holds. It then
        /// refills the shift list from commentShiftList.
        /// </summary>
        private void setDialogView()
        {
            if (this.commentUrlInfo.commentMediaType == CommentMediaType.commentUrl)
            {
                this.radioCommentUrl.Checked = true;

                this.txtUrl.Text = this.commentUrlInfo.commentUrl;
                this.chkPostTimeRange.Checked = this.commentUrlInfo.isPostCommentRange;
                if (this.commentUrlInfo.isPostCommentRange)
                {
                    // A NumericUpDown throws ArgumentOutOfRangeException when Value is set outside
                    // Minimum..Maximum. Both range fields are limited to 0..99999 in
                    // InitializeComponent, so stored times must fall in that range.
                    this.numStartPostTime.Value = this.commentUrlInfo.postCommentRange.startTime;
                    this.numEndPostTime.Value = this.commentUrlInfo.postCommentRange.endTime;
                }
            }
            else if (this.commentUrlInfo.commentMediaType == CommentMediaType.realiveHistory)
            {
                this.radioRealiveHistory.Enabled = true;
                this.radioRealiveHistory.Checked = true;
                this.txtRealiveHistory.Enabled = true;
                // Unlike the constructors, this step checks only the overlay option and a
                // non-empty history list before enabling the Select and Set buttons.
                if (this.optionInfo.overlayOption.isOverlayEnabled && this.historyList != null && this.historyList.historyCount() > 0)
                {
                    this.btnSelectHistory.Enabled = true;
                    if (this.selectHistory == null)
                    {
                        this.btnRealiveSet.Enabled = false;
                    }
                    else
                    {
                        this.btnRealiveSet.Enabled = true;
                    }
                }
                else
                {
                    this.btnSelectHistory.Enabled = false;
                    this.btnRealiveSet.Enabled = false;
                }
                // A posting-time range applies only to the URL source. The group is greyed out and
                // unchecked here, and OK stores isPostCommentRange = false for this source.
                this.grpPostCommentRange.Enabled = false;
                this.chkPostTimeRange.Checked = false;
                
                if (this.commentUrlInfo.realiveHistory != null)
                {
                    this.selectHistory = this.commentUrlInfo.realiveHistory.clone();
                    this.txtRealiveHistory.Text = this.commentUrlInfo.realiveHistory.realiveInfo.RealiveName;
                }
            }
            else if (this.commentUrlInfo.commentMediaType == CommentMediaType.localFile)
            {
                this.radioLocalFile.Checked = true;

                this.txtLocalCommentFile.Text = this.commentUrlInfo.commentFilePath;
                // Each enum value maps to a combo index that follows the item order in
                // InitializeComponent, and btnOk_Click maps the index back the same way. Any other
                // file type leaves the combo at -1, so OK will ask the user to pick a type.
                switch (commentUrlInfo.commentFileType)
                {
                    case CommentFileType.nico:
                        this.cmbLocalFileType.SelectedIndex = 0;
                        break;
                    case CommentFileType.himawari:
                        this.cmbLocalFileType.SelectedIndex = 1;
                        break;
                    case CommentFileType.momo:
                        this.cmbLocalFileType.SelectedIndex = 2;
                        break;
                    case CommentFileType.nosub:
                        this.cmbLocalFileType.SelectedIndex = 3;
                        break;
                }
                this.grpPostCommentRange.Enabled = false;
                this.chkPostTimeRange.Checked = false;
            }

            // Each row's Tag is the same CommentShiftInfo object that sits in
            // commentUrlInfo.commentShiftList. The objects are not copied.
            this.lstCommentShift.Items.Clear();
            foreach (CommentShiftInfo bean in this.commentUrlInfo.commentShiftList)
            {
                this.addCommentShiftInfoList(bean);
            }
        }

        /// <summary>
        /// Adds one row to the end of the list. Column 1 holds the target second and column 2 the
        /// verb label. Column 3 holds shift for the two shift modes, viewPos for setTime, and stays
        /// blank for noShift.
        /// </summary>
        private void addCommentShiftInfoList(CommentShiftInfo commentShiftInfo)
        {            
            ListViewItem item = this.lstCommentShift.Items.Add(commentShiftInfo.targetPosition.ToString());
            
            switch (commentShiftInfo.mode)
            {
                case CommentShiftMode.noShift:
                        item.SubItems.Add(verb_noshift);
                    break;
                case CommentShiftMode.prevShift:
                        item.SubItems.Add(verb_prevshift);
                        item.SubItems.Add(commentShiftInfo.shift.ToString());
                    break;
                case CommentShiftMode.backShift:
                        item.SubItems.Add(verb_backshift);
                        item.SubItems.Add(commentShiftInfo.shift.ToString());
                    break;
                case CommentShiftMode.setTime:
                        item.SubItems.Add(verb_settime);
                        item.SubItems.Add(commentShiftInfo.viewPos.ToString());
                    break;
            }

            // btnOk_Click rebuilds the result from the Tags, so the Tag, not the displayed text,
            // is the value that gets saved.
            item.Tag = commentShiftInfo;
        }

        /// <summary>
        /// Loads a rule into the editor controls. Setting cmbVerb.SelectedIndex also fires
        /// cmbVerb_SelectedIndexChanged, which enables Add and sets the same Maximum again.
        /// </summary>
        private void setCommentShiftView(CommentShiftInfo commentShiftInfo)
        {
            this.numViewPos.Value = commentShiftInfo.targetPosition;
            switch (commentShiftInfo.mode)
            {
                case CommentShiftMode.noShift:
                    this.cmbVerb.SelectedIndex = 0;
                    this.numShiftValue.Enabled = false;
                    this.numShiftValue.Value = 0;
                    break;
                case CommentShiftMode.prevShift:
                    this.cmbVerb.SelectedIndex = 1;
                    this.numShiftValue.Enabled = true;
                    // Maximum is assigned before Value because a Value above the current Maximum
                    // would throw. For example, a saved setTime of 30000 needs the 99999 limit in
                    // place first, and a prevShift above 9999 cannot be shown.
                    this.numShiftValue.Maximum = 9999;
                    this.numShiftValue.Value = (decimal)commentShiftInfo.shift;
                    break;
                case CommentShiftMode.backShift:
                    this.cmbVerb.SelectedIndex = 2;
                    this.numShiftValue.Enabled = true;
                    this.numShiftValue.Maximum = 9999;
                    this.numShiftValue.Value = (decimal)commentShiftInfo.shift;
                    break;
                case CommentShiftMode.setTime:
                    this.cmbVerb.SelectedIndex = 3;
                    this.numShiftValue.Enabled = true;
                    this.numShiftValue.Maximum = 99999;
                    this.numShiftValue.Value = (decimal)commentShiftInfo.viewPos;
                    break;
            }
        }

        /// <summary>
        /// Keeps the editor consistent with the chosen verb. With no verb (-1), Add is disabled,
        /// and noShift needs no number. Lowering Maximum makes NumericUpDown clamp the current
        /// value, so switching from setTime at 50000 to a shift verb leaves 9999.
        /// </summary>
        private void cmbVerb_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            switch (this.cmbVerb.SelectedIndex)
            {
                case -1:
                    this.btnAdd.Enabled = false;
                    this.numShiftValue.Enabled = false;
                    break;
                case 0:
                    this.btnAdd.Enabled = true;
                    this.numShiftValue.Enabled = false;
                    break;
                case 1:
                case 2:
                    this.btnAdd.Enabled = true;
                    this.numShiftValue.Enabled = true;
                    this.numShiftValue.Maximum = 9999;
                    break;
                case 3:
                    this.btnAdd.Enabled = true;
                    this.numShiftValue.Enabled = true;
                    this.numShiftValue.Maximum = 99999;
                    break;
            }
        }

        /// <summary>
        /// Creates a new rule from the editor and appends it as the last row. Rows are applied in
        /// list order, so a new rule goes after all existing ones until it is moved with the arrow
        /// buttons.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            if (this.validateCommentShift())
            {
                CommentShiftInfo commentShiftInfo = new CommentShiftInfo();
                this.setCommentShiftInfo(commentShiftInfo);

                this.addCommentShiftInfoList(commentShiftInfo);
                // Clearing resets the verb to -1, which disables Add until a verb is chosen again.
                this.clearCommentShiftView();
            }
        }

        /// <summary>
        /// Writes the editor values into the given object, which can be a new rule or the Tag of
        /// the selected row. Only the field that belongs to the chosen mode is written, so
        /// switching a rule to noShift leaves its old shift and viewPos values in place. An index
        /// of -1 leaves mode unchanged.
        /// </summary>
        private void setCommentShiftInfo(CommentShiftInfo commentShiftInfo)
        {
            commentShiftInfo.targetPosition = (int)this.numViewPos.Value;
            switch (this.cmbVerb.SelectedIndex)
            {
                case 0:
                    commentShiftInfo.mode = CommentShiftMode.noShift;
                    break;
                case 1:
                    commentShiftInfo.mode = CommentShiftMode.prevShift;
                    commentShiftInfo.shift = (int)this.numShiftValue.Value;
                    break;
                case 2:
                    commentShiftInfo.mode = CommentShiftMode.backShift;
                    commentShiftInfo.shift = (int)this.numShiftValue.Value;
                    break;
                case 3:
                    commentShiftInfo.mode = CommentShiftMode.setTime;
                    commentShiftInfo.viewPos = (int)this.numShiftValue.Value;
                    break;
            }
        }

        /// <summary>
        /// Called only by btnAdd_Click. It shows an error and returns false when no verb is chosen
        /// or the target second is outside the control's own range.
        /// </summary>
        private bool validateCommentShift()
        {
            if (this.cmbVerb.SelectedIndex == -1) 
            {                
                MessageDlgUtil.ShowErrorMessage(this, "コメントシフトの動作を指定してください。", this.Text);
                return false;
            }

            if (this.numViewPos.Value < this.numViewPos.Minimum || 
                this.numViewPos.Value > this.numViewPos.Maximum) 
            {
                MessageDlgUtil.ShowErrorMessage(this, "コメントシフトの開始位置が不正です。", this.Text);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites the selected rule's object in place and then redraws its row. The row must
        /// still be selected when modifyCommentShiftInfoList runs, because that method reads
        /// SelectedItems[0]. For this reason the editor is cleared last.
        /// </summary>
        private void btnEdit_Click(object sender, System.EventArgs e)
        {
            if (this.modifyShiftInfo == null)
            {
                return;
            }

            this.setCommentShiftInfo(this.modifyShiftInfo);
            this.modifyCommentShiftInfoList(this.modifyShiftInfo);
            this.clearCommentShiftView();
        }

        /// <summary>
        /// Clearing the selection fires lstCommentShift_SelectedIndexChanged with nothing selected,
        /// which disables Edit and Delete. Setting the verb to -1 fires
        /// cmbVerb_SelectedIndexChanged, which disables Add and the value field.
        /// </summary>
        private void clearCommentShiftView()
        {
            this.modifyShiftInfo = null;
            this.lstCommentShift.SelectedItems.Clear();
            this.numShiftValue.Value = 0;
            this.numViewPos.Value = 0;
            this.cmbVerb.SelectedIndex = -1;
        }
        
        /// <summary>
        /// Redraws the selected row from the rule. SubItems.Clear empties every column, so Text is
        /// set again afterwards to put back the first column before the verb and value columns are
        /// added.
        /// </summary>
        private void modifyCommentShiftInfoList(CommentShiftInfo commentShiftInfo)
        {
            ListViewItem item = this.lstCommentShift.SelectedItems[0];

            item.SubItems.Clear();
            item.Text = commentShiftInfo.targetPosition.ToString();
            switch (commentShiftInfo.mode)
            {
                case CommentShiftMode.noShift:
                    item.SubItems.Add(verb_noshift);
                    break;
                case CommentShiftMode.prevShift:
                    item.SubItems.Add(verb_prevshift);
                    item.SubItems.Add(commentShiftInfo.shift.ToString());
                    break;
                case CommentShiftMode.backShift:
                    item.SubItems.Add(verb_backshift);
                    item.SubItems.Add(commentShiftInfo.shift.ToString());
                    break;
                case CommentShiftMode.setTime:
                    item.SubItems.Add(verb_settime);
                    item.SubItems.Add(commentShiftInfo.viewPos.ToString());
                    break;
            }

            item.Tag = commentShiftInfo;
        }

        /// <summary>
        /// Also fires while rows are removed or moved. With a row selected, its Tag becomes
        /// modifyShiftInfo and its values are loaded into the editor.
        /// </summary>
        private void lstCommentShift_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.lstCommentShift.SelectedItems.Count == 0)
            {
                this.btnEdit.Enabled = false;
                this.btnDel.Enabled = false;
                return;
            }

            this.btnEdit.Enabled = true;
            this.btnDel.Enabled = true;

            ListViewItem item = this.lstCommentShift.SelectedItems[0];
            this.modifyShiftInfo = (CommentShiftInfo)item.Tag;

            this.setCommentShiftView(this.modifyShiftInfo);
        }

        /// <summary>
        /// Removes only the list row after the user confirms. commentUrlInfo.commentShiftList
        /// changes only when OK rebuilds it from the remaining rows.
        /// </summary>
        private void btnDel_Click(object sender, System.EventArgs e)
        {
            if (this.lstCommentShift.SelectedItems.Count == 0)
            {
                return;
            }
            
            if (MessageDlgUtil.ShowConfirmInfoMessage(this, "指定したコメントシフトを削除してもよろしいですか？",  this.Text) == DialogResult.Yes)
            {
                ListViewItem item = this.lstCommentShift.SelectedItems[0];

                this.lstCommentShift.Items.Remove(item);

                MessageDlgUtil.ShowInfoMessage("指定したコメントシフトを削除しました。", this.Text);
                this.clearCommentShiftView();
            }
        }

        /// <summary>
        /// Validates the input for the selected source, then copies it into commentUrlInfo. btnOk
        /// has DialogResult.OK, so each failed check sets DialogResult to None to keep the dialog
        /// open with the user's input intact.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (this.radioCommentUrl.Checked)
            {
                if (this.txtUrl.Text == null || this.txtUrl.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "コメントURLを指定してください。");
                    // Without this reset, the button's own DialogResult.OK would close the dialog
                    // even though validation failed.
                    this.DialogResult = DialogResult.None;
                    return;
                }

                //ファイル名として使えなければNGとする
                if (!FileUtils.validateFileName(this.txtUrl.Text.Trim()))
                {
                    // The URL text must also pass FileUtils.validateFileName after trimming, as
                    // the comment above says.
                    MessageBox.Show(this, "コメントURLが正しくありません。");
                    this.DialogResult = DialogResult.None;
                    return;                
                }

                //コメント投稿時刻範囲にチェックがある場合
                if (this.chkPostTimeRange.Checked)
                {
                    // An empty or reversed range is rejected. For example, 100 to 100 and 200 to
                    // 150 both fail, while 100 to 101 passes.
                    if (this.numStartPostTime.Value >= this.numEndPostTime.Value)
                    {
                        MessageBox.Show(this, "コメント投稿時刻の範囲設定に誤りがあります。");
                        this.DialogResult = DialogResult.None;
                        return;                        
                    }
                }
            }
            else if (this.radioRealiveHistory.Checked)
            {
                // Set only by choosing a history, or by loading a saved history entry that has a
                // realiveHistory.
                if (this.selectHistory == null)
                {
                    MessageBox.Show(this, "実況履歴を選択してください。");
                    this.DialogResult = DialogResult.None;
                    return;                    
                }
            }
            else if (this.radioLocalFile.Checked)
            {
                if (this.cmbLocalFileType.SelectedIndex == -1)
                {                    
                    MessageBox.Show(this, "ファイル種別を選択してください。");
                    this.DialogResult = DialogResult.None;
                    return;                    
                }

                if (this.txtLocalCommentFile.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "コメントファイルを選択してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }

                // The emptiness check above trims the text, but the existence check and the stored
                // path use the text as typed.
                if (!File.Exists(this.txtLocalCommentFile.Text))
                {
                    MessageBox.Show(this, "コメントファイルが存在しません。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // commentUrlInfo is null only when the first constructor was used. An edited entry
            // keeps its own object.
            if (this.commentUrlInfo == null)
            {
                this.commentUrlInfo = new CommentUrlInfo();
            }
            // Only the chosen source's fields are written. Fields of the other sources keep
            // whatever values they already held. For example, switching an entry from URL to local
            // file leaves commentUrl unchanged.
            if (this.radioCommentUrl.Checked)
            {
                this.commentUrlInfo.commentMediaType = CommentMediaType.commentUrl;
                this.commentUrlInfo.commentUrl = this.txtUrl.Text;
                this.commentUrlInfo.isPostCommentRange = this.chkPostTimeRange.Checked;
                if (this.chkPostTimeRange.Checked)
                {
                    this.commentUrlInfo.postCommentRange.startTime = (int)this.numStartPostTime.Value;
                    this.commentUrlInfo.postCommentRange.endTime = (int)this.numEndPostTime.Value;
                }
            }
            else if (this.radioRealiveHistory.Checked)
            {
                this.commentUrlInfo.commentMediaType = CommentMediaType.realiveHistory;
                this.commentUrlInfo.realiveHistory = this.selectHistory;
                // A posting-time range is stored only for the URL source. The history and
                // local-file branches both clear the flag.
                this.commentUrlInfo.isPostCommentRange = false;
            }
            else if(this.radioLocalFile.Checked)
            {
                this.commentUrlInfo.commentMediaType = CommentMediaType.localFile;
                this.commentUrlInfo.commentFilePath = this.txtLocalCommentFile.Text;
                switch(this.cmbLocalFileType.SelectedIndex)
                {
                    case 0:
                        this.commentUrlInfo.commentFileType = CommentFileType.nico;
                        break;
                    case 1:
                        this.commentUrlInfo.commentFileType = CommentFileType.himawari;
                        break;
                    case 2:
                        this.commentUrlInfo.commentFileType = CommentFileType.momo;
                        break;
                    case 3:
                        this.commentUrlInfo.commentFileType = CommentFileType.nosub;
                        break;
                }
                this.commentUrlInfo.isPostCommentRange = false;
            }

            // The list is rebuilt in row order, so the order set with the up and down buttons is
            // the order saved for the rules.
            this.commentUrlInfo.commentShiftList.Clear();
            foreach (ListViewItem item in this.lstCommentShift.Items)
            {
                CommentShiftInfo commentShiftInfo = (CommentShiftInfo)item.Tag;
                this.commentUrlInfo.commentShiftList.Add(commentShiftInfo);
            }

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Moves the selected row up one place by removing it and inserting it again. For example,
        /// the row at index 2 goes to index 1, and the row at index 0 stays put. Selecting it again
        /// lets repeated clicks keep moving it and reloads the editor.
        /// </summary>
        private void btnUp_Click(object sender, System.EventArgs e)
        {
            if (this.lstCommentShift.SelectedIndices.Count == 0)
            {                
                MessageBox.Show(this, "コメントシフト情報を選択してください。");
                return;
            }

            int index = this.lstCommentShift.SelectedIndices[0];
            if (index == 0) 
            {
                return;
            } 

            ListViewItem moveItem = this.lstCommentShift.Items[index];
            this.lstCommentShift.Items.RemoveAt(index);
            this.lstCommentShift.Items.Insert(index - 1, moveItem);
           
            moveItem.Selected = true;
        }

        /// <summary>
        /// Works like btnUp_Click in the other direction. The last row, at index Count - 1, is not
        /// moved.
        /// </summary>
        private void btnDown_Click(object sender, System.EventArgs e)
        {
            if (this.lstCommentShift.SelectedIndices.Count == 0)
            {                                
                MessageBox.Show(this, "コメントシフト情報を選択してください。");
                return;
            }

            int index = this.lstCommentShift.SelectedIndices[0];
            if (index == this.lstCommentShift.Items.Count - 1) 
            {
                return;
            } 

            ListViewItem moveItem = this.lstCommentShift.Items[index];
            this.lstCommentShift.Items.RemoveAt(index);
            this.lstCommentShift.Items.Insert(index + 1, moveItem);
          
            moveItem.Selected = true;
        }

        /// <summary>
        /// The start and end fields can only be edited while the range checkbox is ticked. When it
        /// is unticked, OK leaves postCommentRange unchanged.
        /// </summary>
        private void chkPostTimeRange_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numStartPostTime.Enabled = this.chkPostTimeRange.Checked;
            this.numEndPostTime.Enabled = this.chkPostTimeRange.Checked;
        }

        /// <summary>
        /// Runs both when the history radio is checked and when it is unchecked. The Select and Set
        /// buttons here depend only on the overlay option and on whether a history has been chosen.
        /// </summary>
        private void radioRealiveHistory_CheckedChanged(object sender, System.EventArgs e)
        {
            this.txtRealiveHistory.Enabled = this.radioRealiveHistory.Checked;
            if (this.optionInfo.overlayOption.isOverlayEnabled)
            {
                this.btnSelectHistory.Enabled = true;
                if (this.selectHistory == null)
                {
                    this.btnRealiveSet.Enabled = false;
                }
                else
                {
                    this.btnRealiveSet.Enabled = true;
                }
            }
            else
            {
                this.btnSelectHistory.Enabled = false;
                this.btnRealiveSet.Enabled = false;
            }

            // Greys out the posting-time range while the history source is chosen.
            this.grpPostCommentRange.Enabled = !this.radioRealiveHistory.Checked;
        }

        /// <summary>
        /// Checking the radio first makes the history source active even if the picker is then
        /// cancelled. SelectHistoryList is given the current choice along with the list.
        /// </summary>
        private void btnSelectHistory_Click(object sender, System.EventArgs e)
        {
            this.radioRealiveHistory.Checked = true;

            SelectHistoryList dlg = new SelectHistoryList(this.historyList, this.selectHistory);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                bool isSet = false;
                // Picking the same historyId after editing it through the Set button would throw
                // those edits away, so the user is asked first. Answering No keeps the edited
                // copy. A different history, or an unedited one, replaces the choice without
                // asking.
                if (this.selectHistory != null && this.selectHistory.historyId.Equals(dlg.selectHistory.historyId) && this.isRealiveModify)
                {
                    if (MessageDlgUtil.ShowConfirmInfoMessage(this, "実況履歴の設定を破棄して、元の設定に戻しますか？", this.Text) == DialogResult.Yes)
                    {
                        isSet = true;
                    }
                }
                else
                {
                    isSet = true;
                }

                if (isSet)
                {
                    // The clone keeps later edits from changing the object that belongs to
                    // SelectHistoryList or historyList. It also resets the modified flag.
                    this.selectHistory = dlg.selectHistory.clone();
                    this.isRealiveModify = false;
                    this.btnRealiveSet.Enabled = true;
                    if (this.selectHistory != null)
                    {
                        this.txtRealiveHistory.Text = this.selectHistory.realiveInfo.RealiveName;
                    }
                }
            }
            // The picker is disposed after both OK and Cancel.
            dlg.Dispose();
        }

        /// <summary>
        /// Invalidate only queues a repaint of the whole form, which the controls process after the
        /// dialog is first shown.
        /// </summary>
        private void CommentUrlDlg_Shown(object sender, System.EventArgs e)
        {
            //強制的に再描画を実行
            //xpスタイルで描画されない不具合の暫定回避

            this.Invalidate();

        }

        /// <summary>
        /// The dialog starts at the current path if one is entered, and otherwise at the stored
        /// comment directory. Cancelling leaves both the text and iniFileInfo unchanged.
        /// </summary>
        private void btnLocalFileSelect_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();

            if (this.txtLocalCommentFile.Text.Trim().Length > 0)
            {
                dlg.FileName = this.txtLocalCommentFile.Text;
            }
            else if (this.iniFileInfo.commentDirectory != null)
            {
                dlg.InitialDirectory = this.iniFileInfo.commentDirectory;
            }

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                this.txtLocalCommentFile.Text = dlg.FileName;
                // This updates the caller's iniFileInfo object straight away, even if this dialog
                // is later cancelled.
                this.iniFileInfo.commentDirectory = Path.GetDirectoryName(dlg.FileName);
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Greys out the posting-time range while the local-file source is chosen. This works the
        /// same way as the history radio handler.
        /// </summary>
        private void radioLocalFile_CheckedChanged(object sender, System.EventArgs e)
        {
            this.grpPostCommentRange.Enabled = !this.radioLocalFile.Checked;
        }

        private void radioCommentUrl_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Opens EditHistoryDlg on the cloned history. On OK the clone is marked modified, so the
        /// same-history prompt in btnSelectHistory_Click applies, and its name is read again for
        /// display.
        /// </summary>
        private void btnRealiveSet_Click(object sender, System.EventArgs e)
        {
            if (this.selectHistory == null)
            {
                MessageDlgUtil.ShowErrorMessage(this, "実況履歴を選択してください。", this.Text);
                return;
            }

            this.radioRealiveHistory.Checked = true;
            EditHistoryDlg dlg = new EditHistoryDlg(this.selectHistory);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                this.isRealiveModify = true;
                this.txtRealiveHistory.Text = this.selectHistory.realiveInfo.RealiveName;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Disposes the designer component container when the form is disposed, then lets the base
        /// Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the event handlers. btnOk and btnCancel get
        /// DialogResult values so that they close the modal dialog. The combo item orders here set
        /// the index mappings used elsewhere in the class.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtUrl = new System.Windows.Forms.TextBox();
            this.lstCommentShift = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.numShiftValue = new System.Windows.Forms.NumericUpDown();
            this.cmbVerb = new System.Windows.Forms.ComboBox();
            this.numViewPos = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.grpPostCommentRange = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numEndPostTime = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numStartPostTime = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.chkPostTimeRange = new System.Windows.Forms.CheckBox();
            this.radioCommentUrl = new System.Windows.Forms.RadioButton();
            this.radioRealiveHistory = new System.Windows.Forms.RadioButton();
            this.txtRealiveHistory = new System.Windows.Forms.TextBox();
            this.btnSelectHistory = new System.Windows.Forms.Button();
            this.radioLocalFile = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbLocalFileType = new System.Windows.Forms.ComboBox();
            this.txtLocalCommentFile = new System.Windows.Forms.TextBox();
            this.btnLocalFileSelect = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.btnRealiveSet = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numShiftValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numViewPos)).BeginInit();
            this.grpPostCommentRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPostTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStartPostTime)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(80, 470);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(113, 31);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 470);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(111, 31);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(402, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "コメントURL（動画のURL）、コメントファイル、実況履歴のいずれかを指定してください。";
            // 
            // txtUrl
            // 
            this.txtUrl.Location = new System.Drawing.Point(19, 56);
            this.txtUrl.MaxLength = 1024;
            this.txtUrl.Name = "txtUrl";
            this.txtUrl.Size = new System.Drawing.Size(435, 19);
            this.txtUrl.TabIndex = 3;
            // 
            // lstCommentShift
            // 
            this.lstCommentShift.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lstCommentShift.FullRowSelect = true;
            this.lstCommentShift.HideSelection = false;
            this.lstCommentShift.Location = new System.Drawing.Point(17, 250);
            this.lstCommentShift.MultiSelect = false;
            this.lstCommentShift.Name = "lstCommentShift";
            this.lstCommentShift.Size = new System.Drawing.Size(349, 133);
            this.lstCommentShift.TabIndex = 6;
            this.lstCommentShift.UseCompatibleStateImageBehavior = false;
            this.lstCommentShift.View = System.Windows.Forms.View.Details;
            this.lstCommentShift.SelectedIndexChanged += new System.EventHandler(this.lstCommentShift_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "対象時刻（秒）";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "操作方法";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "設定時刻（秒）";
            this.columnHeader3.Width = 100;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numShiftValue);
            this.groupBox1.Controls.Add(this.cmbVerb);
            this.groupBox1.Controls.Add(this.numViewPos);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(11, 191);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(442, 53);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "コメントシフトの設定";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(281, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "秒";
            // 
            // numShiftValue
            // 
            this.numShiftValue.Enabled = false;
            this.numShiftValue.Location = new System.Drawing.Point(210, 25);
            this.numShiftValue.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numShiftValue.Name = "numShiftValue";
            this.numShiftValue.Size = new System.Drawing.Size(65, 19);
            this.numShiftValue.TabIndex = 8;
            // 
            // cmbVerb
            // 
            this.cmbVerb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVerb.FormattingEnabled = true;
            this.cmbVerb.Items.AddRange(new object[] {
            verb_noshift,
            verb_prevshift,
            verb_backshift,
            "に表示する"});
            this.cmbVerb.Location = new System.Drawing.Point(303, 25);
            this.cmbVerb.Name = "cmbVerb";
            this.cmbVerb.Size = new System.Drawing.Size(133, 20);
            this.cmbVerb.TabIndex = 7;
            this.cmbVerb.SelectedIndexChanged += new System.EventHandler(this.cmbVerb_SelectedIndexChanged);
            // 
            // numViewPos
            // 
            this.numViewPos.Location = new System.Drawing.Point(6, 26);
            this.numViewPos.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numViewPos.Name = "numViewPos";
            this.numViewPos.Size = new System.Drawing.Size(65, 19);
            this.numViewPos.TabIndex = 6;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(77, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "秒以降のコメントの表示を";
            // 
            // btnEdit
            // 
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new System.Drawing.Point(378, 279);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 25;
            this.btnEdit.Text = "修正";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(427, 332);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(26, 23);
            this.btnDown.TabIndex = 24;
            this.btnDown.Text = "↓";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(380, 332);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(28, 23);
            this.btnUp.TabIndex = 23;
            this.btnUp.Text = "↑";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDel
            // 
            this.btnDel.Enabled = false;
            this.btnDel.Location = new System.Drawing.Point(378, 305);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 22;
            this.btnDel.Text = "削除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(378, 252);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 21;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // grpPostCommentRange
            // 
            this.grpPostCommentRange.Controls.Add(this.label6);
            this.grpPostCommentRange.Controls.Add(this.numEndPostTime);
            this.grpPostCommentRange.Controls.Add(this.label7);
            this.grpPostCommentRange.Controls.Add(this.label5);
            this.grpPostCommentRange.Controls.Add(this.numStartPostTime);
            this.grpPostCommentRange.Controls.Add(this.label4);
            this.grpPostCommentRange.Controls.Add(this.chkPostTimeRange);
            this.grpPostCommentRange.Location = new System.Drawing.Point(11, 389);
            this.grpPostCommentRange.Name = "grpPostCommentRange";
            this.grpPostCommentRange.Size = new System.Drawing.Size(442, 75);
            this.grpPostCommentRange.TabIndex = 26;
            this.grpPostCommentRange.TabStop = false;
            this.grpPostCommentRange.Text = "コメント投稿時刻範囲の設定";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(304, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "秒";
            // 
            // numEndPostTime
            // 
            this.numEndPostTime.Enabled = false;
            this.numEndPostTime.Location = new System.Drawing.Point(236, 47);
            this.numEndPostTime.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numEndPostTime.Name = "numEndPostTime";
            this.numEndPostTime.Size = new System.Drawing.Size(62, 19);
            this.numEndPostTime.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(199, 49);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 4;
            this.label7.Text = "～";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(165, 49);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "秒";
            // 
            // numStartPostTime
            // 
            this.numStartPostTime.Enabled = false;
            this.numStartPostTime.Location = new System.Drawing.Point(97, 47);
            this.numStartPostTime.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numStartPostTime.Name = "numStartPostTime";
            this.numStartPostTime.Size = new System.Drawing.Size(62, 19);
            this.numStartPostTime.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "投稿時刻範囲";
            // 
            // chkPostTimeRange
            // 
            this.chkPostTimeRange.AutoSize = true;
            this.chkPostTimeRange.Location = new System.Drawing.Point(6, 18);
            this.chkPostTimeRange.Name = "chkPostTimeRange";
            this.chkPostTimeRange.Size = new System.Drawing.Size(191, 16);
            this.chkPostTimeRange.TabIndex = 0;
            this.chkPostTimeRange.Text = "コメント投稿時刻の範囲を指定する";
            this.chkPostTimeRange.UseVisualStyleBackColor = true;
            this.chkPostTimeRange.CheckedChanged += new System.EventHandler(this.chkPostTimeRange_CheckedChanged);
            // 
            // radioCommentUrl
            // 
            this.radioCommentUrl.AutoSize = true;
            this.radioCommentUrl.Location = new System.Drawing.Point(11, 34);
            this.radioCommentUrl.Name = "radioCommentUrl";
            this.radioCommentUrl.Size = new System.Drawing.Size(111, 16);
            this.radioCommentUrl.TabIndex = 27;
            this.radioCommentUrl.TabStop = true;
            this.radioCommentUrl.Text = "コメントURLを指定";
            this.radioCommentUrl.UseVisualStyleBackColor = true;
            this.radioCommentUrl.CheckedChanged += new System.EventHandler(this.radioCommentUrl_CheckedChanged);
            // 
            // radioRealiveHistory
            // 
            this.radioRealiveHistory.AutoSize = true;
            this.radioRealiveHistory.Location = new System.Drawing.Point(12, 136);
            this.radioRealiveHistory.Name = "radioRealiveHistory";
            this.radioRealiveHistory.Size = new System.Drawing.Size(104, 16);
            this.radioRealiveHistory.TabIndex = 28;
            this.radioRealiveHistory.TabStop = true;
            this.radioRealiveHistory.Text = "実況履歴を指定";
            this.radioRealiveHistory.UseVisualStyleBackColor = true;
            this.radioRealiveHistory.CheckedChanged += new System.EventHandler(this.radioRealiveHistory_CheckedChanged);
            // 
            // txtRealiveHistory
            // 
            this.txtRealiveHistory.Enabled = false;
            this.txtRealiveHistory.Location = new System.Drawing.Point(19, 160);
            this.txtRealiveHistory.Name = "txtRealiveHistory";
            this.txtRealiveHistory.ReadOnly = true;
            this.txtRealiveHistory.Size = new System.Drawing.Size(267, 19);
            this.txtRealiveHistory.TabIndex = 29;
            // 
            // btnSelectHistory
            // 
            this.btnSelectHistory.Enabled = false;
            this.btnSelectHistory.Location = new System.Drawing.Point(294, 158);
            this.btnSelectHistory.Name = "btnSelectHistory";
            this.btnSelectHistory.Size = new System.Drawing.Size(75, 23);
            this.btnSelectHistory.TabIndex = 30;
            this.btnSelectHistory.Text = "選択";
            this.btnSelectHistory.UseVisualStyleBackColor = true;
            this.btnSelectHistory.Click += new System.EventHandler(this.btnSelectHistory_Click);
            // 
            // radioLocalFile
            // 
            this.radioLocalFile.AutoSize = true;
            this.radioLocalFile.Location = new System.Drawing.Point(11, 82);
            this.radioLocalFile.Name = "radioLocalFile";
            this.radioLocalFile.Size = new System.Drawing.Size(123, 16);
            this.radioLocalFile.TabIndex = 31;
            this.radioLocalFile.TabStop = true;
            this.radioLocalFile.Text = "コメントファイルを指定";
            this.radioLocalFile.UseVisualStyleBackColor = true;
            this.radioLocalFile.CheckedChanged += new System.EventHandler(this.radioLocalFile_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 108);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 32;
            this.label8.Text = "種別";
            // 
            // cmbLocalFileType
            // 
            this.cmbLocalFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLocalFileType.FormattingEnabled = true;
            this.cmbLocalFileType.Items.AddRange(new object[] {
            "ニコニコ動画形式",
            "ひまわり動画形式",
            "モモイロコネクト形式",
            "NoSub形式"});
            this.cmbLocalFileType.Location = new System.Drawing.Point(53, 104);
            this.cmbLocalFileType.Name = "cmbLocalFileType";
            this.cmbLocalFileType.Size = new System.Drawing.Size(118, 20);
            this.cmbLocalFileType.TabIndex = 33;
            // 
            // txtLocalCommentFile
            // 
            this.txtLocalCommentFile.Location = new System.Drawing.Point(186, 105);
            this.txtLocalCommentFile.Name = "txtLocalCommentFile";
            this.txtLocalCommentFile.Size = new System.Drawing.Size(235, 19);
            this.txtLocalCommentFile.TabIndex = 34;
            // 
            // btnLocalFileSelect
            // 
            this.btnLocalFileSelect.Location = new System.Drawing.Point(427, 103);
            this.btnLocalFileSelect.Name = "btnLocalFileSelect";
            this.btnLocalFileSelect.Size = new System.Drawing.Size(26, 23);
            this.btnLocalFileSelect.TabIndex = 35;
            this.btnLocalFileSelect.Text = "…";
            this.btnLocalFileSelect.UseVisualStyleBackColor = true;
            this.btnLocalFileSelect.Click += new System.EventHandler(this.btnLocalFileSelect_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label9.ForeColor = System.Drawing.Color.Red;
            this.label9.Location = new System.Drawing.Point(122, 138);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(102, 12);
            this.label9.TabIndex = 36;
            this.label9.Text = "（シェアウェア機能）";
            // 
            // btnRealiveSet
            // 
            this.btnRealiveSet.Location = new System.Drawing.Point(378, 158);
            this.btnRealiveSet.Name = "btnRealiveSet";
            this.btnRealiveSet.Size = new System.Drawing.Size(75, 23);
            this.btnRealiveSet.TabIndex = 37;
            this.btnRealiveSet.Text = "設定";
            this.btnRealiveSet.UseVisualStyleBackColor = true;
            this.btnRealiveSet.Click += new System.EventHandler(this.btnRealiveSet_Click);
            // 
            // CommentUrlDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 513);
            this.Controls.Add(this.btnRealiveSet);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnLocalFileSelect);
            this.Controls.Add(this.txtLocalCommentFile);
            this.Controls.Add(this.cmbLocalFileType);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.radioLocalFile);
            this.Controls.Add(this.btnSelectHistory);
            this.Controls.Add(this.txtRealiveHistory);
            this.Controls.Add(this.radioRealiveHistory);
            this.Controls.Add(this.radioCommentUrl);
            this.Controls.Add(this.grpPostCommentRange);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lstCommentShift);
            this.Controls.Add(this.txtUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommentUrlDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "コメントメディアの設定";
            this.Shown += new System.EventHandler(this.CommentUrlDlg_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numShiftValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numViewPos)).EndInit();
            this.grpPostCommentRange.ResumeLayout(false);
            this.grpPostCommentRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPostTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStartPostTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
