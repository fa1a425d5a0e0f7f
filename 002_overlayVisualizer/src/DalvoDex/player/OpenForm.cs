/*
 * Dark message window shown while a file is opened. Once it appears, it centres itself over the
 * main form, hands itself and the favourite to mainform.OpenFile, and closes as soon as that call
 * returns; with no favourite it closes straight away. setText changes the message and recentres
 * the label inside the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DalvoDex.player
{
    /// <summary>
    /// 「ファイルを開いています」メッセージダイアログクラス
    /// </summary>
    public class OpenForm : Form
    {
        /// <summary>
        /// メインフォーム
        /// </summary>
        private MediaPlayerForm mainform;
        /// <summary>
        /// お気に入り情報
        /// </summary>
        private FavoriteInfo favorInfo;

        private System.ComponentModel.IContainer components = null;
        private Label label1;

        /// <summary>
        /// コンストラクタ（メインフォームの現在のお気に入りを開く）
        /// </summary>
        /// <param name="mainform">メインフォーム</param>
        public OpenForm(MediaPlayerForm mainform) : this(mainform, mainform.currentFavorInfo)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mainform">メインフォーム</param>
        public OpenForm(MediaPlayerForm mainform, FavoriteInfo favorInfo)
        {
            InitializeComponent();
            this.mainform = mainform;
            this.favorInfo = favorInfo;
        }

        /// <summary>
        /// フォーム表示直後イベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント</param>
        void OpenFormShown(object sender, EventArgs e) {
            // Clears the designer's placeholder text.
            label1.Text = "";
            // Example: a main form at Left 100 and Width 800, with this window 360 wide, gives x =
            // 100 + (800 - 360) / 2 = 320; y is worked out the same way from Top and Height.
            int x = mainform.Left + (mainform.Width - this.Width) / 2;
            int y = mainform.Top + (mainform.Height - this.Height) / 2;
            this.Location = new System.Drawing.Point(x, y);

            if (favorInfo != null)
            {
                // Runs on the UI thread inside the Shown handler, so the Close below happens only
                // after this call has finished.
                this.mainform.OpenFile(this, favorInfo);
            }

            this.Close();
        }

        /// <summary>
        /// 表示文字列を変更し、常にセンタリング表示する
        /// </summary>
        /// <param name="text">表示文字列</param>
        public void setText(string text) {
            label1.Text = text;
            // With the label's fixed width of 260 and a 360-wide window, x = (360 - 260) / 2 = 50.
            int x = (this.Width - label1.Width) / 2;
            int y = (this.Height - label1.Height) / 2;
            label1.Location = new System.Drawing.Point(x, y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(45, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OpenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(13)))), ((int)(((byte)(13)))));
            this.ClientSize = new System.Drawing.Size(344, 194);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OpenForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.OpenFormShown);
            this.ResumeLayout(false);
        }
    }
}
