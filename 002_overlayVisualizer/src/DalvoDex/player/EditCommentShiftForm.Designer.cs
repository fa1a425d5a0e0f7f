namespace DalvoDex.player
{
    partial class EditCommentShiftForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.cmbCommentMedia = new System.Windows.Forms.ComboBox();
            this.grpSetCommentShift = new System.Windows.Forms.GroupBox();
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
            this.lstCommentShift = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.grpPostCommentRange = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.numEndPostTime = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.numStartPostTime = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.chkPostTimeRange = new System.Windows.Forms.CheckBox();
            this.btnSaveFavorite = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPostSet = new System.Windows.Forms.Button();
            this.grpSetCommentShift.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numShiftValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numViewPos)).BeginInit();
            this.grpPostCommentRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPostTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStartPostTime)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(234, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "コメントシフトを設定するメディアを選択してください";
            // 
            // cmbCommentMedia
            // 
            this.cmbCommentMedia.BackColor = System.Drawing.SystemColors.Control;
            this.cmbCommentMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCommentMedia.ForeColor = System.Drawing.Color.Black;
            this.cmbCommentMedia.FormattingEnabled = true;
            this.cmbCommentMedia.Location = new System.Drawing.Point(14, 43);
            this.cmbCommentMedia.Name = "cmbCommentMedia";
            this.cmbCommentMedia.Size = new System.Drawing.Size(436, 20);
            this.cmbCommentMedia.TabIndex = 1;
            this.cmbCommentMedia.SelectedIndexChanged += new System.EventHandler(this.cmbCommentMedia_SelectedIndexChanged);
            // 
            // grpSetCommentShift
            // 
            this.grpSetCommentShift.Controls.Add(this.label3);
            this.grpSetCommentShift.Controls.Add(this.numShiftValue);
            this.grpSetCommentShift.Controls.Add(this.cmbVerb);
            this.grpSetCommentShift.Controls.Add(this.numViewPos);
            this.grpSetCommentShift.Controls.Add(this.label2);
            this.grpSetCommentShift.ForeColor = System.Drawing.Color.Black;
            this.grpSetCommentShift.Location = new System.Drawing.Point(14, 80);
            this.grpSetCommentShift.Name = "grpSetCommentShift";
            this.grpSetCommentShift.Size = new System.Drawing.Size(442, 53);
            this.grpSetCommentShift.TabIndex = 8;
            this.grpSetCommentShift.TabStop = false;
            this.grpSetCommentShift.Text = "コメントシフトの設定";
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
            this.cmbVerb.BackColor = System.Drawing.SystemColors.Control;
            this.cmbVerb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVerb.ForeColor = System.Drawing.Color.Black;
            this.cmbVerb.FormattingEnabled = true;
            this.cmbVerb.Items.AddRange(new object[] {
            "シフトしない",
            "前にシフトする",
            "後ろにシフトする",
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
            this.btnEdit.ForeColor = System.Drawing.Color.Black;
            this.btnEdit.Location = new System.Drawing.Point(375, 168);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 31;
            this.btnEdit.Text = "修正";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(424, 221);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(26, 23);
            this.btnDown.TabIndex = 30;
            this.btnDown.Text = "↓";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(377, 221);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(28, 23);
            this.btnUp.TabIndex = 29;
            this.btnUp.Text = "↑";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDel
            // 
            this.btnDel.Enabled = false;
            this.btnDel.ForeColor = System.Drawing.Color.Black;
            this.btnDel.Location = new System.Drawing.Point(375, 194);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 28;
            this.btnDel.Text = "削除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Enabled = false;
            this.btnAdd.ForeColor = System.Drawing.Color.Black;
            this.btnAdd.Location = new System.Drawing.Point(375, 141);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 27;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstCommentShift
            // 
            this.lstCommentShift.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lstCommentShift.FullRowSelect = true;
            this.lstCommentShift.HideSelection = false;
            this.lstCommentShift.Location = new System.Drawing.Point(14, 139);
            this.lstCommentShift.MultiSelect = false;
            this.lstCommentShift.Name = "lstCommentShift";
            this.lstCommentShift.Size = new System.Drawing.Size(349, 133);
            this.lstCommentShift.TabIndex = 26;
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
            // grpPostCommentRange
            // 
            this.grpPostCommentRange.Controls.Add(this.btnPostSet);
            this.grpPostCommentRange.Controls.Add(this.label6);
            this.grpPostCommentRange.Controls.Add(this.numEndPostTime);
            this.grpPostCommentRange.Controls.Add(this.label7);
            this.grpPostCommentRange.Controls.Add(this.label5);
            this.grpPostCommentRange.Controls.Add(this.numStartPostTime);
            this.grpPostCommentRange.Controls.Add(this.label4);
            this.grpPostCommentRange.Controls.Add(this.chkPostTimeRange);
            this.grpPostCommentRange.ForeColor = System.Drawing.Color.Black;
            this.grpPostCommentRange.Location = new System.Drawing.Point(14, 278);
            this.grpPostCommentRange.Name = "grpPostCommentRange";
            this.grpPostCommentRange.Size = new System.Drawing.Size(442, 75);
            this.grpPostCommentRange.TabIndex = 32;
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
            // btnSaveFavorite
            // 
            this.btnSaveFavorite.Location = new System.Drawing.Point(76, 370);
            this.btnSaveFavorite.Name = "btnSaveFavorite";
            this.btnSaveFavorite.Size = new System.Drawing.Size(135, 30);
            this.btnSaveFavorite.TabIndex = 34;
            this.btnSaveFavorite.Text = "お気に入りに反映する";
            this.btnSaveFavorite.UseVisualStyleBackColor = true;
            this.btnSaveFavorite.Click += new System.EventHandler(this.btnSaveFavorite_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(250, 370);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(113, 30);
            this.btnClose.TabIndex = 35;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPostSet
            // 
            this.btnPostSet.Location = new System.Drawing.Point(338, 36);
            this.btnPostSet.Name = "btnPostSet";
            this.btnPostSet.Size = new System.Drawing.Size(98, 30);
            this.btnPostSet.TabIndex = 7;
            this.btnPostSet.Text = "設定を反映";
            this.btnPostSet.UseVisualStyleBackColor = true;
            this.btnPostSet.Click += new System.EventHandler(this.btnPostSet_Click);
            // 
            // EditCommentShiftForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(462, 412);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSaveFavorite);
            this.Controls.Add(this.grpPostCommentRange);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lstCommentShift);
            this.Controls.Add(this.grpSetCommentShift);
            this.Controls.Add(this.cmbCommentMedia);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "EditCommentShiftForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "コメントシフトの設定";
            this.grpSetCommentShift.ResumeLayout(false);
            this.grpSetCommentShift.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numShiftValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numViewPos)).EndInit();
            this.grpPostCommentRange.ResumeLayout(false);
            this.grpPostCommentRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEndPostTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numStartPostTime)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbCommentMedia;
        private System.Windows.Forms.GroupBox grpSetCommentShift;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numShiftValue;
        private System.Windows.Forms.ComboBox cmbVerb;
        private System.Windows.Forms.NumericUpDown numViewPos;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListView lstCommentShift;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.GroupBox grpPostCommentRange;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numEndPostTime;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numStartPostTime;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkPostTimeRange;
        private System.Windows.Forms.Button btnSaveFavorite;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnPostSet;
    }
}
