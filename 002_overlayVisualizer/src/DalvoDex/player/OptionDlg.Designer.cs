namespace DalvoDex.player
{
    partial class OptionDlg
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label38 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.numLoadCommentInterval = new System.Windows.Forms.NumericUpDown();
            this.label36 = new System.Windows.Forms.Label();
            this.radioPortalMode = new System.Windows.Forms.RadioButton();
            this.radioLocalMode = new System.Windows.Forms.RadioButton();
            this.label35 = new System.Windows.Forms.Label();
            this.numRecentLoadCommentInterval = new System.Windows.Forms.NumericUpDown();
            this.label34 = new System.Windows.Forms.Label();
            this.chkAutoOldComment = new System.Windows.Forms.CheckBox();
            this.btnSelFolder = new System.Windows.Forms.Button();
            this.txtCommentFolder = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.chkAutoComment = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.upUpDownCommentViewTime = new System.Windows.Forms.NumericUpDown();
            this.label21 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.upCommentSpeed = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkFontShadow = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cmbColor = new System.Windows.Forms.ComboBox();
            this.upLarge = new System.Windows.Forms.NumericUpDown();
            this.upNormal = new System.Windows.Forms.NumericUpDown();
            this.upSmall = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbLargeFont = new System.Windows.Forms.ComboBox();
            this.cmbNormalFont = new System.Windows.Forms.ComboBox();
            this.cmbSmallFont = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkNicoUsed = new System.Windows.Forms.CheckBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtEMail = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.btnGroupPath = new System.Windows.Forms.Button();
            this.txtGroupPath = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.btnFavoritePath = new System.Windows.Forms.Button();
            this.txtFavoritePath = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.label41 = new System.Windows.Forms.Label();
            this.btnNGDelete = new System.Windows.Forms.Button();
            this.btnNGEdit = new System.Windows.Forms.Button();
            this.btnNGAdd = new System.Windows.Forms.Button();
            this.lstNGList = new System.Windows.Forms.ListView();
            this.columnNGType = new System.Windows.Forms.ColumnHeader();
            this.columnText = new System.Windows.Forms.ColumnHeader();
            this.ColumnRegExp = new System.Windows.Forms.ColumnHeader();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.label32 = new System.Windows.Forms.Label();
            this.btnShareCode = new System.Windows.Forms.Button();
            this.txtShareCode = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.linkVector = new System.Windows.Forms.LinkLabel();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label29 = new System.Windows.Forms.Label();
            this.chkOverlay = new System.Windows.Forms.CheckBox();
            this.btnRealiveFolder = new System.Windows.Forms.Button();
            this.txtliveCommentPath = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label16 = new System.Windows.Forms.Label();
            this.numAACount = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.txtAAChar = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.chkAA = new System.Windows.Forms.CheckBox();
            this.btnOverlayFolder = new System.Windows.Forms.Button();
            this.txtOverlayPath = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.label31 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chkSumGraphView = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cmbSumGraphColor = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkTimeLineView = new System.Windows.Forms.CheckBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cmbTimeLineColor = new System.Windows.Forms.ComboBox();
            this.cmbCommentGraphColor = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.grpPenaltyOut = new System.Windows.Forms.GroupBox();
            this.btnCommandFilterDelete = new System.Windows.Forms.Button();
            this.btnCommandFilterEdit = new System.Windows.Forms.Button();
            this.btnCommandFilterAdd = new System.Windows.Forms.Button();
            this.lstCommandLimit = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.chkCommandFilter = new System.Windows.Forms.CheckBox();
            this.label52 = new System.Windows.Forms.Label();
            this.numCountLimitCount = new System.Windows.Forms.NumericUpDown();
            this.label53 = new System.Windows.Forms.Label();
            this.chkCountFilter = new System.Windows.Forms.CheckBox();
            this.tabPage3.SuspendLayout();
            this.groupBox7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLoadCommentInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRecentLoadCommentInterval)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upUpDownCommentViewTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upCommentSpeed)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upLarge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upNormal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.upSmall)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage8.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAACount)).BeginInit();
            this.tabPage5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage9.SuspendLayout();
            this.grpPenaltyOut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCountLimitCount)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(139, 395);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(109, 29);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 395);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(103, 29);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox7);
            this.tabPage3.Controls.Add(this.chkAutoOldComment);
            this.tabPage3.Controls.Add(this.btnSelFolder);
            this.tabPage3.Controls.Add(this.txtCommentFolder);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.chkAutoComment);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(551, 344);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "コメント設定";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label38);
            this.groupBox7.Controls.Add(this.label33);
            this.groupBox7.Controls.Add(this.label37);
            this.groupBox7.Controls.Add(this.numLoadCommentInterval);
            this.groupBox7.Controls.Add(this.label36);
            this.groupBox7.Controls.Add(this.radioPortalMode);
            this.groupBox7.Controls.Add(this.radioLocalMode);
            this.groupBox7.Controls.Add(this.label35);
            this.groupBox7.Controls.Add(this.numRecentLoadCommentInterval);
            this.groupBox7.Controls.Add(this.label34);
            this.groupBox7.Location = new System.Drawing.Point(22, 150);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(503, 175);
            this.groupBox7.TabIndex = 6;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "コメント再生モード";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label38.ForeColor = System.Drawing.Color.Red;
            this.label38.Location = new System.Drawing.Point(23, 115);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(434, 12);
            this.label38.TabIndex = 11;
            this.label38.Text = "（0を指定した場合は、ファイルがない場合を除いてコメント取得を行わなくなります。）";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(23, 69);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(365, 12);
            this.label33.TabIndex = 10;
            this.label33.Text = "（お気に入りに登録されてから1週間を経過していないものが対象になります。）";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(373, 94);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(29, 12);
            this.label37.TabIndex = 9;
            this.label37.Text = "時間";
            // 
            // numLoadCommentInterval
            // 
            this.numLoadCommentInterval.Location = new System.Drawing.Point(271, 91);
            this.numLoadCommentInterval.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numLoadCommentInterval.Name = "numLoadCommentInterval";
            this.numLoadCommentInterval.Size = new System.Drawing.Size(88, 19);
            this.numLoadCommentInterval.TabIndex = 8;
            this.numLoadCommentInterval.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(23, 94);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(147, 12);
            this.label36.TabIndex = 7;
            this.label36.Text = "お気に入りのコメント取得間隔";
            // 
            // radioPortalMode
            // 
            this.radioPortalMode.AutoSize = true;
            this.radioPortalMode.Location = new System.Drawing.Point(6, 140);
            this.radioPortalMode.Name = "radioPortalMode";
            this.radioPortalMode.Size = new System.Drawing.Size(99, 16);
            this.radioPortalMode.TabIndex = 6;
            this.radioPortalMode.TabStop = true;
            this.radioPortalMode.Text = "常時接続モード";
            this.radioPortalMode.UseVisualStyleBackColor = true;
            // 
            // radioLocalMode
            // 
            this.radioLocalMode.AutoSize = true;
            this.radioLocalMode.Location = new System.Drawing.Point(6, 18);
            this.radioLocalMode.Name = "radioLocalMode";
            this.radioLocalMode.Size = new System.Drawing.Size(113, 16);
            this.radioLocalMode.TabIndex = 5;
            this.radioLocalMode.TabStop = true;
            this.radioLocalMode.Text = "ローカル優先モード";
            this.radioLocalMode.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(373, 47);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(29, 12);
            this.label35.TabIndex = 4;
            this.label35.Text = "時間";
            // 
            // numRecentLoadCommentInterval
            // 
            this.numRecentLoadCommentInterval.Location = new System.Drawing.Point(271, 42);
            this.numRecentLoadCommentInterval.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numRecentLoadCommentInterval.Name = "numRecentLoadCommentInterval";
            this.numRecentLoadCommentInterval.Size = new System.Drawing.Size(88, 19);
            this.numRecentLoadCommentInterval.TabIndex = 3;
            this.numRecentLoadCommentInterval.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(23, 47);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(234, 12);
            this.label34.TabIndex = 2;
            this.label34.Text = "新規および最近のお気に入りのコメント取得間隔";
            // 
            // chkAutoOldComment
            // 
            this.chkAutoOldComment.AutoSize = true;
            this.chkAutoOldComment.Location = new System.Drawing.Point(22, 116);
            this.chkAutoOldComment.Name = "chkAutoOldComment";
            this.chkAutoOldComment.Size = new System.Drawing.Size(288, 16);
            this.chkAutoOldComment.TabIndex = 5;
            this.chkAutoOldComment.Text = "同一動画の古いコメントがある場合は自動的に削除する";
            this.chkAutoOldComment.UseVisualStyleBackColor = true;
            // 
            // btnSelFolder
            // 
            this.btnSelFolder.Location = new System.Drawing.Point(455, 72);
            this.btnSelFolder.Name = "btnSelFolder";
            this.btnSelFolder.Size = new System.Drawing.Size(30, 27);
            this.btnSelFolder.TabIndex = 4;
            this.btnSelFolder.Text = "…";
            this.btnSelFolder.UseVisualStyleBackColor = true;
            this.btnSelFolder.Click += new System.EventHandler(this.btnSelFolder_Click);
            // 
            // txtCommentFolder
            // 
            this.txtCommentFolder.Location = new System.Drawing.Point(144, 76);
            this.txtCommentFolder.Name = "txtCommentFolder";
            this.txtCommentFolder.Size = new System.Drawing.Size(305, 19);
            this.txtCommentFolder.TabIndex = 3;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(20, 79);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(118, 12);
            this.label11.TabIndex = 2;
            this.label11.Text = "コメントファイルの保存先";
            // 
            // chkAutoComment
            // 
            this.chkAutoComment.AutoSize = true;
            this.chkAutoComment.Location = new System.Drawing.Point(22, 40);
            this.chkAutoComment.Name = "chkAutoComment";
            this.chkAutoComment.Size = new System.Drawing.Size(270, 16);
            this.chkAutoComment.TabIndex = 1;
            this.chkAutoComment.Text = "ダウンロードしたコメントを自動的にファイルに保存する";
            this.chkAutoComment.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(20, 14);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(217, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "コメント情報の自動保存について設定します。";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(551, 344);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "表示設定";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label23);
            this.groupBox3.Controls.Add(this.label22);
            this.groupBox3.Controls.Add(this.upUpDownCommentViewTime);
            this.groupBox3.Controls.Add(this.label21);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.upCommentSpeed);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Location = new System.Drawing.Point(33, 202);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(472, 123);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "コメントの表示時間の設定";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(423, 29);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(17, 12);
            this.label23.TabIndex = 6;
            this.label23.Text = "％";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(423, 80);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(17, 12);
            this.label22.TabIndex = 5;
            this.label22.Text = "秒";
            // 
            // upUpDownCommentViewTime
            // 
            this.upUpDownCommentViewTime.DecimalPlaces = 1;
            this.upUpDownCommentViewTime.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.upUpDownCommentViewTime.Location = new System.Drawing.Point(323, 77);
            this.upUpDownCommentViewTime.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.upUpDownCommentViewTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.upUpDownCommentViewTime.Name = "upUpDownCommentViewTime";
            this.upUpDownCommentViewTime.Size = new System.Drawing.Size(92, 19);
            this.upUpDownCommentViewTime.TabIndex = 4;
            this.upUpDownCommentViewTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(15, 79);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(254, 12);
            this.label21.TabIndex = 3;
            this.label21.Text = "上下コメントの表示時間（1～10秒の範囲で指定可）";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(15, 46);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(160, 12);
            this.label9.TabIndex = 2;
            this.label9.Text = "20%から500%まで指定可能です。";
            // 
            // upCommentSpeed
            // 
            this.upCommentSpeed.Location = new System.Drawing.Point(323, 27);
            this.upCommentSpeed.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.upCommentSpeed.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.upCommentSpeed.Name = "upCommentSpeed";
            this.upCommentSpeed.Size = new System.Drawing.Size(92, 19);
            this.upCommentSpeed.TabIndex = 1;
            this.upCommentSpeed.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(15, 29);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(290, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "表示速度倍率（100%が標準、値が大きいほど速くなります。）";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkFontShadow);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.cmbColor);
            this.groupBox2.Controls.Add(this.upLarge);
            this.groupBox2.Controls.Add(this.upNormal);
            this.groupBox2.Controls.Add(this.upSmall);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.cmbLargeFont);
            this.groupBox2.Controls.Add(this.cmbNormalFont);
            this.groupBox2.Controls.Add(this.cmbSmallFont);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(33, 15);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(472, 181);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "表示フォントの設定（次回表示分から反映されます。）";
            // 
            // chkFontShadow
            // 
            this.chkFontShadow.AutoSize = true;
            this.chkFontShadow.Location = new System.Drawing.Point(23, 159);
            this.chkFontShadow.Name = "chkFontShadow";
            this.chkFontShadow.Size = new System.Drawing.Size(381, 16);
            this.chkFontShadow.TabIndex = 15;
            this.chkFontShadow.Text = "コメントに影を表示する（設定すると描画処理の負荷が若干大きくなります。）";
            this.chkFontShadow.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(21, 131);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(60, 12);
            this.label12.TabIndex = 14;
            this.label12.Text = "コメントの色";
            // 
            // cmbColor
            // 
            this.cmbColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColor.FormattingEnabled = true;
            this.cmbColor.Items.AddRange(new object[] {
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
            this.cmbColor.Location = new System.Drawing.Point(101, 128);
            this.cmbColor.Name = "cmbColor";
            this.cmbColor.Size = new System.Drawing.Size(191, 20);
            this.cmbColor.TabIndex = 13;
            // 
            // upLarge
            // 
            this.upLarge.Location = new System.Drawing.Point(331, 98);
            this.upLarge.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.upLarge.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.upLarge.Name = "upLarge";
            this.upLarge.Size = new System.Drawing.Size(120, 19);
            this.upLarge.TabIndex = 10;
            this.upLarge.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // upNormal
            // 
            this.upNormal.Location = new System.Drawing.Point(331, 67);
            this.upNormal.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.upNormal.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.upNormal.Name = "upNormal";
            this.upNormal.Size = new System.Drawing.Size(120, 19);
            this.upNormal.TabIndex = 9;
            this.upNormal.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // upSmall
            // 
            this.upSmall.Location = new System.Drawing.Point(331, 37);
            this.upSmall.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.upSmall.Minimum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.upSmall.Name = "upSmall";
            this.upSmall.Size = new System.Drawing.Size(120, 19);
            this.upSmall.TabIndex = 8;
            this.upSmall.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(350, 18);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 12);
            this.label7.TabIndex = 7;
            this.label7.Text = "表示サイズ";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(154, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "表示フォント";
            // 
            // cmbLargeFont
            // 
            this.cmbLargeFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLargeFont.FormattingEnabled = true;
            this.cmbLargeFont.Location = new System.Drawing.Point(101, 97);
            this.cmbLargeFont.Name = "cmbLargeFont";
            this.cmbLargeFont.Size = new System.Drawing.Size(191, 20);
            this.cmbLargeFont.TabIndex = 5;
            // 
            // cmbNormalFont
            // 
            this.cmbNormalFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNormalFont.FormattingEnabled = true;
            this.cmbNormalFont.Location = new System.Drawing.Point(101, 66);
            this.cmbNormalFont.Name = "cmbNormalFont";
            this.cmbNormalFont.Size = new System.Drawing.Size(191, 20);
            this.cmbNormalFont.TabIndex = 4;
            // 
            // cmbSmallFont
            // 
            this.cmbSmallFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSmallFont.FormattingEnabled = true;
            this.cmbSmallFont.Location = new System.Drawing.Point(101, 36);
            this.cmbSmallFont.Name = "cmbSmallFont";
            this.cmbSmallFont.Size = new System.Drawing.Size(191, 20);
            this.cmbSmallFont.TabIndex = 3;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 101);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "巨大フォント";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(62, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "普通フォント";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "小フォント";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(551, 344);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "アカウント設定";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkNicoUsed);
            this.groupBox1.Controls.Add(this.txtPassword);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtEMail);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(29, 30);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(422, 192);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "ニコニコ動画のアカウント設定";
            // 
            // chkNicoUsed
            // 
            this.chkNicoUsed.AutoSize = true;
            this.chkNicoUsed.Location = new System.Drawing.Point(18, 39);
            this.chkNicoUsed.Name = "chkNicoUsed";
            this.chkNicoUsed.Size = new System.Drawing.Size(198, 16);
            this.chkNicoUsed.TabIndex = 4;
            this.chkNicoUsed.Text = "ニコニコ動画のアカウントの設定を行う";
            this.chkNicoUsed.UseVisualStyleBackColor = true;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(105, 130);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(290, 19);
            this.txtPassword.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 137);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "password";
            // 
            // txtEMail
            // 
            this.txtEMail.Location = new System.Drawing.Point(104, 82);
            this.txtEMail.Name = "txtEMail";
            this.txtEMail.Size = new System.Drawing.Size(291, 19);
            this.txtEMail.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 84);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "e-mail";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage8);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage9);
            this.tabControl1.Location = new System.Drawing.Point(12, 19);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(559, 370);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.btnGroupPath);
            this.tabPage6.Controls.Add(this.txtGroupPath);
            this.tabPage6.Controls.Add(this.label40);
            this.tabPage6.Controls.Add(this.btnFavoritePath);
            this.tabPage6.Controls.Add(this.txtFavoritePath);
            this.tabPage6.Controls.Add(this.label39);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(551, 344);
            this.tabPage6.TabIndex = 7;
            this.tabPage6.Text = "環境設定";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // btnGroupPath
            // 
            this.btnGroupPath.Location = new System.Drawing.Point(504, 65);
            this.btnGroupPath.Name = "btnGroupPath";
            this.btnGroupPath.Size = new System.Drawing.Size(29, 23);
            this.btnGroupPath.TabIndex = 5;
            this.btnGroupPath.Text = "…";
            this.btnGroupPath.UseVisualStyleBackColor = true;
            this.btnGroupPath.Click += new System.EventHandler(this.btnGroupPath_Click);
            // 
            // txtGroupPath
            // 
            this.txtGroupPath.Location = new System.Drawing.Point(187, 67);
            this.txtGroupPath.Name = "txtGroupPath";
            this.txtGroupPath.Size = new System.Drawing.Size(311, 19);
            this.txtGroupPath.TabIndex = 4;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(21, 70);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(145, 12);
            this.label40.TabIndex = 3;
            this.label40.Text = "連続再生ファイルの保管場所";
            // 
            // btnFavoritePath
            // 
            this.btnFavoritePath.Location = new System.Drawing.Point(504, 25);
            this.btnFavoritePath.Name = "btnFavoritePath";
            this.btnFavoritePath.Size = new System.Drawing.Size(29, 23);
            this.btnFavoritePath.TabIndex = 2;
            this.btnFavoritePath.Text = "…";
            this.btnFavoritePath.UseVisualStyleBackColor = true;
            this.btnFavoritePath.Click += new System.EventHandler(this.btnFavoritePath_Click);
            // 
            // txtFavoritePath
            // 
            this.txtFavoritePath.Location = new System.Drawing.Point(187, 27);
            this.txtFavoritePath.Name = "txtFavoritePath";
            this.txtFavoritePath.Size = new System.Drawing.Size(311, 19);
            this.txtFavoritePath.TabIndex = 1;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(21, 30);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(148, 12);
            this.label39.TabIndex = 0;
            this.label39.Text = "お気に入りファイルの保存場所";
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.label41);
            this.tabPage8.Controls.Add(this.btnNGDelete);
            this.tabPage8.Controls.Add(this.btnNGEdit);
            this.tabPage8.Controls.Add(this.btnNGAdd);
            this.tabPage8.Controls.Add(this.lstNGList);
            this.tabPage8.Location = new System.Drawing.Point(4, 22);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage8.Size = new System.Drawing.Size(551, 344);
            this.tabPage8.TabIndex = 8;
            this.tabPage8.Text = "NG設定";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(8, 13);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(224, 12);
            this.label41.TabIndex = 11;
            this.label41.Text = "NG設定一覧（全ての実況で有効になります。）";
            // 
            // btnNGDelete
            // 
            this.btnNGDelete.Location = new System.Drawing.Point(443, 131);
            this.btnNGDelete.Name = "btnNGDelete";
            this.btnNGDelete.Size = new System.Drawing.Size(90, 30);
            this.btnNGDelete.TabIndex = 10;
            this.btnNGDelete.Text = "削除";
            this.btnNGDelete.UseVisualStyleBackColor = true;
            this.btnNGDelete.Click += new System.EventHandler(this.btnNGDelete_Click);
            // 
            // btnNGEdit
            // 
            this.btnNGEdit.Location = new System.Drawing.Point(443, 85);
            this.btnNGEdit.Name = "btnNGEdit";
            this.btnNGEdit.Size = new System.Drawing.Size(90, 29);
            this.btnNGEdit.TabIndex = 9;
            this.btnNGEdit.Text = "編集";
            this.btnNGEdit.UseVisualStyleBackColor = true;
            this.btnNGEdit.Click += new System.EventHandler(this.btnNGEdit_Click);
            // 
            // btnNGAdd
            // 
            this.btnNGAdd.Location = new System.Drawing.Point(443, 37);
            this.btnNGAdd.Name = "btnNGAdd";
            this.btnNGAdd.Size = new System.Drawing.Size(90, 28);
            this.btnNGAdd.TabIndex = 8;
            this.btnNGAdd.Text = "追加";
            this.btnNGAdd.UseVisualStyleBackColor = true;
            this.btnNGAdd.Click += new System.EventHandler(this.btnNGAdd_Click);
            // 
            // lstNGList
            // 
            this.lstNGList.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lstNGList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnNGType,
            this.columnText,
            this.ColumnRegExp});
            this.lstNGList.FullRowSelect = true;
            this.lstNGList.Location = new System.Drawing.Point(10, 37);
            this.lstNGList.Name = "lstNGList";
            this.lstNGList.Size = new System.Drawing.Size(427, 283);
            this.lstNGList.TabIndex = 7;
            this.lstNGList.UseCompatibleStateImageBehavior = false;
            this.lstNGList.View = System.Windows.Forms.View.Details;
            // 
            // columnNGType
            // 
            this.columnNGType.Text = "種別";
            this.columnNGType.Width = 100;
            // 
            // columnText
            // 
            this.columnText.Text = "設定内容";
            this.columnText.Width = 230;
            // 
            // ColumnRegExp
            // 
            this.ColumnRegExp.Text = "正規表現";
            this.ColumnRegExp.Width = 80;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.label32);
            this.tabPage7.Controls.Add(this.btnShareCode);
            this.tabPage7.Controls.Add(this.txtShareCode);
            this.tabPage7.Controls.Add(this.label28);
            this.tabPage7.Controls.Add(this.label27);
            this.tabPage7.Controls.Add(this.linkVector);
            this.tabPage7.Controls.Add(this.label26);
            this.tabPage7.Controls.Add(this.label25);
            this.tabPage7.Controls.Add(this.label24);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(551, 344);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "シェアウェア";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(23, 89);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(446, 12);
            this.label32.TabIndex = 8;
            this.label32.Text = "シェアレジコードを設定する場合は、設定ボタンをクリックしてコード入力画面を表示してください。";
            // 
            // btnShareCode
            // 
            this.btnShareCode.Location = new System.Drawing.Point(453, 126);
            this.btnShareCode.Name = "btnShareCode";
            this.btnShareCode.Size = new System.Drawing.Size(75, 23);
            this.btnShareCode.TabIndex = 7;
            this.btnShareCode.Text = "設定";
            this.btnShareCode.UseVisualStyleBackColor = true;
            this.btnShareCode.Click += new System.EventHandler(this.btnShareCode_Click);
            // 
            // txtShareCode
            // 
            this.txtShareCode.Location = new System.Drawing.Point(123, 128);
            this.txtShareCode.MaxLength = 30;
            this.txtShareCode.Name = "txtShareCode";
            this.txtShareCode.ReadOnly = true;
            this.txtShareCode.Size = new System.Drawing.Size(312, 19);
            this.txtShareCode.TabIndex = 6;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(23, 131);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(83, 12);
            this.label28.TabIndex = 5;
            this.label28.Text = "シェアウェアコード";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(222, 65);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(98, 12);
            this.label27.TabIndex = 4;
            this.label27.Text = "から取得してください";
            // 
            // linkVector
            // 
            this.linkVector.AutoSize = true;
            this.linkVector.Location = new System.Drawing.Point(122, 65);
            this.linkVector.Name = "linkVector";
            this.linkVector.Size = new System.Drawing.Size(94, 12);
            this.linkVector.TabIndex = 3;
            this.linkVector.TabStop = true;
            this.linkVector.Text = "Vectorのシェアレジ";
            this.linkVector.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkVector_LinkClicked);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(23, 65);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(93, 12);
            this.label26.TabIndex = 2;
            this.label26.Text = "シェアウェアコードは";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(23, 41);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(336, 12);
            this.label25.TabIndex = 1;
            this.label25.Text = "シェアウェア機能を使用する場合は、シェアウェアコードを取得してください";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(23, 20);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(251, 12);
            this.label24.TabIndex = 0;
            this.label24.Text = "DalvoDex Playerの一部の機能はシェアウェアです。";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label29);
            this.tabPage4.Controls.Add(this.chkOverlay);
            this.tabPage4.Controls.Add(this.btnRealiveFolder);
            this.tabPage4.Controls.Add(this.txtliveCommentPath);
            this.tabPage4.Controls.Add(this.label17);
            this.tabPage4.Controls.Add(this.groupBox4);
            this.tabPage4.Controls.Add(this.btnOverlayFolder);
            this.tabPage4.Controls.Add(this.txtOverlayPath);
            this.tabPage4.Controls.Add(this.label13);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(551, 344);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "DalvoDex Overlay";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label29.ForeColor = System.Drawing.Color.Red;
            this.label29.Location = new System.Drawing.Point(220, 27);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(102, 12);
            this.label29.TabIndex = 8;
            this.label29.Text = "（シェアウェア機能）";
            // 
            // chkOverlay
            // 
            this.chkOverlay.AutoSize = true;
            this.chkOverlay.Location = new System.Drawing.Point(24, 26);
            this.chkOverlay.Name = "chkOverlay";
            this.chkOverlay.Size = new System.Drawing.Size(190, 16);
            this.chkOverlay.TabIndex = 7;
            this.chkOverlay.Text = "DalvoDex Overlayとの連携を行う";
            this.chkOverlay.UseVisualStyleBackColor = true;
            this.chkOverlay.CheckedChanged += new System.EventHandler(this.chkOverlay_CheckedChanged);
            // 
            // btnRealiveFolder
            // 
            this.btnRealiveFolder.Location = new System.Drawing.Point(457, 135);
            this.btnRealiveFolder.Name = "btnRealiveFolder";
            this.btnRealiveFolder.Size = new System.Drawing.Size(28, 23);
            this.btnRealiveFolder.TabIndex = 6;
            this.btnRealiveFolder.Text = "…";
            this.btnRealiveFolder.UseVisualStyleBackColor = true;
            this.btnRealiveFolder.Click += new System.EventHandler(this.btnRealiveFolder_Click);
            // 
            // txtliveCommentPath
            // 
            this.txtliveCommentPath.Location = new System.Drawing.Point(24, 139);
            this.txtliveCommentPath.Name = "txtliveCommentPath";
            this.txtliveCommentPath.Size = new System.Drawing.Size(427, 19);
            this.txtliveCommentPath.TabIndex = 5;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(22, 114);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(477, 12);
            this.label17.TabIndex = 4;
            this.label17.Text = "実況データの保管場所（DalvoDex Overlayの実況履歴保管場所とは別の場所を指定してください）";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label16);
            this.groupBox4.Controls.Add(this.numAACount);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.txtAAChar);
            this.groupBox4.Controls.Add(this.label14);
            this.groupBox4.Controls.Add(this.chkAA);
            this.groupBox4.Location = new System.Drawing.Point(24, 164);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(461, 100);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "AAの扱い(実況履歴が2chの場合)";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(351, 53);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(99, 12);
            this.label16.TabIndex = 5;
            this.label16.Text = "文字以上含む場合";
            // 
            // numAACount
            // 
            this.numAACount.Enabled = false;
            this.numAACount.Location = new System.Drawing.Point(295, 50);
            this.numAACount.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numAACount.Name = "numAACount";
            this.numAACount.Size = new System.Drawing.Size(50, 19);
            this.numAACount.TabIndex = 4;
            this.numAACount.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(275, 53);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(14, 12);
            this.label15.TabIndex = 3;
            this.label15.Text = "を";
            // 
            // txtAAChar
            // 
            this.txtAAChar.Enabled = false;
            this.txtAAChar.Location = new System.Drawing.Point(67, 50);
            this.txtAAChar.Name = "txtAAChar";
            this.txtAAChar.Size = new System.Drawing.Size(202, 19);
            this.txtAAChar.TabIndex = 2;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(16, 53);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(45, 12);
            this.label14.TabIndex = 1;
            this.label14.Text = "AA文字";
            // 
            // chkAA
            // 
            this.chkAA.AutoSize = true;
            this.chkAA.Location = new System.Drawing.Point(18, 18);
            this.chkAA.Name = "chkAA";
            this.chkAA.Size = new System.Drawing.Size(234, 16);
            this.chkAA.TabIndex = 0;
            this.chkAA.Text = "以下のAA条件を満たすコメントは表示しない";
            this.chkAA.UseVisualStyleBackColor = true;
            this.chkAA.CheckedChanged += new System.EventHandler(this.chkAA_CheckedChanged);
            // 
            // btnOverlayFolder
            // 
            this.btnOverlayFolder.Location = new System.Drawing.Point(457, 81);
            this.btnOverlayFolder.Name = "btnOverlayFolder";
            this.btnOverlayFolder.Size = new System.Drawing.Size(28, 23);
            this.btnOverlayFolder.TabIndex = 2;
            this.btnOverlayFolder.Text = "…";
            this.btnOverlayFolder.UseVisualStyleBackColor = true;
            this.btnOverlayFolder.Click += new System.EventHandler(this.btnOverlayFolder_Click);
            // 
            // txtOverlayPath
            // 
            this.txtOverlayPath.Location = new System.Drawing.Point(24, 83);
            this.txtOverlayPath.Name = "txtOverlayPath";
            this.txtOverlayPath.Size = new System.Drawing.Size(427, 19);
            this.txtOverlayPath.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(22, 58);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(219, 12);
            this.label13.TabIndex = 0;
            this.label13.Text = "DalvoDex Overlayのインストールパスの設定";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.label31);
            this.tabPage5.Controls.Add(this.label30);
            this.tabPage5.Controls.Add(this.groupBox6);
            this.tabPage5.Controls.Add(this.groupBox5);
            this.tabPage5.Controls.Add(this.cmbCommentGraphColor);
            this.tabPage5.Controls.Add(this.label18);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(551, 344);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "グラフビュー";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(24, 24);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(90, 12);
            this.label31.TabIndex = 22;
            this.label31.Text = "グラフビューの設定";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label30.ForeColor = System.Drawing.Color.Red;
            this.label30.Location = new System.Drawing.Point(121, 24);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(102, 12);
            this.label30.TabIndex = 21;
            this.label30.Text = "（シェアウェア機能）";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.chkSumGraphView);
            this.groupBox6.Controls.Add(this.label19);
            this.groupBox6.Controls.Add(this.cmbSumGraphColor);
            this.groupBox6.Location = new System.Drawing.Point(26, 184);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(429, 85);
            this.groupBox6.TabIndex = 20;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "累計グラフの設定";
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
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(14, 57);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(76, 12);
            this.label19.TabIndex = 16;
            this.label19.Text = "累計グラフの色";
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
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkTimeLineView);
            this.groupBox5.Controls.Add(this.label20);
            this.groupBox5.Controls.Add(this.cmbTimeLineColor);
            this.groupBox5.Location = new System.Drawing.Point(26, 81);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(429, 88);
            this.groupBox5.TabIndex = 19;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "タイムラインの設定";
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
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(16, 56);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(80, 12);
            this.label20.TabIndex = 17;
            this.label20.Text = "タイムラインの色";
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
            this.cmbCommentGraphColor.Location = new System.Drawing.Point(159, 52);
            this.cmbCommentGraphColor.Name = "cmbCommentGraphColor";
            this.cmbCommentGraphColor.Size = new System.Drawing.Size(191, 20);
            this.cmbCommentGraphColor.TabIndex = 14;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(40, 55);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(85, 12);
            this.label18.TabIndex = 0;
            this.label18.Text = "コメントグラフの色";
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.grpPenaltyOut);
            this.tabPage9.Location = new System.Drawing.Point(4, 22);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage9.Size = new System.Drawing.Size(551, 344);
            this.tabPage9.TabIndex = 9;
            this.tabPage9.Text = "ペナルティアウト";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // grpPenaltyOut
            // 
            this.grpPenaltyOut.Controls.Add(this.btnCommandFilterDelete);
            this.grpPenaltyOut.Controls.Add(this.btnCommandFilterEdit);
            this.grpPenaltyOut.Controls.Add(this.btnCommandFilterAdd);
            this.grpPenaltyOut.Controls.Add(this.lstCommandLimit);
            this.grpPenaltyOut.Controls.Add(this.chkCommandFilter);
            this.grpPenaltyOut.Controls.Add(this.label52);
            this.grpPenaltyOut.Controls.Add(this.numCountLimitCount);
            this.grpPenaltyOut.Controls.Add(this.label53);
            this.grpPenaltyOut.Controls.Add(this.chkCountFilter);
            this.grpPenaltyOut.Location = new System.Drawing.Point(10, 15);
            this.grpPenaltyOut.Name = "grpPenaltyOut";
            this.grpPenaltyOut.Size = new System.Drawing.Size(535, 307);
            this.grpPenaltyOut.TabIndex = 3;
            this.grpPenaltyOut.TabStop = false;
            this.grpPenaltyOut.Text = "ペナルティアウトの設定";
            // 
            // btnCommandFilterDelete
            // 
            this.btnCommandFilterDelete.Location = new System.Drawing.Point(431, 178);
            this.btnCommandFilterDelete.Name = "btnCommandFilterDelete";
            this.btnCommandFilterDelete.Size = new System.Drawing.Size(82, 28);
            this.btnCommandFilterDelete.TabIndex = 16;
            this.btnCommandFilterDelete.Text = "削除";
            this.btnCommandFilterDelete.UseVisualStyleBackColor = true;
            this.btnCommandFilterDelete.Click += new System.EventHandler(this.btnCommandFilterDelete_Click);
            // 
            // btnCommandFilterEdit
            // 
            this.btnCommandFilterEdit.Location = new System.Drawing.Point(431, 144);
            this.btnCommandFilterEdit.Name = "btnCommandFilterEdit";
            this.btnCommandFilterEdit.Size = new System.Drawing.Size(82, 28);
            this.btnCommandFilterEdit.TabIndex = 15;
            this.btnCommandFilterEdit.Text = "編集";
            this.btnCommandFilterEdit.UseVisualStyleBackColor = true;
            this.btnCommandFilterEdit.Click += new System.EventHandler(this.btnCommandFilterEdit_Click);
            // 
            // btnCommandFilterAdd
            // 
            this.btnCommandFilterAdd.Location = new System.Drawing.Point(431, 110);
            this.btnCommandFilterAdd.Name = "btnCommandFilterAdd";
            this.btnCommandFilterAdd.Size = new System.Drawing.Size(82, 28);
            this.btnCommandFilterAdd.TabIndex = 14;
            this.btnCommandFilterAdd.Text = "追加";
            this.btnCommandFilterAdd.UseVisualStyleBackColor = true;
            this.btnCommandFilterAdd.Click += new System.EventHandler(this.btnCommandFilterAdd_Click);
            // 
            // lstCommandLimit
            // 
            this.lstCommandLimit.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3});
            this.lstCommandLimit.FullRowSelect = true;
            this.lstCommandLimit.Location = new System.Drawing.Point(32, 110);
            this.lstCommandLimit.Name = "lstCommandLimit";
            this.lstCommandLimit.Size = new System.Drawing.Size(377, 177);
            this.lstCommandLimit.TabIndex = 13;
            this.lstCommandLimit.UseCompatibleStateImageBehavior = false;
            this.lstCommandLimit.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "コマンド";
            this.columnHeader1.Width = 143;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "ヒットカウント";
            this.columnHeader3.Width = 100;
            // 
            // chkCommandFilter
            // 
            this.chkCommandFilter.AutoSize = true;
            this.chkCommandFilter.Location = new System.Drawing.Point(15, 88);
            this.chkCommandFilter.Name = "chkCommandFilter";
            this.chkCommandFilter.Size = new System.Drawing.Size(92, 16);
            this.chkCommandFilter.TabIndex = 12;
            this.chkCommandFilter.Text = "コマンドフィルタ";
            this.chkCommandFilter.UseVisualStyleBackColor = true;
            this.chkCommandFilter.CheckedChanged += new System.EventHandler(this.chkCommandFilter_CheckedChanged);
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(262, 56);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(231, 12);
            this.label52.TabIndex = 5;
            this.label52.Text = "個以上のNGコメントを投稿したIDをNGIDに追加";
            // 
            // numCountLimitCount
            // 
            this.numCountLimitCount.Location = new System.Drawing.Point(172, 54);
            this.numCountLimitCount.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numCountLimitCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numCountLimitCount.Name = "numCountLimitCount";
            this.numCountLimitCount.Size = new System.Drawing.Size(75, 19);
            this.numCountLimitCount.TabIndex = 4;
            this.numCountLimitCount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(31, 56);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(135, 12);
            this.label53.TabIndex = 2;
            this.label53.Text = "再生時に取得したコメントで";
            // 
            // chkCountFilter
            // 
            this.chkCountFilter.AutoSize = true;
            this.chkCountFilter.Location = new System.Drawing.Point(15, 29);
            this.chkCountFilter.Name = "chkCountFilter";
            this.chkCountFilter.Size = new System.Drawing.Size(108, 16);
            this.chkCountFilter.TabIndex = 0;
            this.chkCountFilter.Text = "NGカウントフィルタ";
            this.chkCountFilter.UseVisualStyleBackColor = true;
            this.chkCountFilter.CheckedChanged += new System.EventHandler(this.chkCountFilter_CheckedChanged);
            // 
            // OptionDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(583, 436);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionDlg";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DalvoDex Playerの設定";
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numLoadCommentInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRecentLoadCommentInterval)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upUpDownCommentViewTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upCommentSpeed)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.upLarge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upNormal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.upSmall)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.tabPage8.ResumeLayout(false);
            this.tabPage8.PerformLayout();
            this.tabPage7.ResumeLayout(false);
            this.tabPage7.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAACount)).EndInit();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPage9.ResumeLayout(false);
            this.grpPenaltyOut.ResumeLayout(false);
            this.grpPenaltyOut.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCountLimitCount)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.CheckBox chkAutoOldComment;
        private System.Windows.Forms.Button btnSelFolder;
        private System.Windows.Forms.TextBox txtCommentFolder;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox chkAutoComment;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown upLarge;
        private System.Windows.Forms.NumericUpDown upNormal;
        private System.Windows.Forms.NumericUpDown upSmall;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cmbLargeFont;
        private System.Windows.Forms.ComboBox cmbNormalFont;
        private System.Windows.Forms.ComboBox cmbSmallFont;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtEMail;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbColor;
        private System.Windows.Forms.CheckBox chkFontShadow;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Button btnOverlayFolder;
        private System.Windows.Forms.TextBox txtOverlayPath;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown numAACount;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox txtAAChar;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.CheckBox chkAA;
        private System.Windows.Forms.Button btnRealiveFolder;
        private System.Windows.Forms.TextBox txtliveCommentPath;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.CheckBox chkOverlay;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cmbCommentGraphColor;
        private System.Windows.Forms.ComboBox cmbTimeLineColor;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.ComboBox cmbSumGraphColor;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox chkSumGraphView;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.CheckBox chkTimeLineView;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.LinkLabel linkVector;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txtShareCode;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown upUpDownCommentViewTime;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown upCommentSpeed;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button btnShareCode;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.NumericUpDown numRecentLoadCommentInterval;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.NumericUpDown numLoadCommentInterval;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.RadioButton radioPortalMode;
        private System.Windows.Forms.RadioButton radioLocalMode;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.CheckBox chkNicoUsed;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.TextBox txtFavoritePath;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Button btnFavoritePath;
        private System.Windows.Forms.Button btnGroupPath;
        private System.Windows.Forms.TextBox txtGroupPath;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Button btnNGDelete;
        private System.Windows.Forms.Button btnNGEdit;
        private System.Windows.Forms.Button btnNGAdd;
        private System.Windows.Forms.ListView lstNGList;
        private System.Windows.Forms.ColumnHeader columnNGType;
        private System.Windows.Forms.ColumnHeader columnText;
        private System.Windows.Forms.ColumnHeader ColumnRegExp;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.GroupBox grpPenaltyOut;
        private System.Windows.Forms.Button btnCommandFilterDelete;
        private System.Windows.Forms.Button btnCommandFilterEdit;
        private System.Windows.Forms.Button btnCommandFilterAdd;
        private System.Windows.Forms.ListView lstCommandLimit;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.CheckBox chkCommandFilter;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.NumericUpDown numCountLimitCount;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.CheckBox chkCountFilter;
    }
}
