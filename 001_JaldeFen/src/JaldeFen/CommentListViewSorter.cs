/*
 * Sorts comment rows of a ListView by the column and direction in sortInfo, which callers set
 * before re-sorting. Each row's Tag must hold an nicoComment, and equal keys fall back to its
 * number, so rows with equal keys keep a fixed order.
 */
namespace DalvoDex.player
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using DalvoDex.player.core;
	
	/// <summary>
	/// コメントリストの並び替え（再生時・コメント・書込み日時）
	/// </summary>
	public class CommentListViewSorter : IComparer
	{
		public CommentSortInfo sortInfo { get; private set; }
		
		public CommentListViewSorter()
		{
			sortInfo = new CommentSortInfo();
		}
		
		public int Compare(object x, object y)
		{
			nicoComment commentX = (nicoComment)((ListViewItem)x).Tag;
			nicoComment commentY = (nicoComment)((ListViewItem)y).Tag;
			int result;
			// With no sort order, or a column other than 0 to 2 (such as the initial -1), the
			// default branch returns ascending comment-number order and skips the descending flip.
			switch (sortInfo.sortOrder == SortOrder.None ? -1 : sortInfo.columnIndex) {
				case 0:
					result = commentX.shiftVPos.CompareTo(commentY.shiftVPos);
					break;
				case 1:
				case 2:
					result = string.Compare(((ListViewItem)x).SubItems[sortInfo.columnIndex].Text,
					                        ((ListViewItem)y).SubItems[sortInfo.columnIndex].Text, StringComparison.Ordinal);
					break;
				default:
					return commentX.no.CompareTo(commentY.no);
			}
			// The tie-break on the number is also negated below, so descending order reverses ties
			// as well.
			if (result == 0) {
				result = commentX.no.CompareTo(commentY.no);
			}
			return sortInfo.sortOrder == SortOrder.Descending ? -result : result;
		}
	}
	
	/// <summary>
	/// 並び替えの列と順序
	/// </summary>
	public class CommentSortInfo
	{
		public int columnIndex { get; set; }
		public SortOrder sortOrder { get; set; }
		
		public CommentSortInfo()
		{
			columnIndex = -1;
			sortOrder = SortOrder.None;
		}
	}
}
