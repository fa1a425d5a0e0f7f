/*
 * Plots how many non-NG comments from the MoviePortal fall in each whole second of playback as a
 * line chart, with an optional running-total line on a secondary Y axis and an optional vertical
 * play-position line. init must run first: it rebuilds the chart area "コメントグラフ" and the series
 * "commentTimeChart", which addPoint, createTimeLine, createSumChart and the tooltip code then
 * look up by name. X values are seconds turned into OLE Automation date values by changeToOADate,
 * and double-click reverses that conversion to seek the main form's player. Window bounds are read
 * from mainForm.iniFileInfo on construction and written back when the form is hidden or closed.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.Xml.Serialization;
using System.IO;

using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;

using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using System.Xml.Linq;
using System.Linq;


using DalvoDex.player.core;
using DalvoDex.player.utils;
using DalvoDex.player.plugin;

using System.Windows.Forms.DataVisualization.Charting;

namespace DalvoDex.player
{
    public class GraphView : System.Windows.Forms.Form
    {
		/// <summary>
		/// Set by a right-button press on the chart and cleared by MouseLeave or MouseUp, so a
		/// tooltip appears only when both the press and the release happen inside the chart.
		/// </summary>
		private bool bToolTipView = false;
        /// <summary>
        /// Kept so the previous tooltip can be disposed before a new one is created on each
        /// right-click.
        /// </summary>
        private ToolTip tooltip;        // 表示中のツールチップ
        /// <summary>
        /// Running total of the comments reached so far while init scans the seconds in order; the
        /// cut-off test compares it against the plotted area.
        /// </summary>
        private int viewDataCount;
        /// <summary>
        /// Count of non-NG comments found by init; it is shown in lblDataCount and sets the scale
        /// of the secondary Y axis.
        /// </summary>
        private int totalCount;
        private System.ComponentModel.IContainer components;
        private Chart commentChart;
        private Panel panelToolBox;
        private Panel panelGraph;
        private CheckBox chkTimeBar;
        private CheckBox chkTotalGraphView;
        private Label lblDataCount;
        private Label label1;
        private Button btnSaveGraphImage;

        public MoviePortal portal { get; set; }
        public MainForm mainForm { get; set; }
        public int diffSum { get; set; }

        public GraphView(MainForm mainForm, MoviePortal portal)
        {
            this.InitializeComponent();

            this.mainForm = mainForm;
            this.portal = portal;
            this.diffSum = 0;
            // The save button stays disabled until init has built a chart.
            this.btnSaveGraphImage.Enabled = false;
 
            this.bToolTipView = false;

            // Must follow InitializeComponent because it sets the checkboxes, and setting Checked
            // fires their handlers; those handlers return early here because only the designer
            // area "ChartArea1" exists and no "コメントグラフ" area has been created yet.
            this.setIniForm();
        }

        /// <summary>
        /// 操作するウィンドウを、初期化する。
        /// </summary>
        public void init()
        {
            // Rebuilds everything from the portal. Clearing series and areas also drops the play
            // line and the running-total series, which are added back at the end only if their
            // checkboxes are ticked.
            btnSaveGraphImage.Enabled = false;
            commentChart.Series.Clear();
            commentChart.ChartAreas.Clear();

            // This area name is the key that every other method uses to find the chart area.
            ChartArea chartArea = new ChartArea("コメントグラフ");
            commentChart.ChartAreas.Add(chartArea);

            // Configured later by setXAxis, once the range to show is known.
            Axis xAxis = new Axis();

            viewDataCount = 0;
            totalCount = 0;

            // One point per second is added below, so point index equals the second; addPoint and
            // createSumChart depend on that.
            Series commentTimeChart = commentChart.Series.Add("commentTimeChart");
            Color color = TenUtils.getCommentColor(mainForm.optionInfo.graphViewOption.commentGraphColor);
            commentTimeChart.Color = color;
            commentTimeChart.ChartType = SeriesChartType.Line;
            commentTimeChart.XValueType = ChartValueType.Time;
  
            int maxSec = 0;
            // Maps each whole second to the number of comments in it; comments with ngFlag set are
            // skipped and never counted.
            Hashtable tmpHash = new Hashtable();
            for (int i=0; i < portal.Count; i++)
            {
                nicoComment com = portal.nicocomment(i);
                if (!com.ngFlag)
                {
                    // Integer division truncates, so shiftVPos 12345 falls in second 123.
                    int sec = com.shiftVPos / 100;
                    if (tmpHash.ContainsKey(sec))
                    {
                        int count = (int)tmpHash[sec];
                        count++;
                        tmpHash[sec] = count;
                    }
                    else  {
                        tmpHash.Add(sec, 1);
                    }

                    // maxSec ends as the last second that holds any comment and bounds the
                    // plotting loop.
                    if (sec > maxSec) {
                        maxSec = sec;
                }


                    totalCount++;
                }
            }

            // maxData is the highest per-second count seen so far; nCommentInterval and
            // nViewInterval count the gaps between consecutive occupied seconds and their total
            // length, so their quotient is the average gap.
            int maxData = 0;
            int nCountSum = 0;
            int nViewInterval = 0;
            int nCommentInterval = 0;
            // len is the last occupied second (-1 before the first) and sub is the chosen cut-off
            // second (-1 until one is chosen).
            int len = -1;
            int sub = -1;
            //長さを切るかどうか
            int remain = totalCount;

            // Visits every second, empty ones included, so the series holds a point for each
            // second from 0. The bound is re-read on each pass, so lowering maxSec inside the loop
            // ends the scan at the cut-off and later comments are left unplotted.
            for (int i = 0; i <= maxSec; i++)
            {
                int count = 0;

                if (tmpHash.ContainsKey(i))
                {
                    count = (int)tmpHash[i];
                    // A gap is only measured from the second occupied second onward.
                    if (len != -1)
                    {
                        nCommentInterval++;
                        nViewInterval += (i - len);
                    }
                    remain -= count;
                    this.viewDataCount += count;
                    len = i;
                }
                else {
                    count = 0;
                }

                // The cut-off is decided at most once, and only after more than 90% of the
                // comments have been passed; with totalCount 1000 this starts when fewer than 100
                // remain.
                if (len != -1 && sub == -1 && remain < this.totalCount * 0.1 && nCommentInterval > 0)
                {
                    // Cuts when the comments so far fill no more than a quarter of i times the
                    // peak; for example i 600 and maxData 10 give 1500, so 1400 comments seen
                    // triggers it. getMaxSize rounds i up to a tidy boundary.
                    if (this.viewDataCount <= i * maxData * 0.25)
                    {
                        maxSec = getMaxSize(i);
                        sub = maxSec;
                    }
                    //５倍の間隔
                    else if ((i - len) > (nViewInterval / nCommentInterval) * 5)
                    {
                        maxSec = getMaxSize(i);
                        sub = maxSec;
                    }
                }

                // X is stored as an OA date so the axis can use time label formats.
                DataPoint dp = new DataPoint(this.changeToOADate(i), (double)count);
                commentTimeChart.Points.Add(dp);
                if (maxData < count)
                {
                    maxData = count;
                }
            }

            // When media is loaded and its duration exceeds the cut-off (or no cut-off, -1, was
            // chosen), the axis is stretched to cover the whole duration.
            if (mainForm.windowsMediaPlayer.currentMedia != null && sub < mainForm.windowsMediaPlayer.currentMedia.duration)
            {
                 sub = (int)mainForm.windowsMediaPlayer.currentMedia.duration;
            }

            //Y軸
            this.setXAxis(xAxis, Math.Max(maxSec, sub));
            xAxis.Title = "再生位置（時間）";
            Axis yAxis = new Axis();
            this.setYAxis(yAxis, maxData);
            chartArea.AxisX = xAxis;
            chartArea.AxisY = yAxis;

            // The secondary axis is scaled to totalCount so the running-total line fits under its
            // top.
            Axis yAxis2 = new Axis();
            yAxis2.Minimum = 0;
            this.setYAxis(yAxis2, totalCount);
            yAxis2.MajorGrid.LineDashStyle = ChartDashStyle.NotSet;
            chartArea.AxisY2 = yAxis2;

            // Added after the Y axes are set because createTimeLine takes the line's height from
            // AxisY.Maximum.
            if (chkTimeBar.Checked)
            {
                this.createTimeLine();
            }

            if (chkTotalGraphView.Checked)
            {
                this.createSumChart();
            }

            lblDataCount.Text = totalCount + "";


            // Legends are hidden so the chart area keeps the full width.
            foreach(Legend legend in commentChart.Legends) {
                legend.Enabled = false;
            }

            commentChart.Invalidate();

            this.btnSaveGraphImage.Enabled = true;
        }

        /// <summary>
        /// 表示する最大の長さ（秒）を取得する
        /// </summary>
        /// <param name="maxSec"></param>
        /// <returns></returns>
        public int getMaxSize(int maxSec)
        {
            // Rounds a length in seconds up to a multiple of a step that grows with the length,
            // using the same thresholds as setXAxis. Exact multiples are returned unchanged.
            int tmpMax = maxSec;

            int dMaxSec = maxSec;
            int div = 60;
            // Steps: 9000 s or more uses 30 min, 1800 s or more uses 10 min, 600 s or more uses 5
            // min, and anything shorter uses 1 min.
            if (dMaxSec / (30 * 60) > 4)
            {
                div = 30 * 60;
            }
            else if (dMaxSec / (10 * 60) > 2) {
                div = 10 * 60;
            }
            else if (dMaxSec / (10 * 60) > 0) {
                div = 5 * 60;
            }

            // Example: 1234 s takes the 300 s step, giving nDiv 5; since 1234 is not 1200, the
            // result is 1500. An input of 1200 returns 1200.
            int nDiv = (int)(dMaxSec / div + 1);
            if (maxSec == (nDiv - 1) * div) {
                tmpMax = maxSec;
            }
            else {
                tmpMax = nDiv * div;
            }
            return tmpMax;
        }

        /// <summary>
        /// Ｘ軸のレイアウトを設定する
        /// </summary>
        /// <param name="xAxis"></param>
        /// <param name="maxSec"></param>
        public void setXAxis(Axis xAxis, int maxSec)
        {
            // Sets major and minor gridlines, the maximum and the label format from the length in
            // seconds; every value is converted with changeToOADate because the axis works in day
            // fractions.
            xAxis.Minimum = 0;
            xAxis.MinorGrid.Enabled = true;
            xAxis.MinorGrid.LineDashStyle = ChartDashStyle.Dash;

            //表示時間設定
            int div = 0;
            int mindiv = 0;
            // Example: 4000 s gives 4000/600 = 6 > 2, so major steps are 600 s and minor steps 300
            // s.
            if (maxSec / (30 * 60) > 4) {
                div = 30 * 60;
                mindiv = 10 * 60;
            }
            else if (maxSec / (10 * 60) > 2) {
                div = 10 * 60;
                mindiv = 5 * 60;
            }
            else if (maxSec / (10 * 60) > 0)  {
                div = 5 * 60;
                mindiv = 1 * 60;
            } 
            else {
                div = 1 * 60;
                mindiv = 30;
            }

            // Continuing the example: nDiv is 7, and 4000 is not 3600, so the maximum becomes 4200
            // s.
            int nDiv = (int)(maxSec / div + 1);
            if (maxSec == (nDiv-1) * div) {
                xAxis.Maximum = this.changeToOADate(maxSec);
            }
            else {
                xAxis.Maximum = this.changeToOADate(nDiv * div);
                maxSec = nDiv * div;
            }

            // Hours are shown only once the axis reaches one hour; 4200 s therefore uses HH:mm:ss.
            if (maxSec >= (60 * 60)) {
                xAxis.LabelStyle.Format = "HH:mm:ss";
            }
            else {
                xAxis.LabelStyle.Format = "mm:ss";
            }

            xAxis.Interval = this.changeToOADate(div);
            xAxis.MinorGrid.Interval = this.changeToOADate(mindiv);
        }

        /// <summary>
        /// 指定された秒をOA日付の値に変換して返します。
        /// </summary>
        /// <param name="sec"></param>
        /// <returns></returns>
        private double changeToOADate(double sec)
        {
            // Adds the seconds to a default DateTime; for a span under one day ToOADate gives the
            // fraction of a day, so 90 s becomes about 0.00104. The double-click handler reverses
            // this by multiplying by 86400.
            DateTime dt = new DateTime();
            dt = dt.AddSeconds(sec);
            return dt.ToOADate();
        }

        /// <summary>
        /// Ｙ軸を設定する
        /// </summary>
        /// <param name="yAxis"></param>
        /// <param name="maxData"></param>
        public void setYAxis(Axis yAxis, int maxData)
        {
            // nKeta ends as the digit count of maxData, and 1 for values below 10.
            int nKeta = 1;
            int temp = (int)(maxData / System.Math.Pow(10, nKeta));
            while (temp > 0)
            {
                nKeta++;
                temp = (int)(maxData / System.Math.Pow(10, nKeta));
            }
            // temp becomes the leading digit rounded up: 347 gives nKeta 3 and temp 4, so the
            // interval is 100 and the maximum 400.
            temp = (int)(maxData / System.Math.Pow(10, nKeta-1));
            if (maxData > temp * System.Math.Pow(10, nKeta-1))
            {
                temp++;
            }
            // Above 5 the interval is twice the power of ten, so 7 and 9 are bumped to even values
            // to keep the maximum a whole number of intervals. Example: 68 gives temp 7, then 8,
            // so the interval is 20 and the maximum 80.
            if (temp > 5 ) {
                if (temp == 7 || temp == 9)
                {
                	temp++;
                }
                yAxis.Interval = System.Math.Pow(10, nKeta - 1) * 2;
            }
            else if (temp <= 2) {
                yAxis.Interval = System.Math.Pow(10, nKeta - 1) / 2;

            }
            else  {
                yAxis.Interval = System.Math.Pow(10, nKeta - 1);
            }
            yAxis.Maximum = temp * System.Math.Pow(10, nKeta - 1);
        }

        /// <summary>
        /// 指定されたコメントをグラフに加算する
        /// </summary>
        /// <param name="com"></param>
        public void addPoint(nicoComment com)
        {
            // Adds one live comment to an existing chart without rebuilding it. It needs init to
            // have run, because the area and series are fetched by name without the existence
            // checks used in the other methods.
            DataPoint dp = null;
            int maxData = 0;
            int sec = com.shiftVPos / 100;

            ChartArea chartArea = commentChart.ChartAreas["コメントグラフ"];
            Series commentTimeChart = commentChart.Series["commentTimeChart"];
            Series sumTimeChart = null;
            if (this.chkTotalGraphView.Checked && commentChart.Series.IndexOf("sumTimeChart") != -1) {
                sumTimeChart = commentChart.Series["sumTimeChart"];
            }

            Axis xAxis = chartArea.AxisX;

            // Because point index equals the second, Points[sec] is that second's bucket and its
            // count is raised in place.
            if (sec < commentTimeChart.Points.Count) {
                dp = commentTimeChart.Points[sec];
                dp.YValues[0]++;
                maxData = (int)dp.YValues[0];

                // 累計はその秒以降のすべてを1つ増やす
                if (sumTimeChart != null) {
                    // Each running total from this second onward includes the new comment, so
                    // every later point goes up by one.
                    for (int i = sec; i < sumTimeChart.Points.Count; i++) {
                        sumTimeChart.Points[i].YValues[0]++;
                    }
                }
            }
            else if (this.changeToOADate(sec) <= xAxis.Maximum) {
                for (int i = commentTimeChart.Points.Count; i < sec; i++) {
                    dp = new DataPoint(this.changeToOADate(i), 0);
                    commentTimeChart.Points.Add(dp);
                }
                dp = new DataPoint(this.changeToOADate(sec), 1);
                commentTimeChart.Points.Add(dp);
                maxData = 1;

                // 累計も追加した秒まで延ばす
                if (sumTimeChart != null) {
                    // The running total is extended by carrying the last value forward and adding
                    // one at the new second.
                    double sum = sumTimeChart.Points.Count > 0 ? sumTimeChart.Points[sumTimeChart.Points.Count - 1].YValues[0] : 0;
                    for (int i = sumTimeChart.Points.Count; i <= sec; i++) {
                        sumTimeChart.Points.Add(new DataPoint(this.changeToOADate(i), i == sec ? sum + 1 : sum));
                    }
                }
            }
            Axis yAxis = chartArea.AxisY;

            // Only the primary Y axis is rescaled here. The play line's top point (index 1) is
            // raised to the new maximum so it still spans the full height.
            if (maxData > yAxis.Maximum) {
                this.setYAxis(yAxis, maxData);
                if (commentChart.Series.IndexOf("playline") != -1) {
                    Series timeLine = commentChart.Series["playline"];
                    dp = timeLine.Points[1];
                    dp.YValues[0] = yAxis.Maximum;
                }
            }
        }

        /// <summary>
        /// 時間バーを移動する
        /// </summary>
        /// <param name="sec">対象の秒</param>
        public void movePlayLine(double sec)
        {
            // Does nothing when the play line is off. Both points get the same X, so the line
            // stays vertical.
            if (commentChart.Series.IndexOf("playline") == -1){
                return;
            }

            Series timeLine = commentChart.Series["playline"];

            foreach (DataPoint dp in timeLine.Points)
            {
                dp.XValue = this.changeToOADate(sec);
            }
        }

        /// <summary>
        /// グラフをクリアする
        /// </summary>
        public void clearGraph()
        {
            // Leaves no area, so createTimeLine and createSumChart return early until init runs
            // again.
            commentChart.Series.Clear();
            commentChart.ChartAreas.Clear();
        }

        private void commentChart_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any hit series works, including the play line and the running total; the X value
                // is converted back from a day fraction to whole seconds, so about 0.00104 gives
                // 90.
                HitTestResult result = commentChart.HitTest(e.X, e.Y);
                if (result != null && result.Series != null) {
                    int index = result.PointIndex;
                    if (index >= 0)
                    {
                        DataPoint dataPoint = result.Series.Points[index];
                        mainForm.setPlayerPosition((int)Math.Round(dataPoint.XValue * 24 * 60 * 60));
                    }
                }
            }
        }

        /// <summary>
        /// iniファイルからフォーム情報を設定する
        /// </summary>
        private void setIniForm()
        {
            // Only the bounds come from the ini data; the checkbox states come from the option
            // settings.
            this.Left = mainForm.iniFileInfo.graphViewIniInfo.left;
            this.Top = mainForm.iniFileInfo.graphViewIniInfo.top;
            this.Width = mainForm.iniFileInfo.graphViewIniInfo.width;
            this.Height = mainForm.iniFileInfo.graphViewIniInfo.height;
            chkTimeBar.Checked = mainForm.optionInfo.graphViewOption.isTimeLine;
            chkTotalGraphView.Checked = mainForm.optionInfo.graphViewOption.isSumGraph;

        }

        /// <summary>
        /// iniファイルへ情報を設定する
        /// </summary>
        private void setIniInfo()
        {
            // Saves only the bounds; checkbox states are not written back here.
            mainForm.iniFileInfo.graphViewIniInfo.left = this.Left;
            mainForm.iniFileInfo.graphViewIniInfo.top = this.Top;
            mainForm.iniFileInfo.graphViewIniInfo.width = this.Width;
            mainForm.iniFileInfo.graphViewIniInfo.height = this.Height;
        }

        /// <summary>
        /// グラフウィンドウの閉じたときの処理
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">FormClosedEventArgs</param>
        private void GraphView_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.setIniInfo();
        }

        /// <summary>
        /// 非表示になったとき、ini情報を設定する
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e"></param>
        private void GraphView_VisibleChanged(object sender, EventArgs e)
        {
            // Bounds are also saved on hide, so they are kept even when the form is hidden rather
            // than closed.
            if (!(this.Visible))
            {
                this.setIniInfo();
            }
        }

        private void chkTimeBar_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTimeBar.Checked)
            {
                this.createTimeLine();
            }
            else
            {
                // Unchecking removes the play line by name; it is rebuilt at the current position
                // when the box is checked again.
                if (commentChart.Series.IndexOf("playline") == -1)
                {
                    return;
                }
                Series timeLine = commentChart.Series["playline"];
                commentChart.Series.Remove(timeLine);
            }
        }

        private void chkTotalGraphView_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTotalGraphView.Checked)
            {
                this.createSumChart();
            }
            else
            {
                // The running-total series is removed when the box is cleared and recalculated
                // from the per-second series when it is checked again.
                if (commentChart.Series.IndexOf("sumTimeChart") == -1)
                {
                    return;
                }
                Series chart = commentChart.Series["sumTimeChart"];
                commentChart.Series.Remove(chart);
            }
        }

        /// <summary>
        /// 時間バーを作成する
        /// </summary>
        private void createTimeLine()
        {
            // Returns without adding anything when there is no portal, no chart area yet, or the
            // line already exists, so repeated calls add at most one play line.
            if (portal == null)
            {
                return;
            }

            //グラフデータが存在しない場合
            if (commentChart.ChartAreas.IndexOf("コメントグラフ") == -1)
            {
                return;
            }

            if (commentChart.Series.IndexOf("playline") != -1)
            {
                return;
            }

            ChartArea chartArea = commentChart.ChartAreas["コメントグラフ"];
            double currentPos = this.mainForm.windowsMediaPlayer.Ctlcontrols.currentPosition;
            

            Series timeLine = commentChart.Series.Add("playline");
            timeLine.Name = "playline";
            Color color = TenUtils.getCommentColor(mainForm.optionInfo.graphViewOption.timeLineColor);
            timeLine.Color = color;
            timeLine.BorderWidth = 2;
            timeLine.ChartType = SeriesChartType.Line;

            // Two points at the current player position, from 0 to the Y maximum, draw a vertical
            // line; index 1 is the top point that addPoint adjusts.
            DataPoint dp = new DataPoint(this.changeToOADate(currentPos), 0);
            timeLine.Points.Add(dp);
            dp = new DataPoint(this.changeToOADate(currentPos), chartArea.AxisY.Maximum);
            timeLine.Points.Add(dp);
        }

        /// <summary>
        /// 累計グラフを作成する
        /// </summary>
        private void createSumChart()
        {
            if (portal == null)
            {
                return;
            }

            //グラフデータが存在しない場合
            if (commentChart.ChartAreas.IndexOf("コメントグラフ") == -1)
            {
                return;
            }

            // Needs the per-second series, since the totals are built from its points.
            if (commentChart.Series.IndexOf("commentTimeChart") == -1)
            {
                return;
            }

            if (commentChart.Series.IndexOf("sumTimeChart") != -1)
            {
                return;
            }

            Series sumTimeChart = commentChart.Series.Add("sumTimeChart");

            Color color = TenUtils.getCommentColor(mainForm.optionInfo.graphViewOption.sumGraphColor);
            sumTimeChart.Color = color;
            sumTimeChart.ChartType = SeriesChartType.Line;
            sumTimeChart.XValueType = ChartValueType.Time;
            // Drawn on the secondary axis, which init scales to totalCount.
            sumTimeChart.YAxisType = AxisType.Secondary;

            Series commentTimeChart = commentChart.Series["commentTimeChart"];

            double sum = 0;
            // Running sum over the per-second counts, reusing their X values; counts 2, 0, 3 give
            // 2, 2, 5.
            for (int i = 0; i < commentTimeChart.Points.Count; i++)
            {
                DataPoint dp = commentTimeChart.Points[i];
                sum = sum + dp.YValues[0];

                DataPoint dp2 = new DataPoint(dp.XValue, sum);
                sumTimeChart.Points.Add(dp2);
            }
        }

        /// <summary>
        /// グラフイメージを保存する
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void btnSaveGraphImage_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = TenUtils.graphImageFileFilter;
            // Starts the dialog in the last folder used, when one has been recorded.
            if (mainForm.iniFileInfo.graphViewIniInfo.graphImageDirectory != null)
            {
                saveFileDialog.InitialDirectory = mainForm.iniFileInfo.graphViewIniInfo.graphImageDirectory;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string fileName = saveFileDialog.FileName;
                    // The folder is recorded before saving, so it is updated even when the save
                    // then fails.
                    mainForm.iniFileInfo.graphViewIniInfo.graphImageDirectory = Path.GetDirectoryName(fileName);
                    ChartImageFormat format = this.getImageFormat(fileName);
                    commentChart.SaveImage(fileName, format);
                    MessageDlgUtil.ShowInfoMessage("グラフイメージを保存しました。", this.Text);
                }
                catch
                {
                    MessageDlgUtil.ShowErrorMessage(this, "グラフイメージの保存に失敗しました。", this.Text);
                }
            }
            // The dialog is disposed whether or not the user confirmed it.
            saveFileDialog.Dispose();
        }

        /// <summary>
        /// 画像形式を取得する
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>画像形式</returns>
        private ChartImageFormat getImageFormat(string fileName)
        {
            string ext = Path.GetExtension(fileName);
            // A missing or blank extension falls back to JPEG.
            if (ext == null || ext.Trim().Length == 0)
            {
                return ChartImageFormat.Jpeg;
            }
            // Matching is case-insensitive; any extension not listed below, ".tif" included, also
            // saves as JPEG.
            ext = ext.Trim().ToLower();
            if (".jpg".Equals(ext) || ".jpeg".Equals(ext))
            {
                return ChartImageFormat.Jpeg;
            }
            else if (".bmp".Equals(ext))
            {
                return ChartImageFormat.Bmp;
            }
            else if (".gif".Equals(ext))
            {
                return ChartImageFormat.Gif;
            }
            else if (".png".Equals(ext))
            {
                return ChartImageFormat.Png;
            }
            else if (".tiff".Equals(ext))
            {
                return ChartImageFormat.Tiff;
            }
            return ChartImageFormat.Jpeg;
        }

        private void commentChart_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void commentChart_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Marks that a right-button press began on the chart, so the release in MouseUp
                // may show a tooltip.
                this.bToolTipView = true;
            }
        }

        private void commentChart_MouseLeave(object sender, EventArgs e)
        {
            this.bToolTipView = false;
        }

        private void commentChart_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.bToolTipView)
            {
                // The flag is cleared first so each press shows at most one tooltip.
                this.bToolTipView = false;
                if (e.Button == MouseButtons.Right)
                {
                    HitTestResult result = commentChart.HitTest(e.X, e.Y);
                    if (result != null && result.Series != null)
                    {
                        int index = result.PointIndex;
                        if (index >= 0)
                        {
                            DataPoint dataPoint = result.Series.Points[index];
                            if (tooltip != null)
                            {
                                tooltip.Dispose();  // 前回のツールチップを解放
                            }
                            tooltip = new ToolTip();
                            tooltip.InitialDelay = 0; 	// 初めてのツールチップ表示までの時間
                            tooltip.ReshowDelay = 100; 	// ツールチップが現在の位置から表示され、まだ別のコントロールの上にない状態で、再度表示するまで待機する時間
                            tooltip.AutoPopDelay = 2000; 	// ツールチップの表示時間
                            tooltip.ShowAlways = true; 	// コントロールがアクティブでない場合もツールチップを表示する

                            double xValue = dataPoint.XValue;
                            int count = (int)dataPoint.YValues[0];
                            // The X value is a day fraction; hours are shown only for positions of
                            // one hour or more.
                            DateTime dt = DateTime.FromOADate(xValue);
                            String tm = "";
                            if (dt.Hour > 0) {
                                tm = dt.ToString("HH:mm:ss");
                            }
                            else {
                                tm = dt.ToString("mm:ss");
                            }

                            String text = "";
                            // Text depends on the series hit: the per-second count, the running
                            // total, or only the time for the play line. Any other series yields
                            // empty text.
                            if (result.Series.Name.Equals("commentTimeChart"))
                            {
                                text = "再生時間：" + tm + ", コメント数：" + count;
                            }
                            else if (result.Series.Name.Equals("sumTimeChart"))
                            {
                                text = "再生時間：" + tm + ", 累計コメント数：" + count;
                            }
                            else if (result.Series.Name.Equals("playline"))
                            {
                                text = "再生時間：" + tm;
                            }

                            // Shown at the cursor for 1000 ms.
                            tooltip.Show(text, commentChart, e.X, e.Y, 1000);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on explicit disposal, not during
			// finalization.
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
            ChartArea chartArea1 = new ChartArea();
            commentChart = new Chart();
            panelToolBox = new System.Windows.Forms.Panel();
            btnSaveGraphImage = new System.Windows.Forms.Button();
            lblDataCount = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            chkTotalGraphView = new System.Windows.Forms.CheckBox();
            chkTimeBar = new System.Windows.Forms.CheckBox();
            panelGraph = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(commentChart)).BeginInit();
            panelToolBox.SuspendLayout();
            panelGraph.SuspendLayout();
            SuspendLayout();
            chartArea1.Name = "ChartArea1";
            commentChart.ChartAreas.Add(chartArea1);
            commentChart.Dock = System.Windows.Forms.DockStyle.Fill;
            commentChart.Location = new System.Drawing.Point(0, 0);
            commentChart.Name = "commentChart";
            commentChart.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            commentChart.Size = new System.Drawing.Size(784, 122);
            commentChart.TabIndex = 0;
            commentChart.Text = "chart1";
            commentChart.MouseClick += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseClick);
            commentChart.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseDoubleClick);
            commentChart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseDown);
            commentChart.MouseLeave += new System.EventHandler(this.commentChart_MouseLeave);
            commentChart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.commentChart_MouseUp);
            panelToolBox.Controls.Add(btnSaveGraphImage);
            panelToolBox.Controls.Add(lblDataCount);
            panelToolBox.Controls.Add(label1);
            panelToolBox.Controls.Add(chkTotalGraphView);
            panelToolBox.Controls.Add(chkTimeBar);
            panelToolBox.Dock = System.Windows.Forms.DockStyle.Top;
            panelToolBox.Location = new System.Drawing.Point(0, 0);
            panelToolBox.Name = "panelToolBox";
            panelToolBox.Size = new System.Drawing.Size(784, 40);
            panelToolBox.TabIndex = 1;
            btnSaveGraphImage.Location = new System.Drawing.Point(441, 8);
            btnSaveGraphImage.Name = "btnSaveGraphImage";
            btnSaveGraphImage.Size = new System.Drawing.Size(126, 23);
            btnSaveGraphImage.TabIndex = 4;
            btnSaveGraphImage.Text = "グラフイメージの保存";
            btnSaveGraphImage.UseVisualStyleBackColor = true;
            btnSaveGraphImage.Click += new System.EventHandler(this.btnSaveGraphImage_Click);
            lblDataCount.AutoSize = true;
            lblDataCount.Location = new System.Drawing.Point(394, 13);
            lblDataCount.Name = "lblDataCount";
            lblDataCount.Size = new System.Drawing.Size(0, 12);
            lblDataCount.TabIndex = 3;
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(296, 13);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(92, 12);
            label1.TabIndex = 2;
            label1.Text = "対象コメント件数：";
            chkTotalGraphView.AutoSize = true;
            chkTotalGraphView.Location = new System.Drawing.Point(171, 12);
            chkTotalGraphView.Name = "chkTotalGraphView";
            chkTotalGraphView.Size = new System.Drawing.Size(107, 16);
            chkTotalGraphView.TabIndex = 1;
            chkTotalGraphView.Text = "累計グラフの表示";
            chkTotalGraphView.UseVisualStyleBackColor = true;
            chkTotalGraphView.CheckedChanged += new System.EventHandler(this.chkTotalGraphView_CheckedChanged);
            chkTimeBar.AutoSize = true;
            chkTimeBar.Location = new System.Drawing.Point(12, 12);
            chkTimeBar.Name = "chkTimeBar";
            chkTimeBar.Size = new System.Drawing.Size(139, 16);
            chkTimeBar.TabIndex = 0;
            chkTimeBar.Text = "タイムラインの表示を行う";
            chkTimeBar.UseVisualStyleBackColor = true;
            chkTimeBar.CheckedChanged += new System.EventHandler(this.chkTimeBar_CheckedChanged);
            panelGraph.Controls.Add(commentChart);
            panelGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            panelGraph.Location = new System.Drawing.Point(0, 40);
            panelGraph.Name = "panelGraph";
            panelGraph.Size = new System.Drawing.Size(784, 122);
            panelGraph.TabIndex = 2;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(784, 162);
            ControlBox = false;
            Controls.Add(panelGraph);
            Controls.Add(panelToolBox);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(600, 200);
            Name = "GraphView";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "グラフビュー";
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GraphView_FormClosed);
            VisibleChanged += new System.EventHandler(this.GraphView_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(commentChart)).EndInit();
            panelToolBox.ResumeLayout(false);
            panelToolBox.PerformLayout();
            panelGraph.ResumeLayout(false);
            ResumeLayout(false);

		}
		#endregion
    }
}
