/*
 * Holds the settings for drawing the live graph: colors, on/off flags for the timeline and sum
 * graph, view range, view mode, interval and window bounds. The constructor fills them from the
 * default constants, clone copies each property into a new instance, and isModified compares two
 * instances property by property. Since every property is a value type or a string, a clone shares
 * nothing that can change.
 */
using System;

namespace DalvoDex.overlay.data
{
	/// <summary>
	/// ライブグラフ描画に必要なオプション情報
	/// </summary>
	public class GraphViewOption
	{
		public const string defaultCommentGraphColor = "blue";
		public const string defaultTimeLineColor = "red";
		public const string defaultSumGraphColor = "green";

		public const int defaultLiveGraphViewRange = 10;

		public const decimal defaultGraphViewInterval = 5M;

		public const bool defaultIsTimeLine = true;
		public const bool defaultIsSumGraph = false;

		public const String viewmode_realtime = "realtime";
		public const String viewmode_all = "all";

		public String commentGraphColor { get; set; }
		public Boolean isTimeLine { get; set; }
		public String timeLineColor { get; set; }
		public Boolean isSumGraph { get; set; }
		public String sumGraphColor { get; set; }

		public int liveGraphViewRange { get; set; }

		public LiveChartViewEnum chartViewMode { get; set; }

		public decimal graphViewInterval { get; set; }

		public int left { get; set; }
		public int top { get; set; }
		public int width { get; set; }
		public int height { get; set; }

		public GraphViewOption()
		{
			commentGraphColor = defaultCommentGraphColor;
			isTimeLine = true;
			timeLineColor = defaultTimeLineColor;
			isSumGraph = false;
			sumGraphColor = defaultSumGraphColor;
			liveGraphViewRange = defaultLiveGraphViewRange;
			chartViewMode = LiveChartViewEnum.realtime;
			graphViewInterval = defaultGraphViewInterval;
            left = 0;
            top = 0;
            width = 0;
            height = 0;
		}

		/// <summary>
		/// 深いコピー
		/// </summary>
		/// <returns></returns>
		public GraphViewOption clone()
		{
			// Copies the same twelve properties that isModified compares; a property added to the
			// class must be added in both places, or clones lose it and changes to it go
			// unnoticed.
			return new GraphViewOption()
			{
				commentGraphColor = this.commentGraphColor,
				isSumGraph = this.isSumGraph,
				isTimeLine = this.isTimeLine,
				sumGraphColor = this.sumGraphColor,
				timeLineColor = this.timeLineColor,
				liveGraphViewRange = this.liveGraphViewRange,
				chartViewMode = this.chartViewMode,
				graphViewInterval = this.graphViewInterval,
                left = this.left,
                top = this.top,
                width = this.width,
                height = this.height
			};
		}

		/// <summary>
		/// パラメータの比較
		/// </summary>
		/// <param name="graphViewOption"></param>
		/// <returns></returns>
		public bool isModified(GraphViewOption graphViewOption)
		{
			// Returns true at the first differing property, so the order of the checks does not
			// change the result. Strings compare by value and case, so "Blue" against "blue"
			// counts as modified; decimals compare by value, so 5.0M equals 5M. A null argument
			// throws here.
			if ( commentGraphColor != graphViewOption.commentGraphColor ) { return true; }
			if ( graphViewOption.isSumGraph != this.isSumGraph ) { return true; }
			if ( !graphViewOption.isTimeLine.Equals( this.isTimeLine ) ) { return true; }
			if ( graphViewOption.sumGraphColor != this.sumGraphColor ) { return true; }
			if ( graphViewOption.timeLineColor != this.timeLineColor ) { return true; }
			if ( !graphViewOption.liveGraphViewRange.Equals( this.liveGraphViewRange ) ) { return true; }
			if ( !graphViewOption.chartViewMode.Equals( this.chartViewMode ) ) { return true; }
			if ( !graphViewOption.graphViewInterval.Equals( this.graphViewInterval ) ) { return true; }
            if (!graphViewOption.left.Equals(this.left)) { return true; }
            if (!graphViewOption.top.Equals(this.top)) { return true; }
            if (!graphViewOption.width.Equals(this.width)) { return true; }
            if (!graphViewOption.height.Equals(this.height)) { return true; }

			return false;
		}

	}//グラフ描画オプション
}
