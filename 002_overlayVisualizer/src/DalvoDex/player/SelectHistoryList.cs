/*
 * Dialog for picking one live history. Nested categories are flattened so only non-category
 * entries are listed. The histories list holds the entries in the same order as the ListBox items,
 * so the selected index maps straight to an entry. The entry whose historyId matches current is
 * preselected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    /// <summary>
    /// 実況履歴から一件を選ぶダイアログ
    /// </summary>
    public class SelectHistoryList : Form
    {
        private ListBox lstHistory;
        private List<RealiveHistory> histories;

        public RealiveHistory selectHistory { get; private set; }

        public SelectHistoryList(RealiveHistoryList historyList, RealiveHistory current)
        {
            // Items are added to histories and lstHistory in the same order; filtering or sorting
            // one without the other breaks the index mapping in btnOk_Click.
            this.histories = new List<RealiveHistory>();
            this.lstHistory = new ListBox { Name = "lstHistory" };
            this.lstHistory.SetBounds(10, 10, 300, 120);
            addHistory(historyList.historyList);
            foreach (RealiveHistory history in this.histories)
            {
                int index = this.lstHistory.Items.Add((history.category != null ? history.category.categoryName + " / " : "") + history.realiveInfo.RealiveName);
                // If several entries share the current historyId, the last one added stays
                // selected.
                if (current != null && history.historyId.Equals(current.historyId))
                {
                    this.lstHistory.SelectedIndex = index;
                }
            }
            DialogUtils.layout(this, "実況履歴の選択", this.lstHistory);
            DialogUtils.okButton(this).Click += this.btnOk_Click;
        }

        // カテゴリの中の履歴も並べる
        private void addHistory(List<RealiveHistory> list)
        {
            foreach (RealiveHistory history in list)
            {
                // A category adds only its children, recursing to any depth, and never appears
                // itself.
                if (history.dataType == RealiveDataType.category)
                {
                    addHistory(history.childs);
                }
                else
                {
                    this.histories.Add(history);
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (this.lstHistory.SelectedIndex == -1)
            {
                MessageDlgUtil.ShowErrorMessage(this, "実況履歴を選択してください。", this.Text);
                // With nothing selected, clearing the result keeps the dialog open.
                this.DialogResult = DialogResult.None;
                return;
            }
            this.selectHistory = this.histories[this.lstHistory.SelectedIndex];
        }
    }
}
