/*
 * Dialog for one penalty-out command filter, made of a command and a comment limit. The
 * constructor builds the fields and has DialogUtils lay them out with OK and Cancel buttons. The
 * OK handler checks the input and, if it passes, stores a new PenaltyOut in commandFilter;
 * otherwise it keeps the dialog open. A filter passed in pre-fills the fields and is given to
 * onCommandCheck as the one to leave out of the duplicate check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    /// <summary>
    /// ペナルティアウトのコマンドフィルタ（コマンドと上限コメント数）の入力ダイアログ
    /// </summary>
    public class CommandFilterDlg : Form
    {
        /// <summary>
        /// 登録済みのコマンドかを調べる（except：編集中のフィルタ）
        /// </summary>
        public delegate bool CommandCheckDelegate(string command, PenaltyOut except);

        /// <summary>
        /// When this is null, duplicate commands are not checked.
        /// </summary>
        public CommandCheckDelegate onCommandCheck { get; set; }
        /// <summary>
        /// This stays null unless OK passes the checks; the filter given to the constructor is
        /// never changed, since OK builds a new instance.
        /// </summary>
        public PenaltyOut commandFilter { get; private set; }

        private PenaltyOut except;
        private TextBox txtCommand;
        private NumericUpDown numLimitCount;

        public CommandFilterDlg() : this(null)
        {
        }

        public CommandFilterDlg(PenaltyOut commandFilter)
        {
            this.except = commandFilter;
            this.txtCommand = new TextBox { Name = "txtCommand" };
            this.txtCommand.SetBounds(120, 10, 190, 20);
            this.numLimitCount = new NumericUpDown();
            this.numLimitCount.SetBounds(120, 40, 80, 20);
            // Value must stay between Minimum (0 by default) and 99999; assigning a limitCount
            // outside that range throws ArgumentOutOfRangeException.
            this.numLimitCount.Maximum = 99999;
            if (commandFilter != null)
            {
                this.txtCommand.Text = commandFilter.command;
                this.numLimitCount.Value = commandFilter.limitCount;
            }
            DialogUtils.layout(this, "コマンドフィルタ", new Label { Text = "コマンド", Location = new Point(10, 13), AutoSize = true }, this.txtCommand,
                               new Label { Text = "上限コメント数", Location = new Point(10, 43), AutoSize = true }, this.numLimitCount);
            DialogUtils.okButton(this).Click += this.btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string command = this.txtCommand.Text.Trim();
            string msg = null;
            if (command.Length == 0)
            {
                msg = "コマンドを指定してください。";
            }
            else if (this.onCommandCheck != null && this.onCommandCheck(command, this.except))
            {
                msg = "既に登録されているコマンドです。";
            }
            if (msg != null)
            {
                MessageDlgUtil.ShowErrorMessage(this, msg, this.Text);
                // The OK button carries DialogResult.OK and would close the form; resetting it to
                // None keeps the dialog open after the error.
                this.DialogResult = DialogResult.None;
                return;
            }
            // The trimmed command is stored, so " cmd " becomes "cmd". The decimal Value is cast
            // to int.
            this.commandFilter = new PenaltyOut { command = command, limitCount = (int)this.numLimitCount.Value };
        }
    }
}
