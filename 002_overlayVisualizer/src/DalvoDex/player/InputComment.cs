/*
 * Small always-on-top dialog that sends a command string and comment text for the player's current
 * position through MediaPlayerForm.PostComment on a separate thread, then reports the integer
 * result code as a message in the status strip.
 */
using System;
using System.Windows.Forms;

using DalvoDex.player.core;

namespace DalvoDex.player
{
    public class InputComment : System.Windows.Forms.Form
    {
		/// <summary>
		/// Supplies the current playback position and carries out the post.
		/// </summary>
		MediaPlayerForm mainForm;
        private System.ComponentModel.IContainer components;
        private ToolStripStatusLabel tssMesage;
        private StatusStrip statusStrip1;
        private Button btnComment;
        private TextBox txtComment;
        private Label label2;
        private TextBox txtCommand;
        private Label label1;
        private ToolStripStatusLabel toolStripStatusLabel1;


        public InputComment(MediaPlayerForm mainForm)
        {
            InitializeComponent();
            this.mainForm = mainForm;
        }

        private void BtnCommentClick(object sender, EventArgs e)
        {
            // An empty comment is refused with a message and nothing is sent; the command may be
            // empty.
            if (this.txtComment.Text == "") {
                this.tssMesage.Text = "コメントを入力してください。";
                return;
            }
            this.tssMesage.Text = "コメント送信中...";

            PostCommentResult callback = new PostCommentResult(this.PostCommentCallBack);
            // Position and texts are read on the UI thread before the worker starts, so the worker
            // never touches the controls.
            double currentPos = mainForm.currentPosition;
            string command = this.txtCommand.Text;
            string comment = this.txtComment.Text;

            // Posting runs on its own thread so the dialog stays responsive while the comment is
            // sent.
            System.Threading.Thread thbbs = new System.Threading.Thread(() =>
            {
                mainForm.PostComment(currentPos, command, comment, callback);
            });
            thbbs.Start();
        }

        public void PostCommentCallBack(int nRet)
        {
            // The comment box is cleared only on success (0); any code not listed leaves the
            // status at the sending message.
            switch (nRet)
            {
                case 0:
                    this.tssMesage.Text = "コメントを送信しました。";
                    this.txtComment.Text = "";
                    break;
                case -1:
                    this.tssMesage.Text = "コメント送信に失敗しました。";
                    break;
                case -97:
                    this.tssMesage.Text = "実況履歴を指定した場合は、コメント投稿できません。";
                    break;
                case -98:
                    this.tssMesage.Text = "コメントの投稿先がありません。";
                    break;
                case -99:
                    this.tssMesage.Text = "コメント再生時間をオーバーしています。";
                    break;
                case -100:
                    this.tssMesage.Text = "動画が選択されていません。";
                    break;
            }
        }


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            txtCommand = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            txtComment = new System.Windows.Forms.TextBox();
            btnComment = new System.Windows.Forms.Button();
            statusStrip1 = new System.Windows.Forms.StatusStrip();
            tssMesage = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            statusStrip1.SuspendLayout();
            SuspendLayout();
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(48, 15);
            label1.TabIndex = 0;
            label1.Text = "コマンド";
            txtCommand.Location = new System.Drawing.Point(12, 27);
            txtCommand.MaxLength = 30;
            txtCommand.Name = "txtCommand";
            txtCommand.Size = new System.Drawing.Size(113, 19);
            txtCommand.TabIndex = 1;
            label2.Location = new System.Drawing.Point(131, 9);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(82, 15);
            label2.TabIndex = 2;
            label2.Text = "コメント";
            txtComment.Location = new System.Drawing.Point(131, 27);
            txtComment.MaxLength = 200;
            txtComment.Name = "txtComment";
            txtComment.Size = new System.Drawing.Size(304, 19);
            txtComment.TabIndex = 3;
            btnComment.Location = new System.Drawing.Point(441, 27);
            btnComment.Name = "btnComment";
            btnComment.Size = new System.Drawing.Size(75, 23);
            btnComment.TabIndex = 4;
            btnComment.Text = "コメント";
            btnComment.UseVisualStyleBackColor = true;
            btnComment.Click += new System.EventHandler(this.BtnCommentClick);
            statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tssMesage, toolStripStatusLabel1 });
            statusStrip1.Location = new System.Drawing.Point(0, 49);
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new System.Drawing.Size(513, 23);
            statusStrip1.TabIndex = 5;
            statusStrip1.Text = "statusStrip1";
            tssMesage.Name = "tssMesage";
            tssMesage.Size = new System.Drawing.Size(0, 18);
            toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            toolStripStatusLabel1.Size = new System.Drawing.Size(134, 18);
            toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(513, 72);
            ControlBox = false;
            Controls.Add(statusStrip1);
            Controls.Add(btnComment);
            Controls.Add(txtComment);
            Controls.Add(label2);
            Controls.Add(txtCommand);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputComment";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "コメント入力";
            TopMost = true;
            statusStrip1.ResumeLayout(false);
            statusStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

		}
		#endregion

    }
}
