/*
 * Loads an OptionInfo into a tabbed settings dialog, lets the user edit it, and on OK checks every
 * tab before writing the edited values back into the same OptionInfo object the caller passed in.
 * The constructor fills the font lists, then setOptionDlg copies stored values into the controls,
 * then setShareWareForm enables or disables the licensed sections. That order matters because the
 * last step overrides enable states set while values were being loaded. BtnOkClick keeps the
 * dialog open on any failed check and calls setOptionInfo only when all checks pass; nothing in
 * this class writes to the OptionInfo before that call. NG entries and command filters live as
 * ListView rows whose Tag holds the NGInfo or PenaltyOut object, and setOptionInfo rebuilds the
 * stored lists from those Tags.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using evrolin.shareware.data;
using DalvoDex.overlay.data;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    public partial class OptionDlg : Form
    {
        /// <summary>
        /// The caller's settings object. setOptionDlg and the licence checks read it, and
        /// setOptionInfo writes into it in place, so the caller sees the edits through its own
        /// reference after OK.
        /// </summary>
        private OptionInfo optionInfo;  // オプション情報
        /// <summary>
        /// The licence analysis in effect inside the dialog. It starts as the stored one and can be
        /// replaced by btnShareCode_Click or by parsing in BtnOkClick. Every isShareLevel5/6 call
        /// here reads it, so a code accepted in this dialog unlocks the gated sections in the same
        /// OK.
        /// </summary>
        private AnalyzeInfo shareCodeAnalyze;  // シェアウェアコード情報

        /* --- コンストラクタ --- */
        public OptionDlg(OptionInfo optionInfo)
        {
            /* --- 初期化処理 --- */
            InitializeComponent();

            // ---フォント一覧取得
            InstalledFontCollection fontCol = new InstalledFontCollection();
            FontFamily[] fonts = fontCol.Families;

            // ---フォント一覧設定
            foreach (FontFamily font in fonts)
            {
                // All installed family names go into the three font combos before setOptionDlg
                // runs. These combos are DropDownList, so setting their Text later selects only a
                // name already in Items.
                this.cmbSmallFont.Items.Add(font.Name);
                this.cmbNormalFont.Items.Add(font.Name);
                this.cmbLargeFont.Items.Add(font.Name);
            }

            // ---保持用変数の初期化
            this.optionInfo = optionInfo;

            /* --- オプションの設定 --- */
            this.setOptionDlg();

            /* --- シェアウェア関連コントロールの設定 --- */
            this.setShareWareForm();
        }

        /* --- オプションフォームの設定 --- */
        private void setOptionDlg()
        {
            // ---ファイル関連
            #region ファイル関連

            // ---保管場所設定
            if (this.optionInfo.favoritePath != null && Directory.Exists(this.optionInfo.favoritePath))
            {
                // The stored path is used only when it is non-null and the folder still exists.
                // Otherwise the TenUtils default is shown, so a deleted folder is replaced by the
                // default rather than displayed.
                this.txtFavoritePath.Text = this.optionInfo.favoritePath;
            }
            else
            {
                this.txtFavoritePath.Text = TenUtils.getDefaultFavoritePath();
            }
            // Same rule as the favourite path: a missing or null group folder falls back to the
            // TenUtils default.
            if (this.optionInfo.groupPath != null && Directory.Exists(this.optionInfo.groupPath))
            {
                this.txtGroupPath.Text = this.optionInfo.groupPath;
            }
            else
            {
                this.txtGroupPath.Text = TenUtils.getDefaultGroupPath();
            }

            #endregion

            // ---ニコニコ動画のアカウント関連
            #region ニコニコ動画のアカウント関連

            // ---アカウント情報
            this.chkNicoUsed.Checked = !String.IsNullOrEmpty(this.optionInfo.userId);
            // The checkbox above is ticked only for a non-empty stored id. This matches
            // setOptionInfo, which stores empty strings when the checkbox is unticked, so the
            // state round-trips.
            this.txtEMail.Text = this.optionInfo.userId;
            this.txtPassword.Text = this.optionInfo.password;

            #endregion

            // ---表示フォントの設定
            #region フォント設定

            this.cmbSmallFont.Text = this.optionInfo.smallFont;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // each stored size must lie between 8 and 50. A stored font name that is not installed
            // leaves its combo with SelectedIndex -1, which BtnOkClick then rejects.
            this.upSmall.Value = this.optionInfo.smallSize;
            this.cmbNormalFont.Text = this.optionInfo.normalFont;
            this.upNormal.Value = this.optionInfo.normalSize;
            this.cmbLargeFont.Text = this.optionInfo.largeFont;
            this.upLarge.Value = this.optionInfo.largeSize;

            #endregion

            // ---コメント表示速度の設定
            #region コメント表示速度設定

            this.upCommentSpeed.Value = this.optionInfo.commentSpeed;
            // Same range rule applies here: commentSpeed must be 20–500, and upDownViewTime must
            // be 1–10, which the control steps in 0.1.
            this.upUpDownCommentViewTime.Value = this.optionInfo.upDownViewTime;

            #endregion

            // ---コメント自動保存の設定
            #region コメント自動保存設定

            this.chkAutoComment.Checked = this.optionInfo.commentAutoSave;
            // The folder box shows the stored path only while auto-save is on and is blanked
            // otherwise. setOptionInfo writes commentPath only while auto-save is ticked, so a
            // blank box here never overwrites the old path.
            if (this.optionInfo.commentAutoSave)
            {
                this.txtCommentFolder.Text = this.optionInfo.commentPath;
            }
            else
            {
                this.txtCommentFolder.Text = "";
            }

            // cmbColor is a DropDownList of ten fixed names. A stored colour outside that list
            // leaves the combo with nothing selected.
            this.cmbColor.Text = this.optionInfo.commentColor;

            this.chkFontShadow.Checked = this.optionInfo.commentShadow;

            this.chkAutoOldComment.Checked = this.optionInfo.commentAutoDelete;

            #endregion

            // ---コメント再生モードの設定
            #region コメント再生モード設定

            switch (this.optionInfo.commentMode)
            {
                // In portal mode both interval boxes show 24 whatever is stored. setOptionInfo
                // saves the intervals only in local mode, so the stored values survive a round
                // trip through portal mode.
                case LoadCommentMode.portal:
                    this.radioPortalMode.Checked = true;
                    this.radioLocalMode.Checked = false;

                    this.numRecentLoadCommentInterval.Value = 24;
                    this.numLoadCommentInterval.Value = 24;
                    break;
                // Local mode restores the stored intervals, which must fit the controls' 0–999
                // range for the Value setters.
                case LoadCommentMode.local:
                    this.radioLocalMode.Checked = true;
                    this.radioPortalMode.Checked = false;

                    this.numRecentLoadCommentInterval.Value = this.optionInfo.recentLoadCommentInterval;
                    this.numLoadCommentInterval.Value = this.optionInfo.loadCommentInterval;
                    break;
                // Any other mode ticks neither radio button, and BtnOkClick then refuses to close
                // until one is chosen.
                default:
                    break;
            }

            #endregion

            // ---DalvoDex Overlay設定の設定
            #region DalvoDex Overlay設定

            this.chkOverlay.Checked = this.optionInfo.overlayOption.isOverlayEnabled;
            // Assigning chkOverlay.Checked above, and chkAA.Checked below, raises their
            // CheckedChanged handlers whenever the value changes. setShareWareForm runs after this
            // method and sets the final enable states.
            this.txtOverlayPath.Text = this.optionInfo.overlayOption.overlayPath;
            this.txtliveCommentPath.Text = this.optionInfo.overlayOption.liveCommentPath;
            this.chkAA.Checked = this.optionInfo.overlayOption.notChangeAAFlag;
            this.txtAAChar.Text = this.optionInfo.overlayOption.AAChars;
            // leastAACharCount must be at least 10, the control's Minimum, and no more than the
            // default Maximum of 100, or the setter throws.
            this.numAACount.Value = this.optionInfo.overlayOption.leastAACharCount;

            #endregion

            // ---グラフビューの設定
            #region グラフビュー設定

            this.cmbCommentGraphColor.Text = this.optionInfo.graphViewOption.commentGraphColor;
            // The three graph colour combos use the same ten-name list as cmbColor, so unknown
            // names leave them unselected too.
            this.chkTimeLineView.Checked = this.optionInfo.graphViewOption.isTimeLine;
            this.cmbTimeLineColor.Text = this.optionInfo.graphViewOption.timeLineColor;
            this.chkSumGraphView.Checked = this.optionInfo.graphViewOption.isSumGraph;
            this.cmbSumGraphColor.Text = this.optionInfo.graphViewOption.sumGraphColor;

            #endregion

            // ---シェアウェア設定
            #region シェアウェア

            this.txtShareCode.Text = this.optionInfo.shareCode;
            // シェアレジコードの解析情報の設定
            this.shareCodeAnalyze = this.optionInfo.shareCodeAnalyze;

            #endregion

            // ---NG設定
            #region NG設定

            // NG設定一覧の表示
            this.lstNGList.Items.Clear();
            // Each NGInfo becomes one row: the type word in the first column, the text in the
            // second, and a used or unused marker for the regular-expression flag in the third.
            // The object itself rides in Tag, so setOptionInfo can rebuild the list without
            // parsing the cells.
            foreach (NGInfo ngInfo in this.optionInfo.ngList.itemlist)
            {
                ListViewItem item = null;

                switch (ngInfo.ngType)
                {
                    case NGInfoType.id:
                        item = this.lstNGList.Items.Add("id");
                        break;
                    case NGInfoType.comment:
                        item = this.lstNGList.Items.Add("comment");
                        break;
                }

                item.SubItems.Add(ngInfo.text);

                if (ngInfo.isRegExp)
                {
                    item.SubItems.Add("使用");
                }
                else
                {
                    item.SubItems.Add("未使用");
                }
                item.Tag = ngInfo;
            }

            #endregion

            // ---ペナルティアウト情報

            this.chkCountFilter.Checked = this.optionInfo.penaltyOutOption.isCountFilter;
            // With the count filter off, the number box keeps the designer default of 5 and stays
            // disabled. The stored limitCount is read only when the filter is on.
            if (this.chkCountFilter.Checked)
            {
                this.numCountLimitCount.Enabled = true;
                this.numCountLimitCount.Value = this.optionInfo.penaltyOutOption.countFilter.limitCount;
            }
            else
            {
                this.numCountLimitCount.Enabled = false;
            }

            this.chkCommandFilter.Checked = this.optionInfo.penaltyOutOption.isCommandFilter;
            // The command list is filled only when the filter is on. When the filter is off the
            // list starts empty, so ticking it later and pressing OK replaces the stored list with
            // only the rows added in this session.
            if (this.optionInfo.penaltyOutOption.isCommandFilter)
            {
                this.setCommandFilterList();
            }
            // Called unconditionally so the list and its three buttons follow the checkbox even
            // when the CheckedChanged event did not fire because the value stayed false.
            this.setCommandFilterControl();

        }

        /* --- シェアウェア設定の初期化 --- */
        private void setShareWareForm()
        {
            // ---シェアウェアVer5機能
            if (ShareCodeUtils.isShareLevel5(this.shareCodeAnalyze, this.optionInfo.trialDate, this.optionInfo.orderStartDate))
            {
                // Level 5 unlocks the overlay and graph settings. The overlay sub-controls follow
                // chkOverlay, and the AA fields follow chkAA only while overlay is ticked, the
                // same rule chkOverlay_CheckedChanged applies.
                this.chkOverlay.Enabled = true;
                this.txtOverlayPath.Enabled = this.chkOverlay.Checked;
                this.btnOverlayFolder.Enabled = this.chkOverlay.Checked;
                this.txtliveCommentPath.Enabled = this.chkOverlay.Checked;
                this.btnRealiveFolder.Enabled = this.chkOverlay.Checked;
                this.chkAA.Enabled = this.chkOverlay.Checked;
                if (this.chkOverlay.Checked)
                {
                    this.txtAAChar.Enabled = this.chkAA.Checked;
                    this.numAACount.Enabled = this.chkAA.Checked;
                }
                else
                {
                    this.txtAAChar.Enabled = false;
                    this.numAACount.Enabled = false;
                }

                this.cmbCommentGraphColor.Enabled = true;
                this.chkTimeLineView.Enabled = true;
                this.cmbTimeLineColor.Enabled = true;
                this.chkSumGraphView.Enabled = true;
                this.cmbSumGraphColor.Enabled = true;

                // Level 6 is tested only inside the level-5 branch, so the penalty-out group is
                // enabled only when both levels pass.
                if (ShareCodeUtils.isShareLevel6(this.shareCodeAnalyze, this.optionInfo.trialDate, this.optionInfo.orderStartDate))
                {
                    this.grpPenaltyOut.Enabled = true;
                }
                else
                {
                    this.grpPenaltyOut.Enabled = false;
                }
            }
            else
            {
                // Without level 5, the overlay, AA, graph and penalty-out controls are disabled,
                // but their Checked and Text values stay as loaded. setOptionInfo also skips the
                // gated sections in this case, so those stored settings are kept.
                this.chkOverlay.Enabled = false;
                this.txtOverlayPath.Enabled = false;
                this.txtliveCommentPath.Enabled = false;
                this.chkAA.Enabled = false;
                this.txtAAChar.Enabled = false;
                this.numAACount.Enabled = false;
                this.cmbCommentGraphColor.Enabled = false;
                this.chkTimeLineView.Enabled = false;
                this.cmbTimeLineColor.Enabled = false;
                this.chkSumGraphView.Enabled = false;
                this.cmbSumGraphColor.Enabled = false;

                this.grpPenaltyOut.Enabled = false;
            }
        }

        /* --- ダイアログボックスから保持する情報への変換 --- */
        private void setOptionInfo()
        {
            // ---ファイル関連
            this.optionInfo.favoritePath = this.txtFavoritePath.Text.Trim();
            // Both paths are stored trimmed, matching the trimmed checks in BtnOkClick.
            this.optionInfo.groupPath = this.txtGroupPath.Text.Trim();

            // ---ニコニコ動画のアカウント関連
            // アカウントはニコニコ動画のポータルがログインに使うuserId・passwordに保持する（未使用時は空）
            this.optionInfo.userId = this.chkNicoUsed.Checked ? this.txtEMail.Text : "";
            // When the account section is unticked, empty strings are stored, and setOptionDlg
            // reads those back as unticked.
            this.optionInfo.password = this.chkNicoUsed.Checked ? this.txtPassword.Text : "";

            // ---表示フォント
            this.optionInfo.smallFont = this.cmbSmallFont.Text;
            this.optionInfo.smallSize = this.upSmall.Value;
            this.optionInfo.normalFont = this.cmbNormalFont.Text;
            this.optionInfo.normalSize = this.upNormal.Value;
            this.optionInfo.largeFont = this.cmbLargeFont.Text;
            this.optionInfo.largeSize = this.upLarge.Value;

            // ---コメント表示速度の設定
            this.optionInfo.commentSpeed = this.upCommentSpeed.Value;
            this.optionInfo.upDownViewTime = this.upUpDownCommentViewTime.Value;

            // ---コメント表示関連
            this.optionInfo.commentColor = this.cmbColor.Text;
            this.optionInfo.commentShadow = this.chkFontShadow.Checked;

            // ---コメント自動保存の設定
            this.optionInfo.commentAutoSave = this.chkAutoComment.Checked;
            // commentPath is written only while auto-save is ticked; unticking it keeps the
            // previous path in the OptionInfo.
            if (this.optionInfo.commentAutoSave)
            {
                this.optionInfo.commentPath = this.txtCommentFolder.Text;
            }
            this.optionInfo.commentAutoDelete = this.chkAutoOldComment.Checked;

            // ---コメント再生モードの設定
            if (this.radioLocalMode.Checked)
            {
                // BtnOkClick guarantees one radio is ticked before this runs, so one of the two
                // branches always sets the mode.
                this.optionInfo.commentMode = LoadCommentMode.local;
                this.optionInfo.recentLoadCommentInterval = (int)this.numRecentLoadCommentInterval.Value;
                this.optionInfo.loadCommentInterval = (int)this.numLoadCommentInterval.Value;
            }
            else if (this.radioPortalMode.Checked)
            {
                // The intervals are not written in portal mode, so the last local-mode values stay
                // stored.
                this.optionInfo.commentMode = LoadCommentMode.portal;
            }

            // ---NG情報の設定
            this.optionInfo.ngList.itemlist.Clear();
            // ngList is rebuilt in row order from the Tags, so the saved order is the list order
            // and deleted rows drop out.
            foreach (ListViewItem item in this.lstNGList.Items)
            {
                NGInfo ngInfo = (NGInfo)item.Tag;

                this.optionInfo.ngList.itemlist.Add(ngInfo);
            }

            // ---DalvoDex Overlay情報の設定
            if (ShareCodeUtils.isShareLevel5(this.shareCodeAnalyze, this.optionInfo.trialDate, this.optionInfo.orderStartDate))
            {
                // The share code is saved only inside the level-5 branch and only with a non-null
                // analysis. A code that failed parsing therefore leaves the stored code and
                // analysis as they were.
                if (this.shareCodeAnalyze != null)
                {
                    this.optionInfo.shareCode = this.txtShareCode.Text;
                    this.optionInfo.shareCodeAnalyze = this.shareCodeAnalyze;
                }

                this.optionInfo.overlayOption.isOverlayEnabled = this.chkOverlay.Checked;
                // Overlay paths and AA settings are written only while overlay is ticked.
                // Unticking stores just the disabled flag and keeps the previous paths.
                if (this.chkOverlay.Checked)
                {
                    this.optionInfo.overlayOption.overlayPath = this.txtOverlayPath.Text;
                    this.optionInfo.overlayOption.liveCommentPath = this.txtliveCommentPath.Text;
                    this.optionInfo.overlayOption.notChangeAAFlag = this.chkAA.Checked;
                    this.optionInfo.overlayOption.AAChars = this.txtAAChar.Text;
                    this.optionInfo.overlayOption.leastAACharCount = (int)this.numAACount.Value;
                }

                // Graph settings are saved whenever level 5 passes, whether or not overlay is
                // ticked.
                this.optionInfo.graphViewOption.commentGraphColor = this.cmbCommentGraphColor.Text;
                this.optionInfo.graphViewOption.isTimeLine = this.chkTimeLineView.Checked;
                this.optionInfo.graphViewOption.timeLineColor = this.cmbTimeLineColor.Text;
                this.optionInfo.graphViewOption.isSumGraph = this.chkSumGraphView.Checked;
                this.optionInfo.graphViewOption.sumGraphColor = this.cmbSumGraphColor.Text;
            }

            // ---ペナルティアウト情報
            if (ShareCodeUtils.isShareLevel6(this.shareCodeAnalyze, this.optionInfo.trialDate, this.optionInfo.orderStartDate))
            {
                this.optionInfo.penaltyOutOption.isCountFilter = this.chkCountFilter.Checked;
                if (this.optionInfo.penaltyOutOption.isCountFilter)
                {
                    // Each save replaces countFilter with a new PenaltyOut that has only
                    // limitCount set. With the filter off, the previous countFilter object is left
                    // untouched.
                    this.optionInfo.penaltyOutOption.countFilter = new PenaltyOut();
                    this.optionInfo.penaltyOutOption.countFilter.limitCount = (int)this.numCountLimitCount.Value;
                }

                this.optionInfo.penaltyOutOption.isCommandFilter = this.chkCommandFilter.Checked;
                if (this.optionInfo.penaltyOutOption.isCommandFilter)
                {
                    // A fresh list built from the row Tags replaces commandFilterList, so removed
                    // rows disappear and edited rows are saved as edited.
                    this.optionInfo.penaltyOutOption.commandFilterList = new System.Collections.Generic.List<PenaltyOut>();
                    foreach (ListViewItem item in this.lstCommandLimit.Items)
                    {
                        PenaltyOut filter = (PenaltyOut)item.Tag;
                        this.optionInfo.penaltyOutOption.commandFilterList.Add(filter);
                    }
                }
            }

        }

        /* --- OKボタンが押された時の処理 --- */
        private void BtnOkClick(object sender, EventArgs e)
        {
            #region 入力チェック

            // ---入力チェック
            if (this.txtFavoritePath.Text.Trim().Length == 0)
            {
                // btnOk carries DialogResult.OK, so the form would close after this handler.
                // Setting DialogResult back to None cancels that close, so each failed check shows
                // its message and leaves the dialog open with the input intact.
                MessageDlgUtil.ShowErrorMessage(this, "お気に入りファイルの保存場所を指定してください。");
                this.DialogResult = DialogResult.None;
                return;
            }
            // The limit is on the trimmed length: a 230-character path passes, and 231 characters
            // are rejected.
            if (this.txtFavoritePath.Text.Trim().Length > 230)
            {
                MessageDlgUtil.ShowErrorMessage(this, "長さが" + 230 + "文字を超えるフォルダの指定はできません。");
                this.DialogResult = DialogResult.None;
                return;
            }
            if (!Directory.Exists(this.txtFavoritePath.Text.Trim()))
            {
                // For a missing folder, Yes tries to create it, and any exception shows an error
                // and keeps the dialog open. No is treated as a rejection.
                if (MessageDlgUtil.ShowConfirmMessage(this, "お気に入りファイルの保存場所が存在しません。作成しますか？") == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(this.txtFavoritePath.Text.Trim());
                    }
                    catch
                    {
                        MessageDlgUtil.ShowErrorMessage(this, "ディレクトリの作成に失敗しました。正しいお気に入りファイルの保存場所を指定してください。");
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                {
                    MessageDlgUtil.ShowErrorMessage(this, "お気に入りファイルの保存場所には、存在するフォルダを指定してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // ---入力チェック
            if (this.txtGroupPath.Text.Trim().Length == 0)
            {
                // The group path gets the same three checks as the favourite path: not blank, at
                // most 230 characters, and existing or created on request.
                MessageDlgUtil.ShowErrorMessage(this, "連続再生ファイルの保存場所を指定してください。");
                this.DialogResult = DialogResult.None;
                return;
            }
            if (this.txtGroupPath.Text.Trim().Length > 230)
            {
                MessageDlgUtil.ShowErrorMessage(this, "長さが" + 230 + "文字を超えるフォルダの指定はできません。");
                this.DialogResult = DialogResult.None;
                return;
            }
            if (!Directory.Exists(this.txtGroupPath.Text.Trim()))
            {
                if (MessageDlgUtil.ShowConfirmMessage(this, "連続再生ファイルの保存場所が存在しません。作成しますか？") == DialogResult.Yes)
                {
                    try
                    {
                        Directory.CreateDirectory(this.txtGroupPath.Text.Trim());
                    }
                    catch
                    {
                        MessageDlgUtil.ShowErrorMessage(this, "ディレクトリの作成に失敗しました。正しい連続再生ファイルの保存場所を指定してください。");
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
                else
                {
                    MessageDlgUtil.ShowErrorMessage(this, "連続再生ファイルの保存場所には、存在するフォルダを指定してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // ---入力チェック
            if (this.chkNicoUsed.Checked)
            {
                // Whitespace-only input counts as empty here, although setOptionInfo stores the
                // untrimmed text.
                if (this.txtEMail.Text.Trim().Length == 0)
                {
                    MessageDlgUtil.ShowErrorMessage(this, "e-Mailを指定してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
                if (this.txtPassword.Text.Trim().Length == 0)
                {
                    MessageDlgUtil.ShowErrorMessage(this, "passwordを指定してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // ---入力チェック（フォント）
            if (this.cmbSmallFont.SelectedIndex == -1)
            {
                // SelectedIndex -1 means the loaded name matched no installed font and the user
                // has not picked one since.
                MessageDlgUtil.ShowErrorMessage(this, "小フォントを指定してください。");
                this.DialogResult = DialogResult.None;
                return;
            }
            if (this.cmbNormalFont.SelectedIndex == -1)
            {
                MessageDlgUtil.ShowErrorMessage(this, "普通フォントを指定してください。");
                this.DialogResult = DialogResult.None;
                return;
            }
            if (this.cmbLargeFont.SelectedIndex == -1)
            {
                MessageDlgUtil.ShowErrorMessage(this, "巨大フォントを指定してください。");
                this.DialogResult = DialogResult.None;
                return;
            }

            // ---入力チェック
            if (this.chkAutoComment.Checked)
            {
                // The comment folder must already exist; unlike the two paths above, no creation
                // is offered. The existence test uses the untrimmed text.
                if (this.txtCommentFolder.Text.Trim().Length == 0)
                {
                    MessageDlgUtil.ShowErrorMessage(this, "コメントファイルの保存先を指定してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
                else if (!Directory.Exists(this.txtCommentFolder.Text))
                {
                    MessageDlgUtil.ShowErrorMessage(this, "コメントファイルの指定が不正です。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // ---入力チェック
            if (!this.radioLocalMode.Checked && !this.radioPortalMode.Checked)
            {
                // Both radios can be clear only when setOptionDlg met a mode matching neither
                // case.
                MessageDlgUtil.ShowErrorMessage(this, "コメント再生モードを設定してください。", this.Text);
                this.DialogResult = DialogResult.None;

                return;
            }
            else if (!this.radioPortalMode.Checked && this.radioLocalMode.Checked && !this.chkAutoComment.Checked)
            {
                // Local mode requires auto-save to be ticked. For example, local mode with
                // auto-save off is rejected, while portal mode passes either way.
                MessageDlgUtil.ShowErrorMessage(this, "ローカル優先モードを使用する場合は、コメント自動保存設定を行ってください。", this.Text);
                this.DialogResult = DialogResult.None;

                return;
            }

            // ---入力チェック（DalvoDex Overlay設定）
            if (this.chkOverlay.Checked)
            {
                // This check tests Checked, not Enabled, so a box ticked at load but disabled by
                // the licence gate still requires valid paths.
                if (this.txtOverlayPath.Text == null || this.txtOverlayPath.Text.Trim().Length == 0)
                {
                    MessageDlgUtil.ShowErrorMessage(this, "DalvoDex Overlayのインストールパスを指定してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
                else if (!Directory.Exists(this.txtOverlayPath.Text))
                {
                    MessageDlgUtil.ShowErrorMessage(this, "DalvoDex Overlayのインストールパスの指定が不正です。");
                    this.DialogResult = DialogResult.None;
                    return;
                }

                if (this.txtliveCommentPath.Text == null || this.txtliveCommentPath.Text.Trim().Length == 0)
                {
                    MessageDlgUtil.ShowErrorMessage(this, "実況データの保管場所を指定してください。");
                    this.DialogResult = DialogResult.None;
                    return;
                }
                else if (!Directory.Exists(this.txtliveCommentPath.Text))
                {
                    MessageDlgUtil.ShowErrorMessage(this, "実況データの保管場所の指定が不正です。");
                    this.DialogResult = DialogResult.None;
                    return;
                }

                if (this.chkAA.Checked)
                {
                    // Only the AA text is checked for blankness; the count is already held within
                    // its control's range.
                    if (this.txtAAChar.Text.Trim().Length == 0)
                    {
                        MessageDlgUtil.ShowErrorMessage(this, "AA文字列を指定してください。");
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                }
            }

            // ---入力チェック（シェアウェアコード）
            if (this.shareCodeAnalyze == null && this.txtShareCode.Text.Trim().Length > 0)
            {
                // Parsing runs only when no analysis exists yet and the text is non-blank.
                // txtShareCode is read-only, so its text comes from the stored value or from the
                // share-code form.
                try
                {
                    this.shareCodeAnalyze = ShareCodeUtils.shareCodeAnalyze(this.txtShareCode.Text);
                }
                catch
                {
                    // Yes keeps the dialog open so the code can be re-entered.
                    if (MessageDlgUtil.ShowConfirmMessage(this, "シェアウェアコードが正しくありません。設定しなおしますか？", this.Text) == DialogResult.Yes)
                    {
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    else
                    {
                        // No shows a notice and continues to setOptionInfo with the analysis still
                        // null, so the gated sections are saved only if level 5 passes without a
                        // code.
                        MessageDlgUtil.ShowInfoMessage("シェアウェアコードは設定されていません。シェアウェア機能を使用する場合は正しいコードを指定してください。", this.Text);
                    }
                }
            }

            #endregion

            // ---OptionInfoに設定情報を格納
            this.setOptionInfo();
        }

        /* --- コメント保存先参照ボタンが押された時の処理 --- */
        private void btnSelFolder_Click(object sender, EventArgs e)
        {
            // The browser starts at the desktop and pre-selects the current text when it is not
            // blank. The text box changes only on OK, so cancelling keeps the current value.
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            folderDlg.RootFolder = System.Environment.SpecialFolder.Desktop;

            if (this.txtCommentFolder.Text != null && this.txtCommentFolder.Text.Trim().Length > 0)
            {
                folderDlg.SelectedPath = this.txtCommentFolder.Text;
            }

            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txtCommentFolder.Text = folderDlg.SelectedPath;
            }
        }

        /* --- 実況インストールパス参照ボタンが押された時の処理 --- */
        private void btnOverlayFolder_Click(object sender, EventArgs e)
        {
            // Same pattern as btnSelFolder_Click, applied to the overlay install path.
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            folderDlg.RootFolder = System.Environment.SpecialFolder.Desktop;

            if (this.txtOverlayPath.Text != null && this.txtOverlayPath.Text.Trim().Length > 0)
            {
                folderDlg.SelectedPath = this.txtOverlayPath.Text;
            }

            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txtOverlayPath.Text = folderDlg.SelectedPath;
            }
        }

        /* --- 実況保存先参照ボタンが押された時の処理 --- */
        private void btnRealiveFolder_Click(object sender, EventArgs e)
        {
            // Same pattern, applied to the live-comment data path.
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            folderDlg.RootFolder = System.Environment.SpecialFolder.Desktop;

            if (this.txtliveCommentPath.Text != null && this.txtliveCommentPath.Text.Trim().Length > 0)
            {
                folderDlg.SelectedPath = this.txtliveCommentPath.Text;
            }

            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txtliveCommentPath.Text = folderDlg.SelectedPath;
            }
        }

        /* --- Overlay連携チェック状態変更時の処理 --- */
        private void chkOverlay_CheckedChanged(object sender, EventArgs e)
        {
            // The overlay checkbox gates both path rows and the AA checkbox. The AA fields need
            // both boxes ticked: with overlay on and AA off, the text and count stay disabled.
            this.txtOverlayPath.Enabled = this.chkOverlay.Checked;
            this.btnOverlayFolder.Enabled = this.chkOverlay.Checked;
            this.txtliveCommentPath.Enabled = this.chkOverlay.Checked;
            this.btnRealiveFolder.Enabled = this.chkOverlay.Checked;
            this.chkAA.Enabled = this.chkOverlay.Checked;
            if (this.chkOverlay.Checked)
            {
                this.txtAAChar.Enabled = this.chkAA.Checked;
                this.numAACount.Enabled = this.chkAA.Checked;
            }
            else
            {
                this.txtAAChar.Enabled = false;
                this.numAACount.Enabled = false;
            }
        }

        /* --- Overlay AAチェック状態変更時の処理 --- */
        private void chkAA_CheckedChanged(object sender, EventArgs e)
        {
            // This also fires when setOptionDlg assigns chkAA.Checked, which can enable the AA
            // fields while overlay is off. setShareWareForm runs afterwards and corrects that.
            this.txtAAChar.Enabled = this.chkAA.Checked;
            this.numAACount.Enabled = this.chkAA.Checked;
        }

        /* --- LinkLabelがクリックされた処理 --- */
        private void linkVector_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            // The registration page's web address is given as the process file name, leaving the
            // system to open it.
            proc.StartInfo.FileName = "http://www.vector.co.jp/soft/winnt/art/se499641.html";
            proc.Start();
        }

        /* --- シェアウェアコードボタンがクリックされた処理 --- */
        private void btnShareCode_Click(object sender, EventArgs e)
        {
            // The current code and analysis go into the form. On OK both are taken back, and
            // setShareWareForm reruns so the gated controls lock or unlock at once.
            ShareCodeForm shareCodeForm = new ShareCodeForm(this.txtShareCode.Text, this.shareCodeAnalyze);

            if (shareCodeForm.ShowDialog() == DialogResult.OK)
            {
                this.txtShareCode.Text = shareCodeForm.shareCode;
                this.shareCodeAnalyze = shareCodeForm.shareCodeAnalyze;

                this.setShareWareForm();
            }
        }

        /* --- お気に入り保存先参照ボタンが押された時の処理 --- */
        private void btnFavoritePath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            folderDlg.RootFolder = System.Environment.SpecialFolder.Desktop;

            // Unlike the comment and overlay browsers, this one pre-selects the trimmed text.
            if (this.txtFavoritePath.Text.Trim().Length > 0)
            {
                folderDlg.SelectedPath = this.txtFavoritePath.Text.Trim();
            }

            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txtFavoritePath.Text = folderDlg.SelectedPath;
            }
        }

        /* --- 連続再生ファイル保存先参照ボタンが押された時の処理 --- */
        private void btnGroupPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();

            folderDlg.RootFolder = System.Environment.SpecialFolder.Desktop;

            // Trimmed the same way as the favourite path browser.
            if (this.txtGroupPath.Text.Trim().Length > 0)
            {
                folderDlg.SelectedPath = this.txtGroupPath.Text.Trim();
            }

            if (folderDlg.ShowDialog(this) == DialogResult.OK)
            {
                this.txtGroupPath.Text = folderDlg.SelectedPath;
            }
        }

        /* --- NGフィルタの「追加」ボタンを押したときの処理 --- */
        private void btnNGAdd_Click(object sender, EventArgs e)
        {
            // The dialog is given the NG list view. On OK a row is built the same way setOptionDlg
            // builds one, and the dialog is disposed whether or not the user confirmed.
            NGBox ngBox = new NGBox(this.lstNGList);

            if (ngBox.ShowDialog() == DialogResult.OK)
            {
                ListViewItem item = null;

                switch (ngBox.ngInfo.ngType)
                {
                    case NGInfoType.id:
                        item = this.lstNGList.Items.Add("id");
                        break;
                    case NGInfoType.comment:
                        item = this.lstNGList.Items.Add("comment");
                        break;
                }

                item.SubItems.Add(ngBox.ngInfo.text);

                if (ngBox.ngInfo.isRegExp)
                {
                    item.SubItems.Add("使用");
                }
                else
                {
                    item.SubItems.Add("未使用");
                }
                item.Tag = ngBox.ngInfo;
            }
            ngBox.Dispose();
        }

        /* --- NGフィルタの「編集」ボタンを押したときの処理 --- */
        private void btnNGEdit_Click(object sender, EventArgs e)
        {
            // Editing needs exactly one selected row; zero or several selected rows show an error
            // and return.
            if (this.lstNGList.SelectedItems.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "編集するNG情報を設定してください。", this.Text);
                return;
            }

            if (this.lstNGList.SelectedItems.Count > 1)
            {
                MessageDlgUtil.ShowErrorMessage(this, "編集するNG情報を一つだけ選択してください。", this.Text);
                return;
            }

            ListViewItem item = this.lstNGList.SelectedItems[0];
            // The object in Tag is passed to NGBox as the entry to edit.
            NGInfo ngInfo = (NGInfo)item.Tag;

            NGBox ngBox = new NGBox(this.lstNGList, ngInfo);

            if (ngBox.ShowDialog() == DialogResult.OK)
            {
                // Clearing the sub-items and then setting Text rebuilds the first cell, so the two
                // Adds fill the second and third columns instead of appending more.
                item.SubItems.Clear();

                switch (ngBox.ngInfo.ngType)
                {
                    case NGInfoType.id:
                        item.Text = "id";
                        break;
                    case NGInfoType.comment:
                        item.Text = "comment";
                        break;
                }

                item.SubItems.Add(ngBox.ngInfo.text);

                if (ngBox.ngInfo.isRegExp)
                {
                    item.SubItems.Add("使用");
                }
                else
                {
                    item.SubItems.Add("未使用");
                }
                // The Tag is replaced with the object the dialog returns, which is what
                // setOptionInfo will save.
                item.Tag = ngBox.ngInfo;
            }
        }

        /* --- NG設定の削除ボタン処理 --- */
        private void btnNGDelete_Click(object sender, EventArgs e)
        {
            if (this.lstNGList.SelectedItems.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "削除するNG情報を設定してください。", this.Text);
                return;
            }

            // The count is captured first, and SelectedItems[0] is removed on each pass because
            // the selection shrinks as rows leave. For example, three selected rows lead to three
            // removals of whichever row is first. NG entries are deleted without a confirmation
            // prompt.
            int itemCount = this.lstNGList.SelectedItems.Count;
            for (int i = 0; i < itemCount; i++ )
            {
                ListViewItem item = this.lstNGList.SelectedItems[0];
                this.lstNGList.Items.Remove(item);
            }

            MessageDlgUtil.ShowInfoMessage("選択したNG情報を削除しました。", this.Text);
        }

        /* --- コマンドフィルタの「追加」ボタンを押したときの処理 --- */
        private void btnCommandFilterAdd_Click(object sender, EventArgs e)
        {
            CommandFilterDlg commandDlg = new CommandFilterDlg();
            // The dialog receives checkNGCommand so it can test for duplicate command names. On OK
            // a row holding the command and its limit is added, with the PenaltyOut in Tag.
            commandDlg.onCommandCheck = new CommandFilterDlg.CommandCheckDelegate(this.checkNGCommand);

            if (commandDlg.ShowDialog(this) == DialogResult.OK)
            {
                PenaltyOut commandFilter = commandDlg.commandFilter;

                ListViewItem item = this.lstCommandLimit.Items.Add(commandFilter.command);
                item.SubItems.Add(commandFilter.limitCount.ToString());
                item.Tag = commandFilter;
            }
        }

        /* --- コマンドフィルタの「編集」ボタンを押したときの処理 --- */
        private void btnCommandFilterEdit_Click(object sender, EventArgs e)
        {
            if (this.lstCommandLimit.SelectedItems.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "編集するコマンドフィルタを選択してください。", this.Text);
                return;
            }

            // Same one-row rule as NG editing; two or more selected rows are refused.
            if (this.lstCommandLimit.SelectedItems.Count >= 2)
            {
                MessageDlgUtil.ShowErrorMessage(this, "編集するコマンドフィルタを一つだけ選択してください。", this.Text);
                return;
            }

            ListViewItem item = this.lstCommandLimit.SelectedItems[0];
            PenaltyOut commandFilter = (PenaltyOut)item.Tag;

            // The filter taken from Tag is passed in, so checkNGCommand can skip it by reference
            // while checking the edited name.
            CommandFilterDlg commandDlg = new CommandFilterDlg(commandFilter);
            commandDlg.onCommandCheck = new CommandFilterDlg.CommandCheckDelegate(this.checkNGCommand);

            if (commandDlg.ShowDialog(this) == DialogResult.OK)
            {
                // The row text, limit cell and Tag all switch to the object the dialog returns.
                commandFilter = commandDlg.commandFilter;
                item.SubItems.Clear();
                item.Text = commandFilter.command;
                item.SubItems.Add(commandFilter.limitCount.ToString());
                item.Tag = commandFilter;
            }
        }

        /* --- コマンドフィルタの「削除」ボタン処理 --- */
        private void btnCommandFilterDelete_Click(object sender, EventArgs e)
        {
            if (this.lstCommandLimit.SelectedItems.Count == 0)
            {
                MessageDlgUtil.ShowErrorMessage(this, "削除するコマンドフィルタを選択してください。", this.Text);
                return;
            }

            // Unlike NG deletion, this asks for confirmation first, then removes rows with the
            // same shrinking-selection loop.
            if (MessageDlgUtil.ShowConfirmMessage(this, "選択したコマンドフィルタを削除してもよろしいですか？", this.Text) == DialogResult.Yes)
            {
                int itemCount = this.lstCommandLimit.SelectedItems.Count;
                for (int i = 0; i < itemCount; i++)
                {
                    ListViewItem item = this.lstCommandLimit.SelectedItems[0];
                    this.lstCommandLimit.Items.Remove(item);
                }

                MessageDlgUtil.ShowInfoMessage("選択したコマンドフィルタを削除しました。", this.Text);
            }
        }

        /* --- コマンドフィルタのコマンド名が重複していないかのチェック --- */
        private bool checkNGCommand(string command, PenaltyOut except)
        {
            // Returns true when another row already uses the command. Every row is scanned, the
            // row whose Tag is the same object as except is skipped, and names are compared with
            // case-sensitive Equals. For example, with rows "a" and "b", renaming "a" to "b" finds
            // row "b" and returns true.
            Boolean result = false;

            foreach (ListViewItem item in this.lstCommandLimit.Items)
            {
                PenaltyOut filter = (PenaltyOut)item.Tag;
                if (filter != except && filter.command.Equals(command))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /* --- コマンドフィルタのコントロールの制御 --- */
        private void setCommandFilterControl()
        {
            // Called at load and on every change of the checkbox. The rows and Tags are kept while
            // disabled.
            if (this.chkCommandFilter.Checked)
            {
                this.lstCommandLimit.Enabled = true;
                this.btnCommandFilterAdd.Enabled = true;
                this.btnCommandFilterEdit.Enabled = true;
                this.btnCommandFilterDelete.Enabled = true;
            }
            else
            {
                this.lstCommandLimit.Enabled = false;
                this.btnCommandFilterAdd.Enabled = false;
                this.btnCommandFilterEdit.Enabled = false;
                this.btnCommandFilterDelete.Enabled = false;
            }
        }

        /* --- カウントフィルタをチェックしたときの処理 --- */
        private void chkCountFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the load logic; the number keeps its value while disabled.
            if (this.chkCountFilter.Checked)
            {
                this.numCountLimitCount.Enabled = true;
            }
            else
            {
                this.numCountLimitCount.Enabled = false;
            }
        }

        /* --- コマンドフィルタをチェックしたときの処理 --- */
        private void chkCommandFilter_CheckedChanged(object sender, EventArgs e)
        {
            // Shares the enable logic with setOptionDlg so the load state and the toggled state
            // follow one rule.
            this.setCommandFilterControl();
        }

        /* --- コマンドフィルタの一覧の設定 --- */
        private void setCommandFilterList()
        {
            // Cleared first so a repeated call does not duplicate rows.
            this.lstCommandLimit.Items.Clear();

            foreach (PenaltyOut item in this.optionInfo.penaltyOutOption.commandFilterList)
            {
                ListViewItem listItem = this.lstCommandLimit.Items.Add(item.command);
                listItem.SubItems.Add(item.limitCount.ToString());
                // Tag holds the result of clone() rather than the stored object. That same Tag
                // object is what edit passes as except, so the reference skip in checkNGCommand
                // matches these rows.
                listItem.Tag = item.clone();
            }
        }
    }
}
