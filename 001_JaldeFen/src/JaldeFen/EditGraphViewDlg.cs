/*
 * Edits the graph view settings of one FavoriteInfo entry: comment graph colour, timeline
 * visibility and colour, and cumulative graph visibility and colour. The constructor loads the
 * controls from the entry's own option, or from the global OptionInfo when the entry has none. It
 * then enables the controls only when ShareCodeUtils.isShareLevel5 passes. On confirmation, the
 * edit button writes the control values back into the entry.
 */
using System;
using System.Windows.Forms;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    public partial class EditGraphViewDlg : Form
    {
        /// <summary>
        /// 最上位ノードのText
        /// </summary>
        private const string ROOT_NODETEXT = "お気に入り";
        FavoriteInfo selectInfo;
        DalvoDex.player.data.OptionInfo optionInfo;
        /// <summary>
        /// Taken once when the dialog opens and passed to the level check made at save time.
        /// </summary>
        DateTime orderStartDate;

        public EditGraphViewDlg(FavoriteInfo selectInfo, DalvoDex.player.data.OptionInfo optionInfo)
        {
            InitializeComponent();
            this.selectInfo = selectInfo;
            this.optionInfo = optionInfo;
	    orderStartDate=DateTime.Now;
            // Must follow InitializeComponent, because it writes to the controls created there.
            setGraphOption();
        }

        /// <summary>
        /// A non-null return is shown as an error by BtnEditClick, and the dialog stays open.
        /// </summary>
        private string validate()
        {

            return null;
        }
        private void BtnCloseClick(object sender, EventArgs e)
        {
            Close();
        }

        private void setGraphOption()
        {
            // The entry's own settings take precedence. The fallback branch reads
            // optionInfo.graphViewOption with no null check, so that must be set.
            if (selectInfo.graphViewOption != null)
            {
                cmbCommentGraphColor.Text = selectInfo.graphViewOption.commentGraphColor;
                chkTimeLineView.Checked = selectInfo.graphViewOption.isTimeLine;
                cmbTimeLineColor.Text = selectInfo.graphViewOption.timeLineColor;
                chkSumGraphView.Checked = selectInfo.graphViewOption.isSumGraph;
                cmbSumGraphColor.Text = selectInfo.graphViewOption.sumGraphColor;
            }
            else
            {
                cmbCommentGraphColor.Text = optionInfo.graphViewOption.commentGraphColor;
                chkTimeLineView.Checked = optionInfo.graphViewOption.isTimeLine;
                cmbTimeLineColor.Text = optionInfo.graphViewOption.timeLineColor;
                chkSumGraphView.Checked = optionInfo.graphViewOption.isSumGraph;
                cmbSumGraphColor.Text = optionInfo.graphViewOption.sumGraphColor;

            }
            if (ShareCodeUtils.isShareLevel5(optionInfo))
            {
                cmbCommentGraphColor.Enabled = true;
                chkTimeLineView.Enabled = true;
                cmbTimeLineColor.Enabled = true;
                chkSumGraphView.Enabled = true;
                cmbSumGraphColor.Enabled = true;
            }
            else
            {
                cmbCommentGraphColor.Enabled = false;
                chkTimeLineView.Enabled = false;
                cmbTimeLineColor.Enabled = false;
                chkSumGraphView.Enabled = false;
                cmbSumGraphColor.Enabled = false;
            }
        }

        private void BtnEditClick(object sender, EventArgs e)
        {
            string msg = validate();
            if (msg != null)
            {
                DalvoDex.player.utils.MessageDlgUtil.ShowErrorMessage(this, msg);
                // btnEdit is given DialogResult.OK in the designer, so resetting to None stops the
                // form from closing.
                this.DialogResult = DialogResult.None;
                return;
            }
            if (DalvoDex.player.utils.MessageDlgUtil.ShowConfirmMessage(this, "グラフビューの設定を変更してよろしいですか？", "グラフビューの設定変更") == DialogResult.Yes)
            {
		// If this check fails, the entry is left unchanged, but the dialog still closes with OK.
		if(ShareCodeUtils.isShareLevel5( optionInfo, orderStartDate)){
			if (selectInfo.graphViewOption == null)
			{
				// Created only on save; after that, setGraphOption reads this instead of the
				// global defaults.
				selectInfo.graphViewOption = new GraphViewOption();
			}

			selectInfo.graphViewOption.commentGraphColor =cmbCommentGraphColor.Text;
			selectInfo.graphViewOption.isTimeLine = chkTimeLineView.Checked;
			selectInfo.graphViewOption.timeLineColor = cmbTimeLineColor.Text;
			selectInfo.graphViewOption.isSumGraph = chkSumGraphView.Checked;
			selectInfo.graphViewOption.sumGraphColor = cmbSumGraphColor.Text;
		}
            }
            else
            {
                // Declining the confirmation keeps the dialog open for further edits.
                this.DialogResult = DialogResult.None;
                return;
            }
        }
	}
}
