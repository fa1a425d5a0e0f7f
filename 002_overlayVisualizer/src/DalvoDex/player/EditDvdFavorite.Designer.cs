namespace DalvoDex.player
{
    partial class EditDvdFavorite
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEdit = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.listUrl = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.chkCommentShadow = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbColor = new System.Windows.Forms.ComboBox();
            this.btnUrlEdit = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.updownCommentCount = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.chkPenaltyOut = new System.Windows.Forms.CheckBox();
            this.btnNGDelete = new System.Windows.Forms.Button();
            this.btnNGEdit = new System.Windows.Forms.Button();
            this.btnNGAdd = new System.Windows.Forms.Button();
            this.lstNGList = new System.Windows.Forms.ListView();
            this.columnNGType = new System.Windows.Forms.ColumnHeader();
            this.columnText = new System.Windows.Forms.ColumnHeader();
            this.ColumnRegExp = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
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
            this.label5 = new System.Windows.Forms.Label();
            this.btnDVDCommentSet = new System.Windows.Forms.Button();
            this.cmbDrive = new System.Windows.Forms.ComboBox();
            this.txtName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panelEdit.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownCommentCount)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEdit
            // 
            this.panelEdit.Controls.Add(this.tabControl1);
            this.panelEdit.Controls.Add(this.label5);
            this.panelEdit.Controls.Add(this.btnDVDCommentSet);
            this.panelEdit.Controls.Add(this.cmbDrive);
            this.panelEdit.Controls.Add(this.txtName);
            this.panelEdit.Controls.Add(this.label2);
            this.panelEdit.Location = new System.Drawing.Point(11, 11);
            this.panelEdit.Margin = new System.Windows.Forms.Padding(2);
            this.panelEdit.Name = "panelEdit";
            this.panelEdit.Size = new System.Drawing.Size(529, 367);
            this.panelEdit.TabIndex = 4;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Location = new System.Drawing.Point(15, 70);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(502, 281);
            this.tabControl1.TabIndex = 36;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.listUrl);
            this.tabPage1.Controls.Add(this.chkCommentShadow);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cmbColor);
            this.tabPage1.Controls.Add(this.btnUrlEdit);
            this.tabPage1.Controls.Add(this.btnDown);
            this.tabPage1.Controls.Add(this.btnUp);
            this.tabPage1.Controls.Add(this.btnDel);
            this.tabPage1.Controls.Add(this.btnAdd);
            this.tabPage1.Controls.Add(this.updownCommentCount);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(494, 255);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "コメントメディア";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // listUrl
            // 
            this.listUrl.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listUrl.FullRowSelect = true;
            this.listUrl.HideSelection = false;
            this.listUrl.Location = new System.Drawing.Point(11, 11);
            this.listUrl.MultiSelect = false;
            this.listUrl.Name = "listUrl";
            this.listUrl.Size = new System.Drawing.Size(387, 151);
            this.listUrl.TabIndex = 45;
            this.listUrl.UseCompatibleStateImageBehavior = false;
            this.listUrl.View = System.Windows.Forms.View.Details;
            this.listUrl.SelectedIndexChanged += new System.EventHandler(this.listUrl_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "コメントメディア";
            this.columnHeader1.Width = 200;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "コメントシフト設定";
            this.columnHeader2.Width = 150;
            // 
            // chkCommentShadow
            // 
            this.chkCommentShadow.AutoSize = true;
            this.chkCommentShadow.Location = new System.Drawing.Point(11, 223);
            this.chkCommentShadow.Name = "chkCommentShadow";
            this.chkCommentShadow.Size = new System.Drawing.Size(115, 16);
            this.chkCommentShadow.TabIndex = 44;
            this.chkCommentShadow.Text = "コメントに影をつける";
            this.chkCommentShadow.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 196);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 12);
            this.label1.TabIndex = 43;
            this.label1.Text = "コメントの色";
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
            this.cmbColor.Location = new System.Drawing.Point(103, 193);
            this.cmbColor.Name = "cmbColor";
            this.cmbColor.Size = new System.Drawing.Size(152, 20);
            this.cmbColor.TabIndex = 42;
            // 
            // btnUrlEdit
            // 
            this.btnUrlEdit.Enabled = false;
            this.btnUrlEdit.Location = new System.Drawing.Point(404, 50);
            this.btnUrlEdit.Name = "btnUrlEdit";
            this.btnUrlEdit.Size = new System.Drawing.Size(75, 30);
            this.btnUrlEdit.TabIndex = 41;
            this.btnUrlEdit.Text = "修正";
            this.btnUrlEdit.UseVisualStyleBackColor = true;
            this.btnUrlEdit.Click += new System.EventHandler(this.btnUrlEdit_Click);
            // 
            // btnDown
            // 
            this.btnDown.Location = new System.Drawing.Point(445, 126);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(35, 30);
            this.btnDown.TabIndex = 40;
            this.btnDown.Text = "↓";
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Location = new System.Drawing.Point(404, 126);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(35, 30);
            this.btnUp.TabIndex = 39;
            this.btnUp.Text = "↑";
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDel
            // 
            this.btnDel.Enabled = false;
            this.btnDel.Location = new System.Drawing.Point(404, 86);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 31);
            this.btnDel.TabIndex = 38;
            this.btnDel.Text = "削除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(404, 14);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 30);
            this.btnAdd.TabIndex = 37;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // updownCommentCount
            // 
            this.updownCommentCount.Location = new System.Drawing.Point(103, 168);
            this.updownCommentCount.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.updownCommentCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.updownCommentCount.Name = "updownCommentCount";
            this.updownCommentCount.Size = new System.Drawing.Size(120, 19);
            this.updownCommentCount.TabIndex = 35;
            this.updownCommentCount.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 170);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 19);
            this.label3.TabIndex = 34;
            this.label3.Text = "取得コメント数";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.chkPenaltyOut);
            this.tabPage2.Controls.Add(this.btnNGDelete);
            this.tabPage2.Controls.Add(this.btnNGEdit);
            this.tabPage2.Controls.Add(this.btnNGAdd);
            this.tabPage2.Controls.Add(this.lstNGList);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(494, 255);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "お気に入り別NG設定";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnNGDelete
            // 
            this.btnNGDelete.Location = new System.Drawing.Point(395, 96);
            this.btnNGDelete.Name = "btnNGDelete";
            this.btnNGDelete.Size = new System.Drawing.Size(90, 30);
            this.btnNGDelete.TabIndex = 19;
            this.btnNGDelete.Text = "削除";
            this.btnNGDelete.UseVisualStyleBackColor = true;
            this.btnNGDelete.Click += new System.EventHandler(this.btnNGDelete_Click);
            // 
            // btnNGEdit
            // 
            this.btnNGEdit.Location = new System.Drawing.Point(395, 51);
            this.btnNGEdit.Name = "btnNGEdit";
            this.btnNGEdit.Size = new System.Drawing.Size(90, 29);
            this.btnNGEdit.TabIndex = 18;
            this.btnNGEdit.Text = "編集";
            this.btnNGEdit.UseVisualStyleBackColor = true;
            this.btnNGEdit.Click += new System.EventHandler(this.btnNGEdit_Click);
            // 
            // btnNGAdd
            // 
            this.btnNGAdd.Location = new System.Drawing.Point(395, 6);
            this.btnNGAdd.Name = "btnNGAdd";
            this.btnNGAdd.Size = new System.Drawing.Size(90, 28);
            this.btnNGAdd.TabIndex = 17;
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
            this.lstNGList.Location = new System.Drawing.Point(6, 6);
            this.lstNGList.Name = "lstNGList";
            this.lstNGList.Size = new System.Drawing.Size(383, 213);
            this.lstNGList.TabIndex = 16;
            this.lstNGList.UseCompatibleStateImageBehavior = false;
            this.lstNGList.View = System.Windows.Forms.View.Details;
            // 
            // columnNGType
            // 
            this.columnNGType.Text = "種別";
            this.columnNGType.Width = 80;
            // 
            // columnText
            // 
            this.columnText.Text = "設定内容";
            this.columnText.Width = 200;
            // 
            // ColumnRegExp
            // 
            this.ColumnRegExp.Text = "正規表現";
            this.ColumnRegExp.Width = 80;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label37);
            this.tabPage3.Controls.Add(this.label38);
            this.tabPage3.Controls.Add(this.groupBox12);
            this.tabPage3.Controls.Add(this.groupBox13);
            this.tabPage3.Controls.Add(this.cmbCommentGraphColor);
            this.tabPage3.Controls.Add(this.label41);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(494, 255);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "グラフビュー";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(10, 9);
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
            this.label38.Location = new System.Drawing.Point(107, 9);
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
            this.groupBox12.Location = new System.Drawing.Point(12, 154);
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
            this.groupBox13.Location = new System.Drawing.Point(12, 60);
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
            this.cmbCommentGraphColor.Location = new System.Drawing.Point(145, 34);
            this.cmbCommentGraphColor.Name = "cmbCommentGraphColor";
            this.cmbCommentGraphColor.Size = new System.Drawing.Size(191, 20);
            this.cmbCommentGraphColor.TabIndex = 36;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(26, 37);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(85, 12);
            this.label41.TabIndex = 35;
            this.label41.Text = "コメントグラフの色";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 12);
            this.label5.TabIndex = 34;
            this.label5.Text = "DVDメディアの指定";
            // 
            // btnDVDCommentSet
            // 
            this.btnDVDCommentSet.Location = new System.Drawing.Point(264, 41);
            this.btnDVDCommentSet.Name = "btnDVDCommentSet";
            this.btnDVDCommentSet.Size = new System.Drawing.Size(110, 23);
            this.btnDVDCommentSet.TabIndex = 20;
            this.btnDVDCommentSet.Text = "コメント設定";
            this.btnDVDCommentSet.UseVisualStyleBackColor = true;
            this.btnDVDCommentSet.Click += new System.EventHandler(this.BtnDVDCommentSetClick);
            // 
            // cmbDrive
            // 
            this.cmbDrive.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDrive.FormattingEnabled = true;
            this.cmbDrive.Items.AddRange(new object[] {
            "D",
            "E",
            "F",
            "G",
            "H",
            "I",
            "J",
            "K",
            "L",
            "M",
            "N",
            "O",
            "P",
            "Q",
            "R",
            "S",
            "T",
            "U",
            "V",
            "W",
            "X",
            "Y",
            "Z"});
            this.cmbDrive.Location = new System.Drawing.Point(125, 43);
            this.cmbDrive.Name = "cmbDrive";
            this.cmbDrive.Size = new System.Drawing.Size(121, 20);
            this.cmbDrive.TabIndex = 17;
            this.cmbDrive.SelectedIndexChanged += new System.EventHandler(this.CmbDriveSelectedIndexChanged);
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(125, 9);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(386, 19);
            this.txtName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 18);
            this.label2.TabIndex = 0;
            this.label2.Text = "お気に入りの名称";
            // 
            // btnEdit
            // 
            this.btnEdit.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnEdit.Location = new System.Drawing.Point(117, 383);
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
            this.btnClose.Location = new System.Drawing.Point(321, 383);
            this.btnClose.Margin = new System.Windows.Forms.Padding(2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(110, 36);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "キャンセル";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.BtnCloseClick);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // chkPenaltyOut
            // 
            this.chkPenaltyOut.AutoSize = true;
            this.chkPenaltyOut.Location = new System.Drawing.Point(6, 225);
            this.chkPenaltyOut.Name = "chkPenaltyOut";
            this.chkPenaltyOut.Size = new System.Drawing.Size(172, 16);
            this.chkPenaltyOut.TabIndex = 29;
            this.chkPenaltyOut.Text = "ペナルティアウト機能を使用する";
            this.chkPenaltyOut.UseVisualStyleBackColor = true;
            // 
            // EditDvdFavorite
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 431);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.panelEdit);
            this.Controls.Add(this.btnEdit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditDvdFavorite";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "お気に入りの編集(DVD)";
            this.panelEdit.ResumeLayout(false);
            this.panelEdit.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownCommentCount)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Panel panelEdit;
        private System.Windows.Forms.Button btnDVDCommentSet;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.ComboBox cmbDrive;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListView listUrl;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.CheckBox chkCommentShadow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbColor;
        private System.Windows.Forms.Button btnUrlEdit;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.NumericUpDown updownCommentCount;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnNGDelete;
        private System.Windows.Forms.Button btnNGEdit;
        private System.Windows.Forms.Button btnNGAdd;
        private System.Windows.Forms.ListView lstNGList;
        private System.Windows.Forms.ColumnHeader columnNGType;
        private System.Windows.Forms.ColumnHeader columnText;
        private System.Windows.Forms.ColumnHeader ColumnRegExp;
        private System.Windows.Forms.TabPage tabPage3;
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
        private System.Windows.Forms.CheckBox chkPenaltyOut;


    }
}
