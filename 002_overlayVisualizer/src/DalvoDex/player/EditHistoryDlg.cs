/*
 * Dialog that edits the name and start and end date-times of a live-history entry. The constructor
 * copies the values into the fields. They are written back into the same history object, in place,
 * only after OK passes its checks, so a cancelled or rejected edit leaves the history unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoDex.overlay.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    /// <summary>
    /// 実況履歴の設定（名称、取得した実況の日時範囲）を編集するダイアログ
    /// </summary>
    public class EditHistoryDlg : Form
    {
        private RealiveHistory history;
        private TextBox txtName;
        private DateTimePicker dtpStart;
        private DateTimePicker dtpEnd;

        public EditHistoryDlg(RealiveHistory history)
        {
            this.history = history;
            this.txtName = new TextBox { Name = "txtName" };
            this.txtName.SetBounds(100, 10, 210, 20);
            this.txtName.Text = history.realiveInfo.RealiveName;
            // Tops 40 and 70 line the pickers up with their labels at 43 and 73.
            this.dtpStart = createPicker(40, history.startDate);
            this.dtpEnd = createPicker(70, history.endDate);
            DialogUtils.layout(this, "実況履歴の編集", new Label { Text = "名称", Location = new Point(10, 13), AutoSize = true }, this.txtName,
                               new Label { Text = "開始日時", Location = new Point(10, 43), AutoSize = true }, this.dtpStart,
                               new Label { Text = "終了日時", Location = new Point(10, 73), AutoSize = true }, this.dtpEnd);
            DialogUtils.okButton(this).Click += this.btnOk_Click;
        }

        private static DateTimePicker createPicker(int top, DateTime value)
        {
            DateTimePicker picker = new DateTimePicker();
            picker.Format = DateTimePickerFormat.Custom;
            picker.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            picker.SetBounds(100, top, 210, 20);
            // A date outside the picker's MinDate to MaxDate range throws
            // ArgumentOutOfRangeException here.
            picker.Value = value;
            return picker;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string msg = null;
            if (this.txtName.Text.Trim().Length == 0)
            {
                msg = "名称を指定してください。";
            }
            else if (this.dtpStart.Value > this.dtpEnd.Value)
            {
                msg = "開始日時は終了日時より前にしてください。";
            }
            if (msg != null)
            {
                MessageDlgUtil.ShowErrorMessage(this, msg, this.Text);
                // Clearing the OK result keeps the dialog open so the user can correct the input.
                this.DialogResult = DialogResult.None;
                return;
            }
            // The name is trimmed before it is stored, as it was when checked above.
            this.history.realiveInfo.RealiveName = this.txtName.Text.Trim();
            this.history.startDate = this.dtpStart.Value;
            this.history.endDate = this.dtpEnd.Value;
        }
    }
}
