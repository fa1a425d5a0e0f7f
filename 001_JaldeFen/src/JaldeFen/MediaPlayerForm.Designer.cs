namespace DalvoDex.player
{
	partial class MediaPlayerForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem TMenuNGCommentSet;
		private System.Windows.Forms.ToolStripMenuItem TMenuNGUserSet;
		private System.Windows.Forms.ContextMenuStrip CMenuComment;
		private System.Windows.Forms.ToolStripLabel tagLabel10;
		private System.Windows.Forms.ToolStripLabel tagLabel9;
		private System.Windows.Forms.ToolStripLabel tagLabel8;
		private System.Windows.Forms.ToolStripLabel tagLabel7;
		private System.Windows.Forms.ToolStripLabel tagLabel6;
		private System.Windows.Forms.ToolStripLabel tagLabel5;
		private System.Windows.Forms.ToolStripLabel tagLabel4;
		private System.Windows.Forms.ToolStripLabel tagLabel3;
		private System.Windows.Forms.ToolStripLabel tagLabel2;
		private System.Windows.Forms.ToolStripLabel tagLabel1;
		private System.Windows.Forms.ToolStripLabel toolStripLabel1;
		private System.Windows.Forms.ToolStrip tagToolStrip;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lblPlayCount;
		private System.Windows.Forms.Label lblCommentCount;
		private System.Windows.Forms.Label lblMyList;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panelContents;
		private System.Windows.Forms.Panel panelRight;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton btnCommentToolBar;
		private System.Windows.Forms.ToolStripButton btnStretchView;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripButton btnDvdTopMenu;
		private System.Windows.Forms.ToolStripButton btnDvdTitleMenu;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton btnEditGraphView;
		private System.Windows.Forms.ToolStripButton btnShowGroupBox;
		private System.Windows.Forms.Timer autoPlayTimer;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.Panel panelAdsense;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panelComment;
		private System.Windows.Forms.TabControl tabComment;
		private System.Windows.Forms.TabPage CommentPage;
		private System.Windows.Forms.TabPage NGPage;
		private System.Windows.Forms.ListView lstNGComment;
		private System.Windows.Forms.ColumnHeader columnNGTarget;
		private System.Windows.Forms.ColumnHeader columnNGText;
		private System.Windows.Forms.ColumnHeader columnRegExp;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.CheckBox chkRegExp;
		private System.Windows.Forms.Button btnNGAdd;
		private System.Windows.Forms.TextBox txtNGValue;
		private System.Windows.Forms.ComboBox cmbNGTarget;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnNGAllDel;
		private System.Windows.Forms.Button btnNGDel;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.ListView ListViewComment;
		private System.Windows.Forms.ColumnHeader columnPlayTime;
		private System.Windows.Forms.ColumnHeader columnComment;
		private System.Windows.Forms.ColumnHeader columnDateTime;
		private System.Windows.Forms.Panel panelControl;
		private System.Windows.Forms.Button btnCommentUpdate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripButton btnGraph;
		private System.Windows.Forms.ToolStripButton btnRate;
		private System.Windows.Forms.Panel panelPlayer;
		private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
		private System.Windows.Forms.Panel panelToolBox;
		private System.Windows.Forms.Panel panelToolBoxRight;
		private System.Windows.Forms.Button btnComment;
		private System.Windows.Forms.Panel panelToolBoxLeft;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtCommand;
		private System.Windows.Forms.Panel panelToolboxCenter;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.ToolStripButton btnLoop;
		private System.Windows.Forms.ToolStripButton btnCommentShift;
		private System.Windows.Forms.Button btnCommentBoxClose;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripStatusLabel tslblTitle;
		private DalvoDex.share.advertise.TCAdsenseControl tcAdsenseControl1;
		private System.Windows.Forms.Panel panelGroupBox;
		private System.Windows.Forms.TableLayoutPanel tablePanelGroup;
		private System.Windows.Forms.ListBox lstContinuousFavorite;
		private System.Windows.Forms.Button btnGroupClose;
		private System.Windows.Forms.Label lblGroupName;
		private System.Windows.Forms.Timer closeTimer;
		private System.Windows.Forms.Splitter splitterGroup;
		private System.Windows.Forms.ToolStripButton btnGroupSave;
		private System.Windows.Forms.ToolStripButton btnGroupListUp;
		private System.Windows.Forms.ToolStripButton btnGroupListDown;
		private System.Windows.Forms.ToolStripButton btnGroupListDelete;
		private System.Windows.Forms.ToolStripButton btnGroupListAdd;
		private System.Windows.Forms.CheckBox chkPenaltyOut;
		private System.Windows.Forms.Label label3;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MediaPlayerForm));
			this.panelTop = new System.Windows.Forms.Panel();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.btnShowGroupBox = new System.Windows.Forms.ToolStripButton();
			this.btnGroupSave = new System.Windows.Forms.ToolStripButton();
			this.btnGroupListUp = new System.Windows.Forms.ToolStripButton();
			this.btnGroupListDown = new System.Windows.Forms.ToolStripButton();
			this.btnGroupListAdd = new System.Windows.Forms.ToolStripButton();
			this.btnGroupListDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.btnLoop = new System.Windows.Forms.ToolStripButton();
			this.btnCommentToolBar = new System.Windows.Forms.ToolStripButton();
			this.btnStretchView = new System.Windows.Forms.ToolStripButton();
			this.btnRate = new System.Windows.Forms.ToolStripButton();
			this.btnCommentShift = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.btnDvdTopMenu = new System.Windows.Forms.ToolStripButton();
			this.btnDvdTitleMenu = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.btnGraph = new System.Windows.Forms.ToolStripButton();
			this.btnEditGraphView = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.tagToolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel3 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel4 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel5 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel6 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel7 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel8 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel9 = new System.Windows.Forms.ToolStripLabel();
			this.tagLabel10 = new System.Windows.Forms.ToolStripLabel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.lblMyList = new System.Windows.Forms.Label();
			this.lblCommentCount = new System.Windows.Forms.Label();
			this.lblPlayCount = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panelContents = new System.Windows.Forms.Panel();
			this.panelPlayer = new System.Windows.Forms.Panel();
			this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
			this.splitterGroup = new System.Windows.Forms.Splitter();
			this.panelGroupBox = new System.Windows.Forms.Panel();
			this.tablePanelGroup = new System.Windows.Forms.TableLayoutPanel();
			this.lstContinuousFavorite = new System.Windows.Forms.ListBox();
			this.btnGroupClose = new System.Windows.Forms.Button();
			this.lblGroupName = new System.Windows.Forms.Label();
			this.panelToolBox = new System.Windows.Forms.Panel();
			this.panelToolboxCenter = new System.Windows.Forms.Panel();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.panelToolBoxRight = new System.Windows.Forms.Panel();
			this.btnComment = new System.Windows.Forms.Button();
			this.panelToolBoxLeft = new System.Windows.Forms.Panel();
			this.btnCommentBoxClose = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.txtCommand = new System.Windows.Forms.TextBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panelAdsense = new System.Windows.Forms.Panel();
			this.tcAdsenseControl1 = new DalvoDex.share.advertise.TCAdsenseControl();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.tslblTitle = new System.Windows.Forms.ToolStripStatusLabel();
			this.panelRight = new System.Windows.Forms.Panel();
			this.panelComment = new System.Windows.Forms.Panel();
			this.tabComment = new System.Windows.Forms.TabControl();
			this.CommentPage = new System.Windows.Forms.TabPage();
			this.panel5 = new System.Windows.Forms.Panel();
			this.ListViewComment = new System.Windows.Forms.ListView();
			this.columnPlayTime = new System.Windows.Forms.ColumnHeader();
			this.columnComment = new System.Windows.Forms.ColumnHeader();
			this.columnDateTime = new System.Windows.Forms.ColumnHeader();
			this.CMenuComment = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.TMenuNGCommentSet = new System.Windows.Forms.ToolStripMenuItem();
			this.TMenuNGUserSet = new System.Windows.Forms.ToolStripMenuItem();
			this.panelControl = new System.Windows.Forms.Panel();
			this.btnCommentUpdate = new System.Windows.Forms.Button();
			this.NGPage = new System.Windows.Forms.TabPage();
			this.lstNGComment = new System.Windows.Forms.ListView();
			this.columnNGTarget = new System.Windows.Forms.ColumnHeader();
			this.columnNGText = new System.Windows.Forms.ColumnHeader();
			this.columnRegExp = new System.Windows.Forms.ColumnHeader();
			this.panel4 = new System.Windows.Forms.Panel();
			this.chkRegExp = new System.Windows.Forms.CheckBox();
			this.btnNGAdd = new System.Windows.Forms.Button();
			this.txtNGValue = new System.Windows.Forms.TextBox();
			this.cmbNGTarget = new System.Windows.Forms.ComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.chkPenaltyOut = new System.Windows.Forms.CheckBox();
			this.btnNGAllDel = new System.Windows.Forms.Button();
			this.btnNGDel = new System.Windows.Forms.Button();
			this.autoPlayTimer = new System.Windows.Forms.Timer(this.components);
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.closeTimer = new System.Windows.Forms.Timer(this.components);
			this.panelTop.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.tagToolStrip.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panelContents.SuspendLayout();
			this.panelPlayer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
			this.panelGroupBox.SuspendLayout();
			this.tablePanelGroup.SuspendLayout();
			this.panelToolBox.SuspendLayout();
			this.panelToolboxCenter.SuspendLayout();
			this.panelToolBoxRight.SuspendLayout();
			this.panelToolBoxLeft.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelAdsense.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.panelRight.SuspendLayout();
			this.panelComment.SuspendLayout();
			this.tabComment.SuspendLayout();
			this.CommentPage.SuspendLayout();
			this.panel5.SuspendLayout();
			this.CMenuComment.SuspendLayout();
			this.panelControl.SuspendLayout();
			this.NGPage.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.panelTop.Controls.Add(this.toolStrip1);
			this.panelTop.Controls.Add(this.tagToolStrip);
			this.panelTop.Controls.Add(this.panel3);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(784, 58);
			this.panelTop.TabIndex = 2;
			// 
			// toolStrip1
			// 
			this.toolStrip1.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.btnShowGroupBox,
									this.btnGroupSave,
									this.btnGroupListUp,
									this.btnGroupListDown,
									this.btnGroupListAdd,
									this.btnGroupListDelete,
									this.toolStripSeparator6,
									this.btnLoop,
									this.btnCommentToolBar,
									this.btnStretchView,
									this.btnRate,
									this.btnCommentShift,
									this.toolStripSeparator3,
									this.btnDvdTopMenu,
									this.btnDvdTitleMenu,
									this.toolStripSeparator4,
									this.btnGraph,
									this.btnEditGraphView,
									this.toolStripSeparator5});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
			this.toolStrip1.Size = new System.Drawing.Size(619, 33);
			this.toolStrip1.TabIndex = 4;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// btnShowGroupBox
			// 
			this.btnShowGroupBox.CheckOnClick = true;
			this.btnShowGroupBox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnShowGroupBox.Image = ((System.Drawing.Image)(resources.GetObject("btnShowGroupBox.Image")));
			this.btnShowGroupBox.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnShowGroupBox.Name = "btnShowGroupBox";
			this.btnShowGroupBox.Size = new System.Drawing.Size(23, 30);
			this.btnShowGroupBox.Text = "連続再生ボックスを表示します";
			this.btnShowGroupBox.ToolTipText = "連続再生ボックスを表示します";
			this.btnShowGroupBox.Click += new System.EventHandler(this.btnShowContinuousDialog_Click);
			// 
			// btnGroupSave
			// 
			this.btnGroupSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnGroupSave.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupSave.Image")));
			this.btnGroupSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGroupSave.Name = "btnGroupSave";
			this.btnGroupSave.Size = new System.Drawing.Size(23, 30);
			this.btnGroupSave.Text = "連続再生リストを保存する";
			this.btnGroupSave.Click += new System.EventHandler(this.btnGroupSave_Click);
			// 
			// btnGroupListUp
			// 
			this.btnGroupListUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnGroupListUp.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupListUp.Image")));
			this.btnGroupListUp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGroupListUp.Name = "btnGroupListUp";
			this.btnGroupListUp.Size = new System.Drawing.Size(23, 30);
			this.btnGroupListUp.Text = "再生順序を一つ上げる";
			this.btnGroupListUp.Click += new System.EventHandler(this.btnGroupListUp_Click);
			// 
			// btnGroupListDown
			// 
			this.btnGroupListDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnGroupListDown.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupListDown.Image")));
			this.btnGroupListDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGroupListDown.Name = "btnGroupListDown";
			this.btnGroupListDown.Size = new System.Drawing.Size(23, 30);
			this.btnGroupListDown.Text = "再生順序を一つ下げる";
			this.btnGroupListDown.Click += new System.EventHandler(this.btnGroupListDown_Click);
			// 
			// btnGroupListAdd
			// 
			this.btnGroupListAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnGroupListAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupListAdd.Image")));
			this.btnGroupListAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGroupListAdd.Name = "btnGroupListAdd";
			this.btnGroupListAdd.Size = new System.Drawing.Size(23, 30);
			this.btnGroupListAdd.Text = "お気に入りを追加する";
			this.btnGroupListAdd.Click += new System.EventHandler(this.btnGroupListAdd_Click);
			// 
			// btnGroupListDelete
			// 
			this.btnGroupListDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnGroupListDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupListDelete.Image")));
			this.btnGroupListDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGroupListDelete.Name = "btnGroupListDelete";
			this.btnGroupListDelete.Size = new System.Drawing.Size(23, 30);
			this.btnGroupListDelete.Text = "連続再生リストを削除する";
			this.btnGroupListDelete.Click += new System.EventHandler(this.btnGroupListDelete_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(6, 33);
			// 
			// btnLoop
			// 
			this.btnLoop.CheckOnClick = true;
			this.btnLoop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnLoop.Image = ((System.Drawing.Image)(resources.GetObject("btnLoop.Image")));
			this.btnLoop.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnLoop.Name = "btnLoop";
			this.btnLoop.Size = new System.Drawing.Size(23, 30);
			this.btnLoop.Text = "動画を繰り返し再生する場合にクリックします";
			this.btnLoop.Click += new System.EventHandler(this.btnLoop_Click);
			// 
			// btnCommentToolBar
			// 
			this.btnCommentToolBar.CheckOnClick = true;
			this.btnCommentToolBar.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCommentToolBar.Image = ((System.Drawing.Image)(resources.GetObject("btnCommentToolBar.Image")));
			this.btnCommentToolBar.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCommentToolBar.Name = "btnCommentToolBar";
			this.btnCommentToolBar.Size = new System.Drawing.Size(23, 30);
			this.btnCommentToolBar.Text = "コメント投稿ボックスを表示します";
			this.btnCommentToolBar.Click += new System.EventHandler(this.btnCommentToolBar_Click);
			// 
			// btnStretchView
			// 
			this.btnStretchView.CheckOnClick = true;
			this.btnStretchView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnStretchView.Image = ((System.Drawing.Image)(resources.GetObject("btnStretchView.Image")));
			this.btnStretchView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnStretchView.Name = "btnStretchView";
			this.btnStretchView.Size = new System.Drawing.Size(23, 30);
			this.btnStretchView.Text = "画面サイズに合わせて表示する場合にクリックします";
			this.btnStretchView.Click += new System.EventHandler(this.btnStretchView_Click);
			// 
			// btnRate
			// 
			this.btnRate.CheckOnClick = true;
			this.btnRate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnRate.Image = ((System.Drawing.Image)(resources.GetObject("btnRate.Image")));
			this.btnRate.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnRate.Name = "btnRate";
			this.btnRate.Size = new System.Drawing.Size(23, 30);
			this.btnRate.Text = "動画の再生速度を調整します";
			this.btnRate.Visible = false;
			this.btnRate.Click += new System.EventHandler(this.btnRate_Click);
			// 
			// btnCommentShift
			// 
			this.btnCommentShift.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnCommentShift.Image = ((System.Drawing.Image)(resources.GetObject("btnCommentShift.Image")));
			this.btnCommentShift.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnCommentShift.Name = "btnCommentShift";
			this.btnCommentShift.Size = new System.Drawing.Size(23, 30);
			this.btnCommentShift.Text = "コメントシフトの設定を行います";
			this.btnCommentShift.Click += new System.EventHandler(this.btnCommentShift_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 33);
			// 
			// btnDvdTopMenu
			// 
			this.btnDvdTopMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDvdTopMenu.Enabled = false;
			this.btnDvdTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("btnDvdTopMenu.Image")));
			this.btnDvdTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDvdTopMenu.Name = "btnDvdTopMenu";
			this.btnDvdTopMenu.Size = new System.Drawing.Size(23, 30);
			this.btnDvdTopMenu.Text = "DVDのトップメニューを表示します";
			this.btnDvdTopMenu.Click += new System.EventHandler(this.MnuRootMenuClick);
			// 
			// btnDvdTitleMenu
			// 
			this.btnDvdTitleMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnDvdTitleMenu.Enabled = false;
			this.btnDvdTitleMenu.Image = ((System.Drawing.Image)(resources.GetObject("btnDvdTitleMenu.Image")));
			this.btnDvdTitleMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnDvdTitleMenu.Name = "btnDvdTitleMenu";
			this.btnDvdTitleMenu.Size = new System.Drawing.Size(23, 30);
			this.btnDvdTitleMenu.Text = "DVDのタイトルメニューを表示します";
			this.btnDvdTitleMenu.Click += new System.EventHandler(this.MnuTitleMenuClick);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
			// 
			// btnGraph
			// 
			this.btnGraph.CheckOnClick = true;
			this.btnGraph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnGraph.Image = ((System.Drawing.Image)(resources.GetObject("btnGraph.Image")));
			this.btnGraph.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnGraph.Name = "btnGraph";
			this.btnGraph.Size = new System.Drawing.Size(23, 30);
			this.btnGraph.Text = "グラフを表示します";
			this.btnGraph.Click += new System.EventHandler(this.btnGraph_Click);
			// 
			// btnEditGraphView
			// 
			this.btnEditGraphView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.btnEditGraphView.Image = ((System.Drawing.Image)(resources.GetObject("btnEditGraphView.Image")));
			this.btnEditGraphView.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.btnEditGraphView.Name = "btnEditGraphView";
			this.btnEditGraphView.Size = new System.Drawing.Size(23, 30);
			this.btnEditGraphView.Text = "グラフビューの設定を行います";
			this.btnEditGraphView.Click += new System.EventHandler(this.btnEditGraphView_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 33);
			// 
			// tagToolStrip
			// 
			this.tagToolStrip.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.tagToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tagToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.toolStripLabel1,
									this.tagLabel1,
									this.tagLabel2,
									this.tagLabel3,
									this.tagLabel4,
									this.tagLabel5,
									this.tagLabel6,
									this.tagLabel7,
									this.tagLabel8,
									this.tagLabel9,
									this.tagLabel10});
			this.tagToolStrip.Location = new System.Drawing.Point(0, 33);
			this.tagToolStrip.Name = "tagToolStrip";
			this.tagToolStrip.Padding = new System.Windows.Forms.Padding(0);
			this.tagToolStrip.Size = new System.Drawing.Size(619, 25);
			this.tagToolStrip.TabIndex = 3;
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold);
			this.toolStripLabel1.ForeColor = System.Drawing.Color.White;
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(68, 22);
			this.toolStripLabel1.Text = "登録タグ：";
			// 
			// tagLabel1
			// 
			this.tagLabel1.Name = "tagLabel1";
			this.tagLabel1.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel2
			// 
			this.tagLabel2.Name = "tagLabel2";
			this.tagLabel2.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel3
			// 
			this.tagLabel3.Name = "tagLabel3";
			this.tagLabel3.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel4
			// 
			this.tagLabel4.Name = "tagLabel4";
			this.tagLabel4.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel5
			// 
			this.tagLabel5.Name = "tagLabel5";
			this.tagLabel5.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel6
			// 
			this.tagLabel6.Name = "tagLabel6";
			this.tagLabel6.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel7
			// 
			this.tagLabel7.Name = "tagLabel7";
			this.tagLabel7.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel8
			// 
			this.tagLabel8.Name = "tagLabel8";
			this.tagLabel8.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel9
			// 
			this.tagLabel9.Name = "tagLabel9";
			this.tagLabel9.Size = new System.Drawing.Size(0, 22);
			// 
			// tagLabel10
			// 
			this.tagLabel10.Name = "tagLabel10";
			this.tagLabel10.Size = new System.Drawing.Size(0, 22);
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.panel3.Controls.Add(this.lblMyList);
			this.panel3.Controls.Add(this.lblCommentCount);
			this.panel3.Controls.Add(this.lblPlayCount);
			this.panel3.Controls.Add(this.label7);
			this.panel3.Controls.Add(this.label6);
			this.panel3.Controls.Add(this.label5);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(619, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(165, 58);
			this.panel3.TabIndex = 2;
			// 
			// lblMyList
			// 
			this.lblMyList.ForeColor = System.Drawing.Color.White;
			this.lblMyList.Location = new System.Drawing.Point(61, 40);
			this.lblMyList.Name = "lblMyList";
			this.lblMyList.Size = new System.Drawing.Size(79, 12);
			this.lblMyList.TabIndex = 5;
			this.lblMyList.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblCommentCount
			// 
			this.lblCommentCount.ForeColor = System.Drawing.Color.White;
			this.lblCommentCount.Location = new System.Drawing.Point(61, 23);
			this.lblCommentCount.Name = "lblCommentCount";
			this.lblCommentCount.Size = new System.Drawing.Size(79, 10);
			this.lblCommentCount.TabIndex = 4;
			this.lblCommentCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblPlayCount
			// 
			this.lblPlayCount.ForeColor = System.Drawing.Color.White;
			this.lblPlayCount.Location = new System.Drawing.Point(61, 7);
			this.lblPlayCount.Name = "lblPlayCount";
			this.lblPlayCount.Size = new System.Drawing.Size(79, 13);
			this.lblPlayCount.TabIndex = 3;
			this.lblPlayCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.ForeColor = System.Drawing.Color.White;
			this.label7.Location = new System.Drawing.Point(6, 40);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(53, 12);
			this.label7.TabIndex = 2;
			this.label7.Text = "マイリスト：";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.ForeColor = System.Drawing.Color.White;
			this.label6.Location = new System.Drawing.Point(6, 23);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(44, 12);
			this.label6.TabIndex = 1;
			this.label6.Text = "コメント：";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(6, 7);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(35, 12);
			this.label5.TabIndex = 0;
			this.label5.Text = "再生：";
			// 
			// panelContents
			// 
			this.panelContents.BackColor = System.Drawing.Color.Silver;
			this.panelContents.Controls.Add(this.panelPlayer);
			this.panelContents.Controls.Add(this.splitterGroup);
			this.panelContents.Controls.Add(this.panelGroupBox);
			this.panelContents.Controls.Add(this.panelToolBox);
			this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelContents.Location = new System.Drawing.Point(0, 58);
			this.panelContents.Name = "panelContents";
			this.panelContents.Size = new System.Drawing.Size(527, 456);
			this.panelContents.TabIndex = 4;
			// 
			// panelPlayer
			// 
			this.panelPlayer.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.panelPlayer.Controls.Add(this.axWindowsMediaPlayer1);
			this.panelPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelPlayer.Location = new System.Drawing.Point(155, 0);
			this.panelPlayer.Margin = new System.Windows.Forms.Padding(0);
			this.panelPlayer.Name = "panelPlayer";
			this.panelPlayer.Size = new System.Drawing.Size(372, 421);
			this.panelPlayer.TabIndex = 5;
			// 
			// axWindowsMediaPlayer1
			// 
			this.axWindowsMediaPlayer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.axWindowsMediaPlayer1.Enabled = true;
			this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(0, 0);
			this.axWindowsMediaPlayer1.Margin = new System.Windows.Forms.Padding(0);
			this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
			this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
			this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(372, 421);
			this.axWindowsMediaPlayer1.TabIndex = 2;
			this.axWindowsMediaPlayer1.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(this.AxWindowsMediaPlayer1PlayStateChange);
			this.axWindowsMediaPlayer1.PositionChange += new AxWMPLib._WMPOCXEvents_PositionChangeEventHandler(this.AxWindowsMediaPlayer1PositionChange);
			this.axWindowsMediaPlayer1.MediaChange += new AxWMPLib._WMPOCXEvents_MediaChangeEventHandler(this.AxWindowsMediaPlayer1MediaChange);
			// 
			// splitterGroup
			// 
			this.splitterGroup.BackColor = System.Drawing.SystemColors.ControlDark;
			this.splitterGroup.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitterGroup.Location = new System.Drawing.Point(150, 0);
			this.splitterGroup.Name = "splitterGroup";
			this.splitterGroup.Size = new System.Drawing.Size(5, 421);
			this.splitterGroup.TabIndex = 3;
			this.splitterGroup.TabStop = false;
			this.splitterGroup.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitterGroup_SplitterMoved);
			// 
			// panelGroupBox
			// 
			this.panelGroupBox.Controls.Add(this.tablePanelGroup);
			this.panelGroupBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelGroupBox.Location = new System.Drawing.Point(0, 0);
			this.panelGroupBox.Name = "panelGroupBox";
			this.panelGroupBox.Size = new System.Drawing.Size(150, 421);
			this.panelGroupBox.TabIndex = 6;
			// 
			// tablePanelGroup
			// 
			this.tablePanelGroup.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.tablePanelGroup.ColumnCount = 2;
			this.tablePanelGroup.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tablePanelGroup.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
			this.tablePanelGroup.Controls.Add(this.lstContinuousFavorite, 0, 1);
			this.tablePanelGroup.Controls.Add(this.btnGroupClose, 1, 0);
			this.tablePanelGroup.Controls.Add(this.lblGroupName, 0, 0);
			this.tablePanelGroup.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tablePanelGroup.Location = new System.Drawing.Point(0, 0);
			this.tablePanelGroup.Name = "tablePanelGroup";
			this.tablePanelGroup.RowCount = 2;
			this.tablePanelGroup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tablePanelGroup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tablePanelGroup.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tablePanelGroup.Size = new System.Drawing.Size(150, 421);
			this.tablePanelGroup.TabIndex = 7;
			// 
			// lstContinuousFavorite
			// 
			this.lstContinuousFavorite.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.tablePanelGroup.SetColumnSpan(this.lstContinuousFavorite, 2);
			this.lstContinuousFavorite.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstContinuousFavorite.ForeColor = System.Drawing.Color.White;
			this.lstContinuousFavorite.FormattingEnabled = true;
			this.lstContinuousFavorite.ItemHeight = 12;
			this.lstContinuousFavorite.Location = new System.Drawing.Point(0, 25);
			this.lstContinuousFavorite.Margin = new System.Windows.Forms.Padding(0);
			this.lstContinuousFavorite.Name = "lstContinuousFavorite";
			this.lstContinuousFavorite.Size = new System.Drawing.Size(150, 396);
			this.lstContinuousFavorite.TabIndex = 15;
			this.lstContinuousFavorite.DoubleClick += new System.EventHandler(this.lstContinuousFavorite_DoubleClick);
			// 
			// btnGroupClose
			// 
			this.btnGroupClose.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.btnGroupClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGroupClose.Image = ((System.Drawing.Image)(resources.GetObject("btnGroupClose.Image")));
			this.btnGroupClose.Location = new System.Drawing.Point(121, 2);
			this.btnGroupClose.Margin = new System.Windows.Forms.Padding(2, 2, 0, 0);
			this.btnGroupClose.Name = "btnGroupClose";
			this.btnGroupClose.Size = new System.Drawing.Size(25, 23);
			this.btnGroupClose.TabIndex = 14;
			this.btnGroupClose.UseVisualStyleBackColor = false;
			this.btnGroupClose.Click += new System.EventHandler(this.btnGroupClose_Click);
			// 
			// lblGroupName
			// 
			this.lblGroupName.AutoSize = true;
			this.lblGroupName.ForeColor = System.Drawing.Color.White;
			this.lblGroupName.Location = new System.Drawing.Point(3, 6);
			this.lblGroupName.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
			this.lblGroupName.Name = "lblGroupName";
			this.lblGroupName.Size = new System.Drawing.Size(35, 12);
			this.lblGroupName.TabIndex = 0;
			this.lblGroupName.Text = "label3";
			// 
			// panelToolBox
			// 
			this.panelToolBox.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.panelToolBox.Controls.Add(this.panelToolboxCenter);
			this.panelToolBox.Controls.Add(this.panelToolBoxRight);
			this.panelToolBox.Controls.Add(this.panelToolBoxLeft);
			this.panelToolBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelToolBox.Location = new System.Drawing.Point(0, 421);
			this.panelToolBox.Margin = new System.Windows.Forms.Padding(0);
			this.panelToolBox.Name = "panelToolBox";
			this.panelToolBox.Size = new System.Drawing.Size(527, 35);
			this.panelToolBox.TabIndex = 4;
			this.panelToolBox.Visible = false;
			// 
			// panelToolboxCenter
			// 
			this.panelToolboxCenter.Controls.Add(this.txtComment);
			this.panelToolboxCenter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelToolboxCenter.Location = new System.Drawing.Point(231, 0);
			this.panelToolboxCenter.Name = "panelToolboxCenter";
			this.panelToolboxCenter.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
			this.panelToolboxCenter.Size = new System.Drawing.Size(234, 35);
			this.panelToolboxCenter.TabIndex = 12;
			// 
			// txtComment
			// 
			this.txtComment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtComment.Location = new System.Drawing.Point(0, 8);
			this.txtComment.MaxLength = 200;
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(234, 19);
			this.txtComment.TabIndex = 7;
			// 
			// panelToolBoxRight
			// 
			this.panelToolBoxRight.Controls.Add(this.btnComment);
			this.panelToolBoxRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelToolBoxRight.Location = new System.Drawing.Point(465, 0);
			this.panelToolBoxRight.Name = "panelToolBoxRight";
			this.panelToolBoxRight.Size = new System.Drawing.Size(62, 35);
			this.panelToolBoxRight.TabIndex = 11;
			// 
			// btnComment
			// 
			this.btnComment.Location = new System.Drawing.Point(6, 6);
			this.btnComment.Name = "btnComment";
			this.btnComment.Size = new System.Drawing.Size(48, 23);
			this.btnComment.TabIndex = 8;
			this.btnComment.Text = "投稿";
			this.btnComment.UseVisualStyleBackColor = true;
			this.btnComment.Click += new System.EventHandler(this.btnComment_Click);
			// 
			// panelToolBoxLeft
			// 
			this.panelToolBoxLeft.Controls.Add(this.btnCommentBoxClose);
			this.panelToolBoxLeft.Controls.Add(this.label2);
			this.panelToolBoxLeft.Controls.Add(this.label1);
			this.panelToolBoxLeft.Controls.Add(this.txtCommand);
			this.panelToolBoxLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelToolBoxLeft.Location = new System.Drawing.Point(0, 0);
			this.panelToolBoxLeft.Name = "panelToolBoxLeft";
			this.panelToolBoxLeft.Size = new System.Drawing.Size(231, 35);
			this.panelToolBoxLeft.TabIndex = 10;
			// 
			// btnCommentBoxClose
			// 
			this.btnCommentBoxClose.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.btnCommentBoxClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCommentBoxClose.Image = ((System.Drawing.Image)(resources.GetObject("btnCommentBoxClose.Image")));
			this.btnCommentBoxClose.Location = new System.Drawing.Point(2, 6);
			this.btnCommentBoxClose.Margin = new System.Windows.Forms.Padding(0);
			this.btnCommentBoxClose.Name = "btnCommentBoxClose";
			this.btnCommentBoxClose.Size = new System.Drawing.Size(25, 23);
			this.btnCommentBoxClose.TabIndex = 13;
			this.btnCommentBoxClose.UseVisualStyleBackColor = false;
			this.btnCommentBoxClose.Click += new System.EventHandler(this.btnCommentBoxClose_Click);
			// 
			// label2
			// 
			this.label2.ForeColor = System.Drawing.Color.White;
			this.label2.Location = new System.Drawing.Point(180, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(45, 19);
			this.label2.TabIndex = 12;
			this.label2.Text = "コメント";
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(31, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(45, 20);
			this.label1.TabIndex = 11;
			this.label1.Text = "コマンド";
			// 
			// txtCommand
			// 
			this.txtCommand.Location = new System.Drawing.Point(82, 9);
			this.txtCommand.MaxLength = 30;
			this.txtCommand.Name = "txtCommand";
			this.txtCommand.Size = new System.Drawing.Size(92, 19);
			this.txtCommand.TabIndex = 10;
			// 
			// panelBottom
			// 
			this.panelBottom.BackColor = System.Drawing.Color.Silver;
			this.panelBottom.Controls.Add(this.panelAdsense);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 514);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(784, 50);
			this.panelBottom.TabIndex = 5;
			// 
			// panelAdsense
			// 
			this.panelAdsense.Controls.Add(this.tcAdsenseControl1);
			this.panelAdsense.Controls.Add(this.statusStrip1);
			this.panelAdsense.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelAdsense.Location = new System.Drawing.Point(0, 0);
			this.panelAdsense.Name = "panelAdsense";
			this.panelAdsense.Size = new System.Drawing.Size(784, 50);
			this.panelAdsense.TabIndex = 7;
			// 
			// tcAdsenseControl1
			// 
			this.tcAdsenseControl1.adsenseWorker = null;
			this.tcAdsenseControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcAdsenseControl1.Location = new System.Drawing.Point(0, 0);
			this.tcAdsenseControl1.Name = "tcAdsenseControl1";
			this.tcAdsenseControl1.Size = new System.Drawing.Size(784, 28);
			this.tcAdsenseControl1.TabIndex = 1;
			// 
			// statusStrip1
			// 
			this.statusStrip1.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.toolStripStatusLabel1,
									this.toolStripStatusLabel2,
									this.tslblTitle});
			this.statusStrip1.Location = new System.Drawing.Point(0, 28);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(784, 22);
			this.statusStrip1.TabIndex = 5;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.ForeColor = System.Drawing.Color.White;
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.ForeColor = System.Drawing.Color.White;
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 17);
			// 
			// tslblTitle
			// 
			this.tslblTitle.Name = "tslblTitle";
			this.tslblTitle.Size = new System.Drawing.Size(0, 17);
			// 
			// panelRight
			// 
			this.panelRight.BackColor = System.Drawing.Color.Silver;
			this.panelRight.Controls.Add(this.panelComment);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(534, 58);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(250, 456);
			this.panelRight.TabIndex = 6;
			// 
			// panelComment
			// 
			this.panelComment.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.panelComment.Controls.Add(this.tabComment);
			this.panelComment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelComment.Location = new System.Drawing.Point(0, 0);
			this.panelComment.MinimumSize = new System.Drawing.Size(250, 0);
			this.panelComment.Name = "panelComment";
			this.panelComment.Size = new System.Drawing.Size(250, 456);
			this.panelComment.TabIndex = 8;
			// 
			// tabComment
			// 
			this.tabComment.Controls.Add(this.CommentPage);
			this.tabComment.Controls.Add(this.NGPage);
			this.tabComment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabComment.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
			this.tabComment.Location = new System.Drawing.Point(0, 0);
			this.tabComment.Name = "tabComment";
			this.tabComment.SelectedIndex = 0;
			this.tabComment.Size = new System.Drawing.Size(250, 456);
			this.tabComment.TabIndex = 7;
			this.tabComment.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.tabComment_DrawItem);
			// 
			// CommentPage
			// 
			this.CommentPage.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.CommentPage.Controls.Add(this.panel5);
			this.CommentPage.Controls.Add(this.panelControl);
			this.CommentPage.Location = new System.Drawing.Point(4, 22);
			this.CommentPage.Name = "CommentPage";
			this.CommentPage.Padding = new System.Windows.Forms.Padding(3);
			this.CommentPage.Size = new System.Drawing.Size(242, 430);
			this.CommentPage.TabIndex = 0;
			this.CommentPage.Text = "コメント";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.ListViewComment);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(3, 3);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(236, 389);
			this.panel5.TabIndex = 11;
			// 
			// ListViewComment
			// 
			this.ListViewComment.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnPlayTime,
									this.columnComment,
									this.columnDateTime});
			this.ListViewComment.ContextMenuStrip = this.CMenuComment;
			this.ListViewComment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListViewComment.FullRowSelect = true;
			this.ListViewComment.Location = new System.Drawing.Point(0, 0);
			this.ListViewComment.MultiSelect = false;
			this.ListViewComment.Name = "ListViewComment";
			this.ListViewComment.Size = new System.Drawing.Size(236, 389);
			this.ListViewComment.TabIndex = 1;
			this.ListViewComment.UseCompatibleStateImageBehavior = false;
			this.ListViewComment.View = System.Windows.Forms.View.Details;
			this.ListViewComment.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewComment_ColumnClick);
			this.ListViewComment.DoubleClick += new System.EventHandler(this.ListViewCommentDoubleClick);
			// 
			// columnPlayTime
			// 
			this.columnPlayTime.Text = "再生時";
			this.columnPlayTime.Width = 50;
			// 
			// columnComment
			// 
			this.columnComment.Text = "コメント";
			this.columnComment.Width = 160;
			// 
			// columnDateTime
			// 
			this.columnDateTime.Text = "書込み日時";
			this.columnDateTime.Width = 150;
			// 
			// CMenuComment
			// 
			this.CMenuComment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.TMenuNGCommentSet,
									this.TMenuNGUserSet});
			this.CMenuComment.Name = "CMenuComment";
			this.CMenuComment.Size = new System.Drawing.Size(179, 48);
			// 
			// TMenuNGCommentSet
			// 
			this.TMenuNGCommentSet.Name = "TMenuNGCommentSet";
			this.TMenuNGCommentSet.Size = new System.Drawing.Size(178, 22);
			this.TMenuNGCommentSet.Text = "NGコメントに追加";
			this.TMenuNGCommentSet.Click += new System.EventHandler(this.TMenuNGCommentSetClick);
			// 
			// TMenuNGUserSet
			// 
			this.TMenuNGUserSet.Name = "TMenuNGUserSet";
			this.TMenuNGUserSet.Size = new System.Drawing.Size(178, 22);
			this.TMenuNGUserSet.Text = "NGユーザーに追加";
			this.TMenuNGUserSet.Click += new System.EventHandler(this.TMenuNGUserSetClick);
			// 
			// panelControl
			// 
			this.panelControl.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.panelControl.Controls.Add(this.btnCommentUpdate);
			this.panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelControl.Location = new System.Drawing.Point(3, 392);
			this.panelControl.Name = "panelControl";
			this.panelControl.Size = new System.Drawing.Size(236, 35);
			this.panelControl.TabIndex = 10;
			// 
			// btnCommentUpdate
			// 
			this.btnCommentUpdate.Location = new System.Drawing.Point(3, 5);
			this.btnCommentUpdate.Name = "btnCommentUpdate";
			this.btnCommentUpdate.Size = new System.Drawing.Size(90, 30);
			this.btnCommentUpdate.TabIndex = 8;
			this.btnCommentUpdate.Text = "コメント更新";
			this.btnCommentUpdate.UseVisualStyleBackColor = true;
			this.btnCommentUpdate.Click += new System.EventHandler(this.btnCommentUpdate_Click);
			// 
			// NGPage
			// 
			this.NGPage.BackColor = System.Drawing.Color.FromArgb(13, 13, 13);
			this.NGPage.Controls.Add(this.lstNGComment);
			this.NGPage.Controls.Add(this.panel4);
			this.NGPage.Controls.Add(this.panel2);
			this.NGPage.Location = new System.Drawing.Point(4, 22);
			this.NGPage.Name = "NGPage";
			this.NGPage.Padding = new System.Windows.Forms.Padding(3);
			this.NGPage.Size = new System.Drawing.Size(242, 430);
			this.NGPage.TabIndex = 1;
			this.NGPage.Text = "NG設定";
			// 
			// lstNGComment
			// 
			this.lstNGComment.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnNGTarget,
									this.columnNGText,
									this.columnRegExp});
			this.lstNGComment.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstNGComment.FullRowSelect = true;
			this.lstNGComment.Location = new System.Drawing.Point(3, 82);
			this.lstNGComment.MultiSelect = false;
			this.lstNGComment.Name = "lstNGComment";
			this.lstNGComment.Size = new System.Drawing.Size(236, 290);
			this.lstNGComment.TabIndex = 4;
			this.lstNGComment.UseCompatibleStateImageBehavior = false;
			this.lstNGComment.View = System.Windows.Forms.View.Details;
			// 
			// columnNGTarget
			// 
			this.columnNGTarget.Text = "NG対象";
			this.columnNGTarget.Width = 65;
			// 
			// columnNGText
			// 
			this.columnNGText.Text = "内容";
			this.columnNGText.Width = 120;
			// 
			// columnRegExp
			// 
			this.columnRegExp.Text = "正規表現";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.chkRegExp);
			this.panel4.Controls.Add(this.btnNGAdd);
			this.panel4.Controls.Add(this.txtNGValue);
			this.panel4.Controls.Add(this.cmbNGTarget);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(3, 3);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(236, 79);
			this.panel4.TabIndex = 8;
			// 
			// chkRegExp
			// 
			this.chkRegExp.ForeColor = System.Drawing.Color.White;
			this.chkRegExp.Location = new System.Drawing.Point(123, 18);
			this.chkRegExp.Name = "chkRegExp";
			this.chkRegExp.Size = new System.Drawing.Size(104, 24);
			this.chkRegExp.TabIndex = 7;
			this.chkRegExp.Text = "正規表現を使う";
			this.chkRegExp.UseVisualStyleBackColor = true;
			// 
			// btnNGAdd
			// 
			this.btnNGAdd.Location = new System.Drawing.Point(182, 48);
			this.btnNGAdd.Name = "btnNGAdd";
			this.btnNGAdd.Size = new System.Drawing.Size(51, 20);
			this.btnNGAdd.TabIndex = 6;
			this.btnNGAdd.Text = "追加";
			this.btnNGAdd.UseVisualStyleBackColor = true;
			this.btnNGAdd.Click += new System.EventHandler(this.BtnNGAddClick);
			// 
			// txtNGValue
			// 
			this.txtNGValue.Location = new System.Drawing.Point(7, 49);
			this.txtNGValue.Name = "txtNGValue";
			this.txtNGValue.Size = new System.Drawing.Size(174, 19);
			this.txtNGValue.TabIndex = 5;
			// 
			// cmbNGTarget
			// 
			this.cmbNGTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbNGTarget.FormattingEnabled = true;
			this.cmbNGTarget.Items.AddRange(new object[] {
									"ユーザ",
									"コメント"});
			this.cmbNGTarget.Location = new System.Drawing.Point(7, 20);
			this.cmbNGTarget.Name = "cmbNGTarget";
			this.cmbNGTarget.Size = new System.Drawing.Size(102, 20);
			this.cmbNGTarget.TabIndex = 4;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.chkPenaltyOut);
			this.panel2.Controls.Add(this.btnNGAllDel);
			this.panel2.Controls.Add(this.btnNGDel);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(3, 372);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(236, 55);
			this.panel2.TabIndex = 7;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.White;
			this.label3.Location = new System.Drawing.Point(35, 34);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(153, 12);
			this.label3.TabIndex = 31;
			this.label3.Text = "ペナルティアウト機能を使用する";
			// 
			// chkPenaltyOut
			// 
			this.chkPenaltyOut.AutoSize = true;
			this.chkPenaltyOut.ForeColor = System.Drawing.Color.White;
			this.chkPenaltyOut.Location = new System.Drawing.Point(14, 34);
			this.chkPenaltyOut.Name = "chkPenaltyOut";
			this.chkPenaltyOut.Size = new System.Drawing.Size(15, 14);
			this.chkPenaltyOut.TabIndex = 30;
			this.chkPenaltyOut.UseVisualStyleBackColor = true;
			this.chkPenaltyOut.CheckedChanged += new System.EventHandler(this.chkPenaltyOut_CheckedChanged);
			// 
			// btnNGAllDel
			// 
			this.btnNGAllDel.Location = new System.Drawing.Point(123, 5);
			this.btnNGAllDel.Name = "btnNGAllDel";
			this.btnNGAllDel.Size = new System.Drawing.Size(100, 23);
			this.btnNGAllDel.TabIndex = 8;
			this.btnNGAllDel.Text = "全て削除";
			this.btnNGAllDel.UseVisualStyleBackColor = true;
			this.btnNGAllDel.Click += new System.EventHandler(this.BtnNGAllDelClick);
			// 
			// btnNGDel
			// 
			this.btnNGDel.Location = new System.Drawing.Point(14, 5);
			this.btnNGDel.Name = "btnNGDel";
			this.btnNGDel.Size = new System.Drawing.Size(103, 25);
			this.btnNGDel.TabIndex = 7;
			this.btnNGDel.Text = "削除";
			this.btnNGDel.UseVisualStyleBackColor = true;
			this.btnNGDel.Click += new System.EventHandler(this.BtnNGDelClick);
			// 
			// autoPlayTimer
			// 
			this.autoPlayTimer.Interval = 500;
			this.autoPlayTimer.Tick += new System.EventHandler(this.autoPlayTimer_Tick);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(527, 58);
			this.splitter1.MinSize = 230;
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(7, 456);
			this.splitter1.TabIndex = 5;
			this.splitter1.TabStop = false;
			this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
			// 
			// closeTimer
			// 
			this.closeTimer.Tick += new System.EventHandler(this.closeTimer_Tick);
			// 
			// MediaPlayerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(784, 564);
			this.Controls.Add(this.panelContents);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.panelBottom);
			this.Controls.Add(this.panelTop);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "MediaPlayerForm";
			this.Text = "DalvoDex Player";
			this.Activated += new System.EventHandler(this.MainForm_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormFormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.MainFormShown);
			this.ResizeEnd += new System.EventHandler(this.MainFormResizeEnd);
			this.Resize += new System.EventHandler(this.MainFormResize);
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tagToolStrip.ResumeLayout(false);
			this.tagToolStrip.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panelContents.ResumeLayout(false);
			this.panelPlayer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
			this.panelGroupBox.ResumeLayout(false);
			this.tablePanelGroup.ResumeLayout(false);
			this.tablePanelGroup.PerformLayout();
			this.panelToolBox.ResumeLayout(false);
			this.panelToolboxCenter.ResumeLayout(false);
			this.panelToolboxCenter.PerformLayout();
			this.panelToolBoxRight.ResumeLayout(false);
			this.panelToolBoxLeft.ResumeLayout(false);
			this.panelToolBoxLeft.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			this.panelAdsense.ResumeLayout(false);
			this.panelAdsense.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panelRight.ResumeLayout(false);
			this.panelComment.ResumeLayout(false);
			this.tabComment.ResumeLayout(false);
			this.CommentPage.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.CMenuComment.ResumeLayout(false);
			this.panelControl.ResumeLayout(false);
			this.NGPage.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
