namespace DalvoDex.player
{
    partial class EditGraphViewDlg
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.chkSumGraphView = new System.Windows.Forms.CheckBox();
            this.label39 = new System.Windows.Forms.Label();
            this.cmbSumGraphColor = new System.Windows.Forms.ComboBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.chkTimeLineView = new System.Windows.Forms.CheckBox();
            this.label40 = new System.Windows.Forms.Label();
            this.cmbTimeLineColor = new System.Windows.Forms.ComboBox();
            this.cmbCommentGraphColor = new System.Windows.Forms.ComboBox();
            this.label41 = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.SuspendLayout();
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(21, 20);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(90, 12);
            this.label37.TabIndex = 40;
            this.label37.Text = "グラフビューの設定";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label38.ForeColor = System.Drawing.Color.Red;
            this.label38.Location = new System.Drawing.Point(118, 20);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(102, 12);
            this.label38.TabIndex = 39;
            this.label38.Text = "（シェアウェア機能）";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.chkSumGraphView);
            this.groupBox12.Controls.Add(this.label39);
            this.groupBox12.Controls.Add(this.cmbSumGraphColor);
            this.groupBox12.Location = new System.Drawing.Point(23, 165);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(472, 85);
            this.groupBox12.TabIndex = 38;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "累計グラフの設定";
            // 
            // chkSumGraphView
            // 
            this.chkSumGraphView.AutoSize = true;
            this.chkSumGraphView.Location = new System.Drawing.Point(16, 28);
            this.chkSumGraphView.Name = "chkSumGraphView";
            this.chkSumGraphView.Size = new System.Drawing.Size(266, 16);
            this.chkSumGraphView.TabIndex = 17;
            this.chkSumGraphView.Text = "累計グラフを表示する（グラフビューで変更可能です）";
            this.chkSumGraphView.UseVisualStyleBackColor = true;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(14, 57);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(76, 12);
            this.label39.TabIndex = 16;
            this.label39.Text = "累計グラフの色";
            // 
            // cmbSumGraphColor
            // 
            this.cmbSumGraphColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSumGraphColor.FormattingEnabled = true;
            this.cmbSumGraphColor.Items.AddRange(new object[] {
            "white",
            "red",
            "pink",
            "orange",
            "yellow",
            "green",
            "cyan",
            "blue",
            "purple",
            "black"});
            this.cmbSumGraphColor.Location = new System.Drawing.Point(133, 54);
            this.cmbSumGraphColor.Name = "cmbSumGraphColor";
            this.cmbSumGraphColor.Size = new System.Drawing.Size(191, 20);
            this.cmbSumGraphColor.TabIndex = 15;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.chkTimeLineView);
            this.groupBox13.Controls.Add(this.label40);
            this.groupBox13.Controls.Add(this.cmbTimeLineColor);
            this.groupBox13.Location = new System.Drawing.Point(23, 71);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(472, 88);
            this.groupBox13.TabIndex = 37;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = "タイムラインの設定";
            // 
            // chkTimeLineView
            // 
            this.chkTimeLineView.AutoSize = true;
            this.chkTimeLineView.Location = new System.Drawing.Point(16, 27);
            this.chkTimeLineView.Name = "chkTimeLineView";
            this.chkTimeLineView.Size = new System.Drawing.Size(278, 16);
            this.chkTimeLineView.TabIndex = 19;
            this.chkTimeLineView.Text = "タイムラインを表示する（グラフビューで変更可能です。）";
            this.chkTimeLineView.UseVisualStyleBackColor = true;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(16, 56);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(80, 12);
            this.label40.TabIndex = 17;
            this.label40.Text = "タイムラインの色";
            // 
            // cmbTimeLineColor
            // 
            this.cmbTimeLineColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTimeLineColor.FormattingEnabled = true;
            this.cmbTimeLineColor.Items.AddRange(new object[] {
            "white",
            "red",
            "pink",
            "orange",
            "yellow",
            "green",
            "cyan",
            "blue",
            "purple",
            "black"});
            this.cmbTimeLineColor.Location = new System.Drawing.Point(133, 53);
            this.cmbTimeLineColor.Name = "cmbTimeLineColor";
            this.cmbTimeLineColor.Size = new System.Drawing.Size(191, 20);
            this.cmbTimeLineColor.TabIndex = 18;
            // 
            // cmbCommentGraphColor
            // 
            this.cmbCommentGraphColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCommentGraphColor.FormattingEnabled = true;
            this.cmbCommentGraphColor.Items.AddRange(new object[] {
            "white",
            "red",
            "pink",
            "orange",
            "yellow",
            "green",
            "cyan",
            "blue",
            "purple",
            "black"});
            this.cmbCommentGraphColor.Location = new System.Drawing.Point(156, 45);
            this.cmbCommentGraphColor.Name = "cmbCommentGraphColor";
            this.cmbCommentGraphColor.Size = new System.Drawing.Size(191, 20);
            this.cmbCommentGraphColor.TabIndex = 36;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(37, 48);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(85, 12);
            this.label41.TabIndex = 35;
            this.label41.Text = "コメントグラフの色";
            // 
            // btnEdit
            // 
            this.btnEdit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnEdit.Location = new System.Drawing.Point(110, 265);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(110, 36);
            this.btnEdit.TabIndex = 21;
            this.btnEdit.Text = "変更";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.BtnEditClick);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(291, 265);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(102, 36);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "キャンセル";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // EditGraphViewDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 321);
            this.Controls.Add(this.label37);
            this.Controls.Add(this.label38);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox12);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.groupBox13);
            this.Controls.Add(this.cmbCommentGraphColor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditGraphViewDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "グラフビューの編集";
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.CheckBox chkSumGraphView;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.ComboBox cmbSumGraphColor;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.CheckBox chkTimeLineView;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox cmbTimeLineColor;
        private System.Windows.Forms.ComboBox cmbCommentGraphColor;
        private System.Windows.Forms.Label label41;
    }
}
