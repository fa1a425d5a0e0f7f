namespace DalvoDex.player
{
	partial class GraphView
	{
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			this.commentChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.panelToolBox = new System.Windows.Forms.Panel();
			this.btnSaveGraphImage = new System.Windows.Forms.Button();
			this.lblDataCount = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.chkTotalGraphView = new System.Windows.Forms.CheckBox();
			this.chkTimeBar = new System.Windows.Forms.CheckBox();
			this.panelGraph = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.commentChart)).BeginInit();
			this.panelToolBox.SuspendLayout();
			this.panelGraph.SuspendLayout();
			this.SuspendLayout();
			// 
			// commentChart
			// 
			chartArea1.Name = "ChartArea1";
			this.commentChart.ChartAreas.Add(chartArea1);
			this.commentChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commentChart.Location = new System.Drawing.Point(0, 0);
			this.commentChart.Name = "commentChart";
			this.commentChart.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.commentChart.Size = new System.Drawing.Size(784, 122);
			this.commentChart.TabIndex = 0;
			this.commentChart.Text = "chart1";
			this.commentChart.MouseClick += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseClick);
			this.commentChart.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseDoubleClick);
			this.commentChart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseDown);
			this.commentChart.MouseLeave += new System.EventHandler(this.commentChart_MouseLeave);
			this.commentChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseUp);
			// 
			// panelToolBox
			// 
			this.panelToolBox.Controls.Add(this.btnSaveGraphImage);
			this.panelToolBox.Controls.Add(this.lblDataCount);
			this.panelToolBox.Controls.Add(this.label1);
			this.panelToolBox.Controls.Add(this.chkTotalGraphView);
			this.panelToolBox.Controls.Add(this.chkTimeBar);
			this.panelToolBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelToolBox.Location = new System.Drawing.Point(0, 0);
			this.panelToolBox.Name = "panelToolBox";
			this.panelToolBox.Size = new System.Drawing.Size(784, 40);
			this.panelToolBox.TabIndex = 1;
			// 
			// btnSaveGraphImage
			// 
			this.btnSaveGraphImage.Location = new System.Drawing.Point(441, 8);
			this.btnSaveGraphImage.Name = "btnSaveGraphImage";
			this.btnSaveGraphImage.Size = new System.Drawing.Size(126, 23);
			this.btnSaveGraphImage.TabIndex = 4;
			this.btnSaveGraphImage.Text = "グラフイメージの保存";
			this.btnSaveGraphImage.UseVisualStyleBackColor = true;
			this.btnSaveGraphImage.Click += new System.EventHandler(this.btnSaveGraphImage_Click);
			// 
			// lblDataCount
			// 
			this.lblDataCount.AutoSize = true;
			this.lblDataCount.Location = new System.Drawing.Point(394, 13);
			this.lblDataCount.Name = "lblDataCount";
			this.lblDataCount.Size = new System.Drawing.Size(0, 12);
			this.lblDataCount.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(296, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(92, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "対象コメント件数：";
			// 
			// chkTotalGraphView
			// 
			this.chkTotalGraphView.AutoSize = true;
			this.chkTotalGraphView.Location = new System.Drawing.Point(171, 12);
			this.chkTotalGraphView.Name = "chkTotalGraphView";
			this.chkTotalGraphView.Size = new System.Drawing.Size(107, 16);
			this.chkTotalGraphView.TabIndex = 1;
			this.chkTotalGraphView.Text = "累計グラフの表示";
			this.chkTotalGraphView.UseVisualStyleBackColor = true;
			this.chkTotalGraphView.CheckedChanged += new System.EventHandler(this.chkTotalGraphView_CheckedChanged);
			// 
			// chkTimeBar
			// 
			this.chkTimeBar.AutoSize = true;
			this.chkTimeBar.Location = new System.Drawing.Point(12, 12);
			this.chkTimeBar.Name = "chkTimeBar";
			this.chkTimeBar.Size = new System.Drawing.Size(139, 16);
			this.chkTimeBar.TabIndex = 0;
			this.chkTimeBar.Text = "タイムラインの表示を行う";
			this.chkTimeBar.UseVisualStyleBackColor = true;
			this.chkTimeBar.CheckedChanged += new System.EventHandler(this.chkTimeBar_CheckedChanged);
			// 
			// panelGraph
			// 
			this.panelGraph.Controls.Add(this.commentChart);
			this.panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelGraph.Location = new System.Drawing.Point(0, 40);
			this.panelGraph.Name = "panelGraph";
			this.panelGraph.Size = new System.Drawing.Size(784, 122);
			this.panelGraph.TabIndex = 2;
			// 
			// GraphView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 162);
			this.ControlBox = false;
			this.Controls.Add(this.panelGraph);
			this.Controls.Add(this.panelToolBox);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 200);
			this.Name = "GraphView";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "グラフビュー";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GraphView_FormClosed);
			this.VisibleChanged += new System.EventHandler(this.GraphView_VisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.commentChart)).EndInit();
			this.panelToolBox.ResumeLayout(false);
			this.panelToolBox.PerformLayout();
			this.panelGraph.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.DataVisualization.Charting.Chart commentChart;
		private System.Windows.Forms.Panel panelToolBox;
		private System.Windows.Forms.Panel panelGraph;
		private System.Windows.Forms.CheckBox chkTimeBar;
		private System.Windows.Forms.CheckBox chkTotalGraphView;
		private System.Windows.Forms.Label lblDataCount;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSaveGraphImage;
	}
}
