/*
 * A modal dialog lists every favorite of a FavoriteList2 as a checkbox. It returns the checked
 * ones through selectFavoriteList. The property reads the boxes whichever button closed the
 * dialog, so the caller must check for DialogResult.OK first.
 */
namespace DalvoDex.player
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using DalvoDex.player.data;
	
	/// <summary>
	/// 連続再生リストに追加するお気に入りを選択するダイアログ
	/// </summary>
	public class SelectFavoriteDlg : Form
	{
		private CheckedListBox lstFavorite;
		private Button btnOK;
		private Button btnCancel;
		
		public SelectFavoriteDlg(FavoriteList2 favoriteList)
		{
			lstFavorite = new CheckedListBox();
			lstFavorite.CheckOnClick = true;
			// Each item is the FavoriteInfo object itself, shown by its favoriteName. CheckedItems
			// therefore hands the same objects back with no lookup.
			lstFavorite.DisplayMember = "favoriteName";
			lstFavorite.SetBounds(10, 10, 300, 220);
			foreach (FavoriteInfo favorInfo in favoriteList.itemlist) {
				lstFavorite.Items.Add(favorInfo);
			}
			btnOK = new Button();
			btnOK.Text = "追加";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.SetBounds(150, 240, 75, 25);
			btnCancel = new Button();
			btnCancel.Text = "キャンセル";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.SetBounds(235, 240, 75, 25);
			
			Text = "お気に入りの選択";
			ClientSize = new Size(320, 275);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			// The buttons' DialogResult values close the dialog without click handlers, and these
			// two settings map Enter and Esc onto those buttons.
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			Controls.AddRange(new Control[] { lstFavorite, btnOK, btnCancel });
		}
		
		// チェックされたお気に入り
		public List<FavoriteInfo> selectFavoriteList {
			get {
				List<FavoriteInfo> list = new List<FavoriteInfo>();
				foreach (FavoriteInfo favorInfo in lstFavorite.CheckedItems) {
					list.Add(favorInfo);
				}
				return list;
			}
		}
	}
}
