/*
 * Draws a line chart of how many non-NG comments from the MoviePortal fall in each playback
 * second. It can add a running-total series on the secondary Y axis and a vertical play-position
 * line, and it saves the chart as an image. The user can seek by double-clicking a point or read a
 * value from a right-click tooltip. init builds the chart area named "コメントグラフ", the
 * "commentTimeChart" series and all axes. addPoint, movePlayLine and the checkbox handlers then
 * edit those series in place, finding them by fixed names, so they act on nothing until init has
 * run. The count series holds one point per second from 0, so a point's index equals its second,
 * and window bounds are kept in portal.favoriteInfo.graphViewIniInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Windows.Forms.DataVisualization.Charting;
using System.IO;		// ファイル出力用
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using DalvoDex.player.utils;
using DalvoDex.player.core;
using DalvoDex.player.data;

namespace DalvoDex.player
{
	public partial class GraphView : Form
	{
		public MoviePortal portal
		{
			get;
			set;
		}

		/// <summary>
		/// Set by a right-button press on the chart and cleared by MouseLeave or release, so a
		/// tooltip appears only when a right release follows a right press without the pointer
		/// leaving the chart.
		/// </summary>
		private bool bToolTipView;
		/// <summary>
		/// Kept so the previous tooltip can be disposed before a new one is made.
		/// </summary>
		private ToolTip viewToolTip;				// 表示中のツールチップ

		private OptionInfo optionInfo;              // オプション情報
		private MediaPlayerControl mediaPlayerControl;
		private MediaPlayerForm mediaPlayerForm;			// メインフォーム
		/// <summary>
		/// Copied from mediaPlayerForm.currentFavorInfo by init and null until then; series colours
		/// and toggles are read from its graphViewOption.
		/// </summary>
		private FavoriteInfo currentFavoriteInfo;	// 現在のお気に入り情報

		/// <summary>
		/// Running count of comments in the seconds init has plotted so far, used by its cutoff
		/// test.
		/// </summary>
		private int viewDataCount;					// 表示中のデータ数を格納
		/// <summary>
		/// Number of non-NG comments found by init; it also scales the secondary Y axis and fills
		/// lblDataCount.
		/// </summary>
		private int totalCount;						// グラフにプロットしたデータ数を格納
		public int diffSum { get; set; }			// 累計数のずれを格納(コメント送り等で設定)

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="mediaPlayerForm"></param>
		public GraphView(MediaPlayerForm mediaPlayerForm, MoviePortal portal)
		{
			InitializeComponent();

			this.mediaPlayerForm = mediaPlayerForm;
			mediaPlayerControl = MediaPlayerControl.getInstance();
			// Assigned before setIniForm below, which reads the saved bounds through portal.
			this.portal = portal;
			this.currentFavoriteInfo = null;
			this.diffSum = 0;
			btnSaveGraphImage.Enabled = false;

			bToolTipView = false;

			// 詳細画面の初期化
			setIniForm();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void init()
		{
			currentFavoriteInfo = mediaPlayerForm.currentFavorInfo;
			btnSaveGraphImage.Enabled = false;

			// Clearing both collections drops any playline or sumTimeChart left by an earlier
			// call, and replaces the designer's area "ChartArea1" with the named area the helper
			// methods look for.
			commentChart.Series.Clear();			// グラフの削除
			commentChart.ChartAreas.Clear();		// エリアの削除

			// 新しいエリアを作成
			ChartArea newArea = new ChartArea("コメントグラフ");
			commentChart.ChartAreas.Add(newArea);

			Axis dAxis = new Axis();
			viewDataCount = 0;

			totalCount = 0;

			// 表示グラフ
			// チャートの作成
			Series newSeries = commentChart.Series.Add("commentTimeChart");
			newSeries.Color = TenUtils.getCommentColor(currentFavoriteInfo.graphViewOption.commentGraphColor);
			newSeries.ChartType = SeriesChartType.Line;
			newSeries.XValueType = ChartValueType.Time;

			int maxPointXValue = 0;
			// Maps a second to its comment count; only seconds holding at least one comment get a
			// key.
			Hashtable pointValueTable = new Hashtable();
			for (int i = 0; i < portal.Count; i++)
			{
				nicoComment nicoCom = portal.nicocomment(i);
				if (nicoCom.ngFlag)
				{
					continue;
				}
				// Integer division by 100 gives the bucket the chart treats as a second, so
				// shiftVPos 12345 and 12399 both land in 123.
				int pointXValue = nicoCom.shiftVPos / 100;
				if (pointValueTable.ContainsKey(pointXValue))
				{
					int data = (int)pointValueTable[pointXValue];
					data++;
					pointValueTable[pointXValue] = data;
				}
				else
				{
					pointValueTable.Add(pointXValue, 1);
				}

				if (pointXValue > maxPointXValue)
				{
					maxPointXValue =pointXValue;
				}
				totalCount++;
			}

			int yMaxValue = 0;				// 最大値

			// pointTotalValue / pointCount is the average gap between consecutive occupied
			// seconds; pointYMaxValue stays -1 until the cutoff fires and then holds the new end,
			// so the cutoff happens at most once.
			int pointTotalValue = 0;		// 全ポイント値の累計
			int pointCount = 0;				// ポイントした回数
			int pointLastXValue = -1;		// ポイントした範囲の最後の値
			int pointYMaxValue = -1;		// ポイントした最終値
			// Comments in seconds the loop has not reached yet; it drops as each occupied second
			// is passed.
			int searchCount = totalCount;	// 以下検索

			// ポイントデータ入力
			for (int i = 0; i <= maxPointXValue; i++)
			{
				// The loop bound maxPointXValue can be replaced inside the loop by the cutoff, so
				// the loop may stop before or run past the last occupied second.
				int point = 0;

				if (pointValueTable.ContainsKey(i))
				{
					point = (int)pointValueTable[i];

					// ひとつ前のポイントがある場合
					if (pointLastXValue != -1)
					{
						// pointCount counts gaps, not occupied seconds, so it stays 0 until the
						// second occupied second is reached.
						pointCount++;

						// ひとつ前のポイントから今のポイントの差を出し累計にいれる
						pointTotalValue += (i -  pointLastXValue);
					}
					searchCount -= point;						// 以下検索用データ
					viewDataCount += point;
					pointLastXValue = i;
				}
				else
				{
					point = 0;
				}


				//終了判定
				//  もし、ポイントに最低1点はポイントしていて、
				// 終了判定が行われていない場合で、
				// 以下検索も総ポイントの10%以下で、
				// ポイントされた箇所が一つ以上ある場合
				if (pointLastXValue != -1 && pointYMaxValue == -1 && searchCount < totalCount * 0.1 && pointCount > 0)
				{
					// Cutoff, tested only once under 10% of the comments remain ahead. If the
					// comments so far are at most a quarter of i times the peak before this
					// second, the plot is sparse: i=200 with peak 10 gives 500, so 450 comments so
					// far end the chart at getMaxSize(200)=240, and later comments are not
					// plotted.
					if (viewDataCount <= (i * yMaxValue * 0.25))
					{
						// 0.25倍よりデータが少ない場合は終了としてここまでを表示します
						maxPointXValue = getMaxSize(i);
						// Changing maxPointXValue moves the loop bound, so plotting continues to
						// this rounded boundary and stops there.
						pointYMaxValue = maxPointXValue;	// チェック用
					}
					else
					{
						// ポイントした平均の5倍以上から何もない場合はそこで終了
						if ((i - pointLastXValue) > ((pointTotalValue / pointCount) * 5))
						{
							// Otherwise the chart ends when the gap since the last occupied second
							// exceeds five times the integer average gap: occupied seconds 0, 2
							// and 4 give an average of 2, so at i=15 the gap of 11 exceeds 10 and
							// the chart ends at getMaxSize(15)=60.
							maxPointXValue = getMaxSize(i);
							pointYMaxValue = maxPointXValue;	// チェック用
						}
					}
				}


				// One point per second, zeros included, keeps the point index equal to the second,
				// which addPoint depends on.
				DataPoint newPoint = new DataPoint(changeToOADate(i), point);
				newSeries.Points.Add(newPoint);

				// 最大値
				if (yMaxValue < point)
				{
					yMaxValue = point;
				}
			}

			// もし、途中で打ち切った場合は再生時間の長さまで取得する
			if (pointYMaxValue < mediaPlayerForm.duration)
			{
				// Without a cutoff pointYMaxValue is still -1, so the X axis spans at least the
				// media duration.
				pointYMaxValue = (int)mediaPlayerForm.duration;
			}

			// setXAxis rounds this maximum up again to a grid step.
			setXAxis(dAxis, Math.Max(maxPointXValue, pointYMaxValue));
			dAxis.Title = "再生位置（時間）";

			// Y軸を作成
			Axis pAxis = new Axis();
			setYAxis(pAxis, yMaxValue);

			newArea.AxisX = dAxis;	// X軸を設定
			newArea.AxisY = pAxis;	// Y軸を設定

			// Secondary axis for the running total, scaled to totalCount, which that total cannot
			// exceed.
			Axis dAxis2 = new Axis();
			dAxis2.Minimum = 0;
			setYAxis(dAxis2, totalCount);

			// 線は消しておく
			dAxis2.MajorGrid.LineDashStyle = ChartDashStyle.NotSet;
			newArea.AxisY2 = dAxis2;

//			タイムラインを設定する
//			chkTimeBarをチェックしている場合、タイムラインを作成
			chkTimeBar.Checked = currentFavoriteInfo.graphViewOption.isTimeLine;
			// Setting Checked raises CheckedChanged when the value changes, and that handler
			// already creates the series. The explicit calls below cover the unchanged case, and
			// running both does no harm because each creator returns when its series exists.
			chkTotalGraphView.Checked = currentFavoriteInfo.graphViewOption.isSumGraph;

			if (chkTimeBar.Checked)
			{
				createTimeLine();
			}

			if (chkTotalGraphView.Checked)
			{
				createSumChart();
			}

			// Counts every non-NG comment, including any past a cutoff.
			lblDataCount.Text = totalCount.ToString();

			// 凡例除去
			foreach (Legend aLegend in this.commentChart.Legends)
			{
				aLegend.Enabled = false;
			}


			// チャートの再描画
			commentChart.Invalidate();

			// Saving is allowed only after a chart is built; the constructor and the start of init
			// disable it.
			btnSaveGraphImage.Enabled = true;
		}


		/// <summary>
		/// 最大範囲の表示サイズを出す
		/// </summary>
		/// <param name="maxSec"></param>
		public int getMaxSize(int maxSec)
		{
			// Rounds maxSec up to a multiple of a step chosen by size: 1800 from 9000 s, 600 from
			// 1800 s, 300 from 600 s, otherwise 60. For example 125 gives 180, 120 stays 120 and
			// 2000 gives 2400.
			int maxSize = maxSec;
			int interval = maxSec;

			// デフォルト
			int num = 60;
			if ((interval / 1800) > 4)
			{
				num = 1800;
			}
			else if ((interval / 600) > 2)
			{
				num = 600;
			}
			else if ((interval / 600) > 0)
			{
				num = 300;
			}

			int largeInterval = (int)(interval / num + 1);
			if (maxSec == ((largeInterval - 1) * num))
			{
				maxSize = maxSec;
			}
			else
			{
				maxSize = largeInterval * num;
			}

			return maxSize;
		}


		/// <summary>
		/// x軸の数字を計算して求める
		/// </summary>
		/// <param name="xAxis"></param>
		/// <param name="maxSec"></param>
		public void setXAxis(Axis xAxis, int maxSec)
		{
			// Uses the same step thresholds as getMaxSize for the label interval and major grid,
			// plus a minor grid of 600, 300, 60 or 30 s.
			xAxis.Minimum = 0;
			xAxis.MinorGrid.Enabled = true;
			xAxis.MinorGrid.LineDashStyle = ChartDashStyle.Dash;

			int num = 0, Num2 = 0;
			if ((maxSec / 1800) > 4)
			{
				num = 1800;
				Num2 = 600;
			}
			else if ((maxSec / 600) > 2)
			{
				num = 600;
				Num2 = 300;
			}
			else if ((maxSec / 600) > 0)
			{
				num = 300;
				Num2 = 60;
			}
			else
			{
				num = 60;
				Num2 = 30;
			}

			// The maximum becomes maxSec rounded up to the step: 2000 picks steps of 600 and 300
			// and a maximum of 2400, labelled mm:ss because it is under 3600.
			int largeInterval = (int)(maxSec / num) + 1;

			if (maxSec == (largeInterval - 1) * num)
			{
				xAxis.Maximum = this.changeToOADate(maxSec);
			}
			else
			{
				xAxis.Maximum = this.changeToOADate(largeInterval * num);
				maxSec = largeInterval * num;
			}


			// 表示形式 x軸表示(1時間以上は時間も表示)
			if (maxSec >= 3600)
			{
				// The hour format depends on the rounded maximum, not on the raw input.
				xAxis.LabelStyle.Format = "HH:mm:ss";
			}
			else
			{
				xAxis.LabelStyle.Format = "mm:ss";
			}

			// 補助線の間隔
			xAxis.Interval = this.changeToOADate(num);
			xAxis.MinorGrid.Interval = this.changeToOADate(Num2);
		}

		/// <summary>
		/// 指定した秒を時間に変更し、OADate化して返す
		/// </summary>
		/// <param name="sec"></param>
		/// <returns></returns>
		private double changeToOADate(double sec)
		{
			// A default DateTime plus sec seconds is a time-only value, and ToOADate turns it into
			// a fraction of a day, so under 86400 s the result is sec/86400; the double-click
			// handler multiplies by 86400 to get seconds back.
			DateTime wrkDate = new DateTime();

			wrkDate = wrkDate.AddSeconds(sec);

			return wrkDate.ToOADate();
		}

		/// <summary>
		/// y 軸の数字を計算して求める
		/// </summary>
		/// <param name="yAxis"></param>
		/// <param name="maxData"></param>
		public void setYAxis(Axis yAxis, int maxData)
		{
			// keta ends as the digit count of maxData (1 for 0 to 9), and maxTruncated then
			// becomes the leading digit rounded up, which can reach 10.
			int keta = 1;
			int maxTruncated = (int)(maxData / System.Math.Pow(10, keta));
			while (maxTruncated > 0) {
				keta++;
				maxTruncated = (int)(maxData / System.Math.Pow(10, keta));
			}

			maxTruncated = (int)(maxData / System.Math.Pow(10, (keta - 1)));
			if (maxData > (maxTruncated * System.Math.Pow(10, (keta - 1)))) {
				maxTruncated++;
			}

			// 5以上の場合は桁下げをする
			if (maxTruncated > 5) {

				// Above 5 the interval is two units of the leading place, so 7 and 9 become 8 and
				// 10 to end on an interval: 73 gives a maximum of 80 with interval 20.
				if(maxTruncated == 7 || maxTruncated == 9)
				{
					maxTruncated++;
				}
				yAxis.Interval = System.Math.Pow(10, (keta - 1)) * 2;
			}else if(maxTruncated <= 2)
			{
				// At 1 or 2 units the interval is half a unit, so 15 rounds to 20 with interval 5;
				// 340 takes the middle branch as 400 with interval 100.
				yAxis.Interval = System.Math.Pow(10, (keta - 1)) /2 ;
			}else{
				yAxis.Interval = System.Math.Pow(10, (keta - 1));
			}

			yAxis.Maximum = (maxTruncated * System.Math.Pow(10, (keta - 1)));
		}

		/// <summary>
		/// グラフにポイントを追加する
		/// </summary>
		/// <param name="com"></param>
		public void addPoint(nicoComment com)
		{
			DataPoint newPoint;
			int newPointYValue = 0;
			// The same bucket init uses, so an existing point's index equals this value.
			int newPointXValue = com.shiftVPos / 100;
			ChartArea viewArea = commentChart.ChartAreas["コメントグラフ"];					// 表示対象エリア
			Series currentSeries = commentChart.Series["commentTimeChart"];					// 表示対象チャート
			Series viewSumSeries = null;
			// The running total is updated only while it is shown; when absent, createSumChart
			// later rebuilds it from the count series.
			if (chkTotalGraphView.Checked && commentChart.Series.IndexOf("sumTimeChart") != -1)
			{
				viewSumSeries = commentChart.Series["sumTimeChart"];
			}

			Axis chkXAxis = viewArea.AxisX;
			// 表示秒数の範囲内にあるかどうか

			// 表示済みのデータの場合
			if (newPointXValue < currentSeries.Points.Count)
			{
				// 表示済みの秒数のカウントをプラスする
				newPoint = currentSeries.Points[newPointXValue];
				newPoint.YValues[0]++;
				newPointYValue = (int)newPoint.YValues[0];

				// 累計はその秒以降のすべてを1つ増やす
				if (viewSumSeries != null)
				{
					// Every running-total point from this second on rises by one, so each stays
					// the sum of counts up to its second.
					for (int i = newPointXValue; i < viewSumSeries.Points.Count; i++)
					{
						viewSumSeries.Points[i].YValues[0]++;
					}
				}
			}
			else if (changeToOADate(newPointXValue) <= chkXAxis.Maximum)
			{
				// 表示した秒数までは空データを入れていく
				for (int i = currentSeries.Points.Count; i < newPointXValue; i++)
				{
					// A new second past the series end but within the X axis is padded with zero
					// points so indices still match seconds. A second beyond the axis maximum is
					// not added at all and leaves newPointYValue at 0.
					newPoint = new DataPoint(changeToOADate(i), 0);
					currentSeries.Points.Add(newPoint);
				}

				// 今の秒数部分は1にして表示
				newPoint = new DataPoint(changeToOADate(newPointXValue), 1);
				currentSeries.Points.Add(newPoint);
				newPointYValue = 1;

				// 累計も追加した秒まで延ばす
				if (viewSumSeries != null)
				{
					// Extends the total by carrying its last value forward and adding one at the
					// new second: last total 40 and two seconds of padding give 40, 40, 41.
					double sumValue = viewSumSeries.Points.Count > 0 ? viewSumSeries.Points[viewSumSeries.Points.Count - 1].YValues[0] : 0;
					for (int i = viewSumSeries.Points.Count; i <= newPointXValue; i++)
					{
						viewSumSeries.Points.Add(new DataPoint(changeToOADate(i), i == newPointXValue ? sumValue + 1 : sumValue));
					}
				}
			}

			// Y軸の大きさを再計算する
			// Y軸の大きさを変更する必要がある場合
			Axis yAxis = viewArea.AxisY;
			// Only a count above the current maximum rescales the primary Y axis; the playline's
			// top point then moves up so the line still spans the full height.
			if (newPointYValue > yAxis.Maximum)
			{
				setYAxis(yAxis, newPointYValue);

				// チャートの大きさが変わった場合
				// タイムラインも長さをチェックする
				if (commentChart.Series.IndexOf("playline") != -1)
				{
					Series plSeries = commentChart.Series["playline"];
					// Index 1 is the upper point, since createTimeLine adds the bottom point
					// first.
					newPoint = plSeries.Points[1];
					newPoint.YValues[0] = yAxis.Maximum;
				}
			}
		}

		/// <summary>
		/// タイムラインを移動させる
		/// </summary>
		/// <param name="sec"></param>
		public void movePlayLine(double sec)
		{
			// 再生時間バーの作成(タイムライン)
			if (commentChart.Series.IndexOf("playline") == -1)
			{
				return;
			}

			// Both points get the same X so the line stays vertical; Y values are unchanged.
			// Nothing happens while the time line is hidden.
			Series doSeries = commentChart.Series["playline"];

			foreach (DataPoint point in doSeries.Points)
			{
				point.XValue = changeToOADate(sec);
			}
		}

		/// <summary>
		/// グラフを削除する
		/// </summary>
		public void clearGraph()
		{
			// Removing the area too makes createTimeLine and createSumChart do nothing until init
			// runs again.
			commentChart.Series.Clear();							// グラフの削除
			commentChart.ChartAreas.Clear();						// エリアの削除
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void commentChart_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Any series can be hit, the playline included. The point's X, a day fraction,
				// times 86400 and rounded is the second sent to setPlayerPosition: 0.0015 gives
				// 129.6, sent as 130.
				HitTestResult hIndex = commentChart.HitTest(e.X, e.Y);
				if (hIndex != null && hIndex.Series != null)
				{
					int selectedIndex = hIndex.PointIndex;
					if (selectedIndex >= 0)
					{
						DataPoint point = hIndex.Series.Points[selectedIndex];
						mediaPlayerForm.setPlayerPosition((int)Math.Round(point.XValue * 24 * 60 * 60));
					}
				}
			}

		}


		/// <summary>
		/// 詳細ダイアログの初期化
		/// </summary>
		private void setIniForm()
		{
			// Restores the saved bounds; the designer's StartPosition of Manual lets Left and Top
			// take effect.
			this.Left = portal.favoriteInfo.graphViewIniInfo.left;
			this.Top = portal.favoriteInfo.graphViewIniInfo.top;
			this.Width = portal.favoriteInfo.graphViewIniInfo.width;
			this.Height = portal.favoriteInfo.graphViewIniInfo.height;
		}

		/// <summary>
		/// ini形式情報へ書く込み
		/// </summary>
		private void setIniInfo()
		{
			// Called on close and whenever the form is hidden, so bounds are kept even when the
			// form is hidden rather than closed.
			portal.favoriteInfo.graphViewIniInfo.left = this.Left;
			portal.favoriteInfo.graphViewIniInfo.top = this.Top;
			portal.favoriteInfo.graphViewIniInfo.width = this.Width;
			portal.favoriteInfo.graphViewIniInfo.height = this.Height;
		}

		/// <summary>
		/// GraphView Close
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GraphView_FormClosed(object sender, FormClosedEventArgs e)
		{
			setIniInfo();
		}

		/// <summary>
		///  非表示時でも位置を記録
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void GraphView_VisibleChanged(object sender, EventArgs e)
		{
			if (!this.Visible)
			{
				setIniInfo();
			}
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkTimeBar_CheckedChanged(object sender, EventArgs e)
		{
			// Checking creates the line at the current position and unchecking removes it, so each
			// toggle rebuilds the line rather than hiding it.
			if (chkTimeBar.Checked)
			{
				createTimeLine();
				return;
			}

			// 再生時間バーの作成(タイムライン)
			if (commentChart.Series.IndexOf("playline") == -1)
			{
				return;
			}

			Series doSeries = commentChart.Series["playline"];
			commentChart.Series.Remove(doSeries);
		}

		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkTotalGraphView_CheckedChanged(object sender, EventArgs e)
		{
			// Checking recomputes the running total from the current counts, including points
			// added by addPoint; unchecking removes it.
			if (chkTotalGraphView.Checked)
			{
				createSumChart();
				return;
			}

			if (commentChart.Series.IndexOf("sumTimeChart") == -1)
			{
				return;
			}

			Series doSeries = commentChart.Series["sumTimeChart"];
			commentChart.Series.Remove(doSeries);
		}

		/// <summary>
		/// 再生時間バーの作成(タイムライン)
		/// </summary>
		private void createTimeLine()
		{
			if (portal == null)	return;

			// No area with this name exists before init or after clearGraph, so this guard also
			// keeps currentFavoriteInfo from being read while it is null.
			if (commentChart.ChartAreas.IndexOf("コメントグラフ") == -1)
			{
				return;
			}

			// Returning when the line exists makes repeated calls from init and CheckedChanged
			// produce one line.
			if (commentChart.Series.IndexOf("playline") != -1)
			{
				return;
			}

			ChartArea viewArea = commentChart.ChartAreas["コメントグラフ"];		// 表示対象エリア

			// Treated as seconds by changeToOADate.
			double dDuration = mediaPlayerForm.currentPosition;

			// 再生時間バーの作成(タイムライン)
			Series plSeries = commentChart.Series.Add("playline");
			plSeries.Name = "playline";
			plSeries.Color = TenUtils.getCommentColor(currentFavoriteInfo.graphViewOption.timeLineColor);
			plSeries.BorderWidth = 2;
			plSeries.ChartType = SeriesChartType.Line;

			// タイムラインを作成
			DataPoint plPoint = new DataPoint(changeToOADate(dDuration), 0);
			// Two points at one X, from 0 to the Y axis maximum, draw a vertical line; addPoint
			// and movePlayLine rely on this point order.
			plSeries.Points.Add(plPoint);
			plPoint = new DataPoint(changeToOADate(dDuration), viewArea.AxisY.Maximum);
			plSeries.Points.Add(plPoint);
		}


		/// <summary>
		/// 累計グラフの作成
		/// </summary>
		private void createSumChart()
		{
			if (portal == null) return;

			if (commentChart.ChartAreas.IndexOf("コメントグラフ") == -1)
			{
				return;
			}

			if (commentChart.Series.IndexOf("commentTimeChart") == -1)
			{
				return;
			}

			// 既に存在している場合は作成しない
			if (commentChart.Series.IndexOf("sumTimeChart") != -1)
			{
				return;
			}

			// 累計グラフの表示
			Series cumSeries = commentChart.Series.Add("sumTimeChart");
			cumSeries.Color = TenUtils.getCommentColor(currentFavoriteInfo.graphViewOption.sumGraphColor);
			cumSeries.ChartType = SeriesChartType.Line;
			cumSeries.XValueType = ChartValueType.Time;
			// Plotted on the secondary Y axis, which init scales to totalCount.
			cumSeries.YAxisType = AxisType.Secondary;

			Series orgSeries = commentChart.Series["commentTimeChart"];
			double sumValue = 0;

			// グラフデータの値を足していく
			for (int i = 0; i < orgSeries.Points.Count; i++)
			{
				DataPoint inPoint = orgSeries.Points[i];
				// Running total with X values copied from the count series: counts 2, 0, 3 give 2,
				// 2, 5.
				sumValue += inPoint.YValues[0];
				DataPoint newPoint = new DataPoint(inPoint.XValue, sumValue);
				cumSeries.Points.Add(newPoint);
			}
		}

		/// <summary>
		/// グラフイメージ保存
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSaveGraphImage_Click(object sender, EventArgs e)
		{
			// 画像ファイル保存
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = TenUtils.graphImageFileFilter;

			// The dialog starts in the folder used last, once one has been recorded.
			if (portal.favoriteInfo.graphViewIniInfo.graphImageDirectory != null)
			{
				saveFileDialog.InitialDirectory = portal.favoriteInfo.graphViewIniInfo.graphImageDirectory;
			}


			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string fileName = saveFileDialog.FileName;

					// The folder is recorded before saving, so it is kept even if SaveImage fails.
					portal.favoriteInfo.graphViewIniInfo.graphImageDirectory = Path.GetDirectoryName(fileName);

					ChartImageFormat imageformat = this.getImageFormat(fileName);

					commentChart.SaveImage(fileName, imageformat);
					MessageDlgUtil.ShowInfoMessage("グラフイメージを保存しました。", this.Text);
				}
				catch
				{
					// Any exception from the path, the format choice or the save is reported here
					// instead of propagating.
					MessageDlgUtil.ShowErrorMessage(this, "グラフイメージの保存に失敗しました。", this.Text);
				}
			}
			saveFileDialog.Dispose();
		}

		/// <summary>
		/// 指定したファイルから出力イメージを返す
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		private ChartImageFormat getImageFormat(string fileName)
		{
			string extension = Path.GetExtension(fileName);
			// Matching uses the trimmed lowercase extension; no extension or one not listed below
			// falls back to Jpeg.
			if (extension == null || extension.Trim().Length == 0)
			{
				// jpegをデフォルトにする
				return ChartImageFormat.Jpeg;
			}
			extension = extension.Trim().ToLower();

			if (".jpg".Equals(extension) || ".jpeg".Equals(extension))
			{
				return ChartImageFormat.Jpeg;
			}
			else if (".bmp".Equals(extension))
			{
				return ChartImageFormat.Bmp;
			}
			else if (".gif".Equals(extension))
			{
				return ChartImageFormat.Gif;
			}
			else if (".png".Equals(extension))
			{
				return ChartImageFormat.Png;
			}
			else if (".tiff".Equals(extension))
			{
				return ChartImageFormat.Tiff;
			}
			else
			{
				// jpegをデフォルトにする
				return ChartImageFormat.Jpeg;
			}
		}

		private void commentChart_MouseClick(object sender, MouseEventArgs e)
		{
		}

		private void commentChart_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				bToolTipView = true;
			}
		}

		private void commentChart_MouseLeave(object sender, EventArgs e)
		{
			bToolTipView = false;
		}

		private void commentChart_MouseUp(object sender, MouseEventArgs e)
		{
			if (bToolTipView)
			{
				bToolTipView = false;
				// The flag is cleared first so each right press gives at most one tooltip.
				if (e.Button == MouseButtons.Right)
				{
					HitTestResult hIndex = commentChart.HitTest(e.X, e.Y);
					if (hIndex != null && hIndex.Series != null)
					{
						// マウスポインタから値を取る
						int selectedIndex = hIndex.PointIndex;
						if (selectedIndex >= 0)
						{
							DataPoint point = hIndex.Series.Points[selectedIndex];

							if (viewToolTip != null)
							{
								// Only one tooltip object is kept at a time.
								viewToolTip.Dispose();	// 前回のツールチップを解放
							}
							viewToolTip = new ToolTip();
							viewToolTip.InitialDelay = 0;
							viewToolTip.ReshowDelay = 100;
							viewToolTip.AutoPopDelay = 2000;
							viewToolTip.ShowAlways = true;

							double dDate = point.XValue;
							int dCount = (int)point.YValues[0];

							DateTime dt = DateTime.FromOADate(dDate);
							string dispDate = "";
							// The hour test uses the point's own time, whereas the axis format
							// uses the axis maximum.
							if (dt.Hour > 0)
							{
								dispDate = dt.ToString("HH:mm:ss");
							}
							else
							{
								dispDate = dt.ToString("mm:ss");
							}

							string dispStr = "";
							if (hIndex.Series.Name.Equals("commentTimeChart"))
							{
								dispStr = "再生時間：" + dispDate + ", コメント数：" + dCount;
							}
							else if (hIndex.Series.Name.Equals("sumTimeChart"))
							{
								dispStr = "再生時間：" + dispDate + ", 累計コメント数：" + dCount;
							}
							else if (hIndex.Series.Name.Equals("playline"))
							{
								dispStr = "再生時間：" + dispDate;
							}

							// Shown at the pointer for 1000 ms; a series not matched above gets an
							// empty text.
							viewToolTip.Show(dispStr, commentChart, e.X, e.Y, 1000);
						}
					}
				}
			}
		}

		/// <summary>
		/// オプションエリアの変更が行われた場合、現在の表示値と変更を行います
		/// </summary>
		public void setChangeOptionInfo()
		{
			// Assigning Checked fires the handlers, which add or remove the playline and
			// running-total series before the colours below are applied to whichever exist.
			// Colours here come straight from mediaPlayerForm.currentFavorInfo, not from the copy
			// init took.
			chkTimeBar.Checked = mediaPlayerForm.currentFavorInfo.graphViewOption.isTimeLine;
			chkTotalGraphView.Checked = mediaPlayerForm.currentFavorInfo.graphViewOption.isSumGraph;

			if (commentChart.Series.IndexOf("commentTimeChart") != -1)
			{
				Series comSeries = commentChart.Series["commentTimeChart"];
				comSeries.Color = TenUtils.getCommentColor(mediaPlayerForm.currentFavorInfo.graphViewOption.commentGraphColor);
			}

			if (commentChart.Series.IndexOf("sumTimeChart") != -1)
			{
				Series sumSeries = commentChart.Series["sumTimeChart"];
				sumSeries.Color = TenUtils.getCommentColor(mediaPlayerForm.currentFavorInfo.graphViewOption.sumGraphColor);
			}

			if (commentChart.Series.IndexOf("playline") != -1)
			{
				Series plSeries = commentChart.Series["playline"];
				plSeries.Color = TenUtils.getCommentColor(mediaPlayerForm.currentFavorInfo.graphViewOption.timeLineColor);
			}
		}
	}
}
