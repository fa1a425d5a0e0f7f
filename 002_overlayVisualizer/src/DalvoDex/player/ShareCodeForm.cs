/*
 * Dialog for entering a shareware code. On OK it trims the text and passes it to
 * ShareCodeUtils.shareCodeAnalyze, storing the code and the result only when that call does not
 * throw. If the dialog is cancelled, the code and analysis passed in are returned unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalvoDex.player.utils;
using evrolin.shareware.data;

namespace DalvoDex.player
{
    /// <summary>
    /// シェアウェアコードの入力ダイアログ（コードはShareCodeUtilsで検査する）
    /// </summary>
    public class ShareCodeForm : Form
    {
        private TextBox txtShareCode;

        public string shareCode { get; private set; }
        public AnalyzeInfo shareCodeAnalyze { get; private set; }

        public ShareCodeForm(string code, AnalyzeInfo analyzeInfo)
        {
            this.shareCode = code;
            this.shareCodeAnalyze = analyzeInfo;
            this.txtShareCode = new TextBox { Name = "txtShareCode" };
            this.txtShareCode.SetBounds(10, 30, 300, 20);
            this.txtShareCode.Text = code;
            DialogUtils.layout(this, "シェアウェアコード", new Label { Text = "シェアウェアコード", Location = new Point(10, 10), AutoSize = true }, this.txtShareCode);
            DialogUtils.okButton(this).Click += this.btnOk_Click;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // The analysis runs first, so shareCode is replaced only after it succeeds; any
                // exception counts as an invalid code.
                this.shareCodeAnalyze = ShareCodeUtils.shareCodeAnalyze(this.txtShareCode.Text.Trim());
                this.shareCode = this.txtShareCode.Text.Trim();
            }
            catch (Exception)
            {
                MessageDlgUtil.ShowErrorMessage(this, "シェアウェアコードが正しくありません。", this.Text);
                // Keeps the dialog open so the code can be retyped.
                this.DialogResult = DialogResult.None;
            }
        }
    }
}
