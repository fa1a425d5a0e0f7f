/*
 * Starts the player. It parses the command line into a CommandLineInfo and stores it on the shared
 * MediaPlayerControl with the loaded options and ini settings. It then initialises MoviePortal
 * from the ini regular-expression settings and runs the main form.
 */
namespace DalvoDex.player
{
	using System;
	using System.Windows.Forms;
	using DalvoDex.player.core;
	using DalvoDex.player.data;
	using DalvoDex.player.utils;
	
	/// <summary>
	/// プレイヤーの起動。
	/// 引数：起動モード（MEDIA / FAVORITE / GROUP / TCPEDIT） ファイル名 [お気に入りID・グループID] [TCPポート]
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			TenUtils.initialize();
			
			CommandLineInfo commandLineInfo = new CommandLineInfo();
			// args[0] is matched case-insensitively, so "media" selects MEDIA. An unknown mode, or
			// fewer than two arguments, throws before any window opens.
			commandLineInfo.playerMode = (PlayerMode)Enum.Parse(typeof(PlayerMode), args[0], true);
			commandLineInfo.fileName = args[1];
			if (args.Length > 2) {
				commandLineInfo.favoriteId = args[2];
				// The one third argument fills both favoriteId and groupId, whatever the mode.
				commandLineInfo.groupId = args[2];
			}
			if (args.Length > 3) {
				commandLineInfo.tcpPort = int.Parse(args[3]);
			}
			
			MediaPlayerControl control = MediaPlayerControl.getInstance();
			control.commandLineInfo = commandLineInfo;
			control.optionInfo = new OptionInfo();
			// Without an option file the defaults from the constructor stay in place.
			if (control.optionInfo.IsOptionFileExist()) {
				try {
					control.optionInfo.loadFromFile();
				} catch (Exception ex) {
					// A broken option file is replaced by defaults and reported, so startup
					// continues.
					control.optionInfo = new OptionInfo();
					MessageBox.Show("オプションファイルの読み込みに失敗しました。（原因：" + ex.Message + "）");
				}
			}
			control.iniFileInfo = new IniFileInfo();
			control.iniFileInfo.loadFromFile();
			
			// MoviePortal.init reads the ini settings, so it must run after
			// iniFileInfo.loadFromFile.
			MoviePortal.init(control.iniFileInfo.regExpIniInfo);
			
			Application.Run(new MediaPlayerForm());
		}
	}
}
