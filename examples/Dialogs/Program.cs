// Example: does the main TCPlayer program's part around its dialogs and no more. It opens
// OptionDlg, EditFavorite or EditDvdFavorite on a file and, on OK, saves what the dialog returns
// the way the player reads it.
//   Dialogs.exe option PLAYEROPTION.XML     options (the player's playeroption.xml)
//   Dialogs.exe favorite FAVORITE.XML       a favorite on a media file
//   Dialogs.exe dvd FAVORITE.XML            a favorite on a DVD
using System;
using System.IO;
using System.Windows.Forms;
using DalvoDex.player;
using DalvoDex.player.data;
using DalvoDex.player.utils;

namespace DialogsExample
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            TenUtils.initialize();
            string file = Path.GetFullPath(args[1]);
            MediaPlayerControl control = MediaPlayerControl.getInstance();
            control.optionInfo = new OptionInfo();
            control.iniFileInfo = new IniFileInfo();
            if (args[0] == "option")
            {
                if (File.Exists(file))
                {
                    control.optionInfo.loadFromFile(file);
                }
                if (new OptionDlg(control.optionInfo).ShowDialog() == DialogResult.OK)
                {
                    control.optionInfo.FileSave(file);
                }
                return;
            }
            FavoriteInfo favorite = new FavoriteInfo((string)null, file);
            favorite.loadFromFile();
            Form dialog = args[0] == "dvd" ? (Form)new EditDvdFavorite(favorite, new FavoriteList(null))
                                           : new EditFavorite(favorite, new FavoriteList(null));
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                favorite.saveToFile(Path.GetDirectoryName(file));
            }
        }
    }
}
